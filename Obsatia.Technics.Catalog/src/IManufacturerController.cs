/*
 * Contract for Manufacturer lookups, numeric id resolution and saving, with collections by
 * discipline or family and ComboBox filling; AddAllOption, PartTypeFilter and SubTypeFilter are
 * settable state held by the implementer.
 */
using System;
using System.Windows.Forms;

namespace Obsatia.Technics.Catalog
{
    public interface IManufacturerController
    {
        bool AddAllOption { get; set; }

        ManufacturerCollection getFamilyManufacturerCollection(Preferences.Discipline discipline);
        /// <summary>
        /// The numeric id can be reached from a code string or from a Manufacturer object.
        /// </summary>
        int GetIdForCode(string code);
        int GetIdForManufacturer(Manufacturer manufacturer);
        Manufacturer getManufacturer(int id, string code);
        ManufacturerCollection getManufacturerCollection();
        ManufacturerCollection getManufacturerCollection(Preferences.Discipline discipline);
        /// <summary>
        /// Looks up by description text instead of by id and code.
        /// </summary>
        Manufacturer getManufacturerFromDescription(string description);
        void ManufacturerCollection2Combo(ComboBox cmbBox, ManufacturerCollection manufacturerCollection, string cSelected);
        PartType PartTypeFilter { get; set; }

        /// <summary>
        /// Schrijft het fabrikantenobject naar de centrale catalogusdatabase
        /// </summary>
        /// <param name="manufacturer"></param>
        /// <returns>Boolean geeft aan of het schrijven gelukt is of niet.</returns>
        bool SaveOrUpdateManufacturer(Manufacturer manufacturer);

        SubType SubTypeFilter { get; set; }          
    }
}
