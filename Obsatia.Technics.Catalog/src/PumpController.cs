using Obsatia.Technics.Catalog.Preferences;
using Obsatia.Technics.Data.Cache;
using SmartAssembly.Attributes;

namespace Obsatia.Technics.Catalog
{
    public class PumpController : PartController, IPumpController
    {
        private PumpDatabaseSource m_pumpData = new PumpDatabaseSource();
        public PartCollection GetPumps(Manufacturer manufacturer, SubType subtype, 
                                          PressureIncrement pressure,
                                          ConnectionMethod connectionMethod, double diameter)
        {
            // The key is built from manufacturer, subtype, pressure, connection method and diameter, e.g.
            // "Pumps:M;S;PN10;C;50"; a null value and diameter 0 both leave their slot empty.
            var cacheKey = new System.Text.StringBuilder("Pumps:");
            if (manufacturer != null)
            {
                cacheKey.Append(manufacturer.Code);
            }
            cacheKey.Append(";");
            if (subtype != null)
            {
                cacheKey.Append(subtype.Code);
            }
            cacheKey.Append(";");
            if (pressure != null)
            {
                cacheKey.Append(pressure.Code);
            }
            cacheKey.Append(";");
            // The connection method is in the key, so calls that differ only in connection
            // method get separate cached results.
            if (connectionMethod != null)
            {
                cacheKey.Append(connectionMethod.Code);
            }
            cacheKey.Append(";");
            if (diameter != 0)
            {
                cacheKey.Append(diameter.ToString());
            }
            string key = cacheKey.ToString();
            if (Cache.Contains(key))
            {
                var parts = (PartCollection)Cache[key];
                // Callers always get clones, so changing a result never changes the cached
                // collection.
                return parts.CloneValues();
            }
            var pumpCol = m_pumpData.GetPumps(manufacturer, subtype, 
                                              pressure, connectionMethod, diameter);
            // AddContraMethod runs before caching, so cached pumps already carry its changes.
            AddContraMethod(pumpCol);
            Cache.Set(key, pumpCol, CacheType.STATIC);
            return pumpCol.CloneValues();
        }

        public Pump GetPumpDetails(int id)
        {
            return m_pumpData.getPumpDetails(id);
        }

    }
}
