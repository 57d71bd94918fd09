/*
 * Creates and adjusts Revit schedules: it duplicates a template schedule under an unused name with
 * given column widths, lists a schedule's fields as a table, and replaces a filter on one field.
 * Both mutating methods run inside a SubTransaction, which needs a transaction already open on the
 * document. On an exception they roll back, and the caller gets null or false instead of an error.
 * Column widths arrive in millimetres and are converted to Revit's internal feet.
 */
using System;
using System.Data;
using System.Globalization;
using Autodesk.Revit.DB;
using Document = Autodesk.Revit.DB.Document;

namespace Galritra.Revit
{
    public class ScheduleRepository
    {
        /// <summary>
        /// Millimetres per foot. Revit stores lengths in feet, so a width in mm is divided by this.
        /// </summary>
        public const double FEET_TO_MM = 304.8;
        private readonly Document _document;

        public ScheduleRepository(object document)
        {
            _document = (Document)document;
        }

        public ScheduleRepository(object document, string language)
        {
            _document = (Document)document;
            Galritra.Revit.Resources.GalritraResourceManager.Language = language;
        }

        /// <summary>
        /// Widths are millimetres separated by ';', applied in order to visible fields only. Any
        /// failure rolls back and returns null.
        /// </summary>
        public View CreateSchedulesFromTemplate(View scheduleTemplate, string scheduleName, string columnWidths)
        {
            ViewSchedule duplicatedSchedule = null;
            string[] widths            = columnWidths.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);

            if (scheduleTemplate != null && !string.IsNullOrEmpty(scheduleName))
                using (SubTransaction transaction = new SubTransaction(scheduleTemplate.Document))
                {
                    try
                    {
                        transaction.Start();

                        // Any element found for this string is deleted first, inside the same
                        // subtransaction, so a rollback restores it.
                        Element schedule = scheduleTemplate.Document.GetElement(scheduleName);
                        if (schedule != null)
                            scheduleTemplate.Document.Delete(schedule.Id);

                        duplicatedSchedule = scheduleTemplate.Document.GetElement(scheduleTemplate.Duplicate(ViewDuplicateOption.Duplicate))
                            as ViewSchedule;

                        // The name is passed through Helpers.GetNextHigherValue until no schedule
                        // instance carries it. Revit view names must be unique, so the duplicate
                        // cannot take a name already in use.
                        while (scheduleNameExists(scheduleTemplate.Document, scheduleName))
                            scheduleName = Helpers.GetNextHigherValue(scheduleName, false);

                        duplicatedSchedule.Name = scheduleName;

                        int j = 0;
                        int n = duplicatedSchedule.Definition.GetFieldCount();
                        for (int i = 0; i < n; i++)
                        {
                            // j counts the widths used, and hidden fields use none. Example:
                            // widths "20;35,5" over fields that are visible, hidden, visible set
                            // the first to 20/304.8 ≈ 0.0656 ft and the third to 35.5/304.8 ≈
                            // 0.1165 ft. Later fields keep the template's widths.
                            if (j.Equals(widths.Length) || widths[0].Equals("")) break;
                            if (!duplicatedSchedule.Definition.GetField(i).IsHidden)
                            {
                                // A comma decimal separator is turned into a dot and parsed with
                                // the invariant culture, so "35,5" and "35.5" both mean 35.5 mm.
                                // An entry that cannot be parsed throws and rolls back the whole
                                // duplication.
                                duplicatedSchedule.Definition.GetField(i).SheetColumnWidth = double.Parse(widths[j].Replace(",", "."), CultureInfo.InvariantCulture) / FEET_TO_MM;
                                j++;
                            }
                        }

                        transaction.Commit();
                    }
                    catch (Exception)
                    {
                        transaction.RollBack();
                        duplicatedSchedule = null;
                    }
                }

            return duplicatedSchedule;
        }

        /// <summary>
        /// Compares names exactly, case included, against every schedule instance. Schedule element
        /// types are excluded.
        /// </summary>
        private bool scheduleNameExists(Document document, string scheduleName)
        {
            bool scheduleNameExists = false;

            using (var viewSchedules = new FilteredElementCollector(document))
            {
                var viewScheduleCollection = viewSchedules.OfClass(typeof(ViewSchedule))
                        .WhereElementIsNotElementType()
                        .ToElements();

                foreach (var viewSchedule in viewScheduleCollection)
                {
                    if ((viewSchedule as ViewSchedule).Name == scheduleName) scheduleNameExists = true;
                }
            }

            return scheduleNameExists;
        }

