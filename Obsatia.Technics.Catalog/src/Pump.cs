/*
 * A Part carrying extra public pump fields; CloneValues copies all fields with MemberwiseClone, so
 * the clone stays a Pump, then passes it to the inherited CloneReferenceMembers.
 */
using SmartAssembly.Attributes;

namespace Obsatia.Technics.Catalog
{
    public class Pump : Part
    {
        public string FiguurNr;
        public double Diameter;
        public double InBouwMaat;
        public string PompType;
        public double Debiet;
        public int EVermogen;
        public double INom;
        public int Toerental;
        public int Opvoerhoogte;
        public override Part CloneValues()
        {
            var clone = MemberwiseClone() as Pump;
            CloneReferenceMembers(clone);
            return clone;
        }
    }
}
