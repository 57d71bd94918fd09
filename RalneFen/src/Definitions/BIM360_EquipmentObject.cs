/*
 * Wraps an equipment list for JSON binding; the constructor starts it as an empty list rather than
 * null.
 */
using System.Collections.Generic;

namespace RalneFen.Definitions
{
    //https://aps.autodesk.com/en/docs/bim360/v1/reference/http/locations-equipment-GET/#response-body-schema	
    public class BIM360_EquipmentObject
    {
        public List<BIM360_Equipment> equipment { get; set; }
        public BIM360_EquipmentObject()
        {
            equipment = new List<BIM360_Equipment>();
        }
    }
}