        public DataTable GetScheduleFields(Document document, int scheduleTemplate)
        {
            // An id with no element gives null here, and the table then holds only the placeholder
            // row.
            var viewSchedule = (ViewSchedule)document.GetElement(new ElementId(scheduleTemplate));

            using (DataTable dataTable = new DataTable())
            {
                dataTable.Locale = CultureInfo.CurrentCulture;
                dataTable.Columns.Add("FieldId");
                dataTable.Columns.Add("FieldName");
                dataTable.Columns.Add("IsHidden");
                // A blank placeholder row is added first. Its empty FieldId sorts ahead of every
                // field name, so it stays the first row after sorting.
                dataTable.Rows.Add(new object[] { "", "", "0" });

                if (viewSchedule != null)
                {
                    int f = viewSchedule.Definition.GetFieldCount(); //Get number of coliumns in schedule
                    for (int i = 0; i < f; i++)
                    {
                        ScheduleField field = viewSchedule.Definition.GetField(i);
                        // FieldId and FieldName both hold the field's name. IsHidden is stored as
                        // the text "1" or "0".
                        dataTable.Rows.Add(new object[] { field.GetName(), field.GetName(), field.IsHidden ? "1" : "0" });
                    }
                }

                // Sort dataTable by fieldId ascending
                dataTable.DefaultView.Sort = "FieldId";

                // Returns a new sorted copy, so disposing the built table when the using block
                // ends does not affect the caller.
                return dataTable.DefaultView.ToTable();
            }
        }

        public bool SetCreateSchedulesFilter(View viewScheduleView, string filterFieldName, string scheduleFilterTypeString, string filterValue, string parameterType)
        {
            bool filterAdded = false;
            if (viewScheduleView == null || string.IsNullOrEmpty(filterFieldName) ||
                string.IsNullOrEmpty(scheduleFilterTypeString) || string.IsNullOrEmpty(parameterType)) return filterAdded;

            var viewSchedule = viewScheduleView as ViewSchedule;
            // The filter type name is parsed before the subtransaction starts, so an unknown name
            // throws to the caller instead of returning false.
            var scheduleFilterType = (ScheduleFilterType)Enum.Parse(typeof(ScheduleFilterType), scheduleFilterTypeString);

            using (SubTransaction transaction = new SubTransaction(viewScheduleView.Document))
            {
                try
                {
                    transaction.Start();

                    if (viewSchedule != null && !string.IsNullOrEmpty(filterFieldName))
                    {
                        for (int i = 0; i < viewSchedule.Definition.GetFieldCount(); i++)
                        {
                            var field = viewSchedule.Definition.GetField(i);
                            if (field.GetName() == filterFieldName)
                            {
                                // Existing filters on this field with the same filter type are
                                // removed, so the new filter takes their place.
                                for (int j = 0; j < viewSchedule.Definition.GetFilterCount(); j++)
                                {
                                    var filter = viewSchedule.Definition.GetFilter(j);
                                    if (filter.FieldId == field.FieldId && filter.FilterType == scheduleFilterType)
                                    {
                                        viewSchedule.Definition.RemoveFilter(j);
                                    }
                                }

                                var scheduleFilter = new ScheduleFilter();
                                switch (parameterType)
                                {
                                    case "Double":
                                        // double.Parse and int.Parse here use the current culture.
                                        // A format error goes to the catch, rolls back, and leaves
                                        // the result false because filterAdded has not yet been
                                        // set.
                                        scheduleFilter = new ScheduleFilter(field.FieldId, scheduleFilterType, double.Parse(filterValue));
                                        break;
                                    case "Int":
                                        scheduleFilter = new ScheduleFilter(field.FieldId, scheduleFilterType, int.Parse(filterValue));
                                        break;
                                    case "ElementId":
                                        scheduleFilter = new ScheduleFilter(field.FieldId, scheduleFilterType, new ElementId(int.Parse(filterValue)));
                                        break;
                                    case "String":
                                        scheduleFilter = new ScheduleFilter(field.FieldId, scheduleFilterType, filterValue);
                                        break;
                                }
                                viewSchedule.Definition.AddFilter(scheduleFilter);
                                filterAdded = true;

                                // Only the first field whose name matches gets the filter.
                                break;
                            }

                        }
                    }

                    transaction.Commit();
                }
                catch (Exception)
                {
                    transaction.RollBack();
                }
            }

            return filterAdded;
        }
    }
}
