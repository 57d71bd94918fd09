/*
 * Checks whether a pipe material offers a connection method whose counterpart has the same Code as
 * the method given to the constructor. PastOpMateriaal loads that material's connection methods
 * into a field, and Gevonden then scans them. The field keeps the last material's collection until
 * the next call.
 */
using Obsatia.Technics.Catalog;
using Obsatia.Technics.Catalog.Preferences;

namespace DecisionModel.OvergangsKoppeling
{
    public class ContraAansluitMethode
    {
        ConnectionMethod ContraMethode;
        ConnectionMethodCollection MateriaalMethoden;

        public ContraAansluitMethode(ConnectionMethod contraMethode)
        {
            ContraMethode = contraMethode;
        }

        public bool PastOpMateriaal(Obsatia.Technics.Catalog.Preferences.PipeMaterial materiaal)
        {
            ZoekMateriaalMethoden(materiaal);
            return Gevonden();
        }

        void ZoekMateriaalMethoden(Obsatia.Technics.Catalog.Preferences.PipeMaterial materiaal)
        {
            ConnectionMethodController ctrMateriaalMethoden = new ConnectionMethodController();
            MateriaalMethoden = ctrMateriaalMethoden.getConnectionMethodCollection(materiaal);
        }

        bool Gevonden()
        {
            // No collection for the material counts as no match.
            if (MateriaalMethoden == null)
                return false;

            foreach (ConnectionMethod connectionMethod in MateriaalMethoden)
            {
                // Methods without a counterpart are skipped, and the first Code match ends the
                // search.
                if (connectionMethod.HasContraMethod())
                {
                    if (connectionMethod.ContraMethod.Code == ContraMethode.Code)
                        return true;
                }
            }
            return false;
        }
 
    }
}
