/*
 * Mirrors an area-list JSON response. BIM360_AreaObject wraps a list of BIM360_Area records, and
 * its constructor creates that list empty. Each record holds one area's fields under property
 * names that match the JSON keys, so a serializer can bind them directly. The record's own lists
 * are not initialized and stay null until filled.
 */
using System.Collections.Generic;

namespace RalneFen.Definitions
{
    //https://aps.autodesk.com/en/docs/bim360/v1/reference/http/locations-areas-GET/#response-body-schema	
    public class BIM360_AreaObject
    {
        public List<BIM360_Area> areas { get; set; }
        public BIM360_AreaObject()
        {
            areas = new List<BIM360_Area>();
        }
    }

    public class BIM360_Area
    {
        //{ "document_references": [], 
        //"parent_id": null, 
        //"attachments": [], 
        //"area_id": "31d1af64-f80a-4a00-bf84-a960cd5128ac", 
        //"deleted": false, 
        //"custom_field_values": [], 
        //"label": "Total", 
        //"updated_at": "2016-07-06T12:28:59.840+00:00", 
        //"document_folder_references": [], 
        //"identifier": "Area1", 
        //"path": "Area1/Wing1/TopFloor", 
        //"signatures": [], 
        //"area_type": "standard" }

        public List<BIM360_Area_Document_Reference> document_references { get; set; }

        /// <summary>
        /// Does not appear in the sample above; like the other lists, it stays null when the
        /// response omits it.
        /// </summary>
        public List<BIM360_Uri_Reference> uri_references { get; set; }
        public List<BIM360_Signature> signatures { get; set; }

        public string parent_id { get; set; }
        public List<BIM360_Attachment> attachments { get; set; }
        public string area_id { get; set; }
        public bool deleted { get; set; }
        public List<BIM360_CustomFieldValue> custom_field_values { get; set; }
        public string label { get; set; }
        /// <summary>
        /// Kept as raw text, so binding does no date parsing or time-zone conversion.
        /// </summary>
        public string updated_at { get; set; }
        public List<BIM360_Document_Folder_Reference> document_folder_references { get; set; }
        public string identifier { get; set; }
        public string path { get; set; }
        public string area_type { get; set; }

    }
}
