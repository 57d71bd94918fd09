/*
 * Changes how a Revit View, set through Load, draws its elements by way of view filters. The
 * Transparency setter keeps one parameter filter with a fixed name over all filterable categories
 * and replaces it on each set. HighlightElements and SetTransparentElements each create a new
 * selection filter over the given ids and return its integer id. RemoveAndDeleteFilter later takes
 * that id to detach and delete the filter. Calls that create or delete elements need an open
 * transaction on the view's document.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using RalneFen.General;

namespace RalneFen.RevitLayer
{
    using Logging = RalneFen.Logging.Logging;
    public class ViewFunctions : IViewInterface
    {
        /// <summary>
        /// Null until Load runs, and every other member dereferences it.
        /// </summary>
        private View _owner;

        public int Transparency
        {
            get
            {
                // Family documents report 0, and the setter ignores them.
                if (_owner.Document.IsFamilyDocument)
                    return 0;
                // Get the graphic settings for the view
                var graphicSettings = _owner.GetViewDisplayModel();
                // Reads the view display model, not the filter override the setter writes.
                return graphicSettings.Transparency;
            }            
            set
            {
                if (_owner.Document.IsFamilyDocument)
                    return;

                
                Logging.ForApp("RalneFen").LogText($"Setting transparency to {value}");



                var filterId = ElementId.InvalidElementId;
                // Looks for an existing filter by its exact fixed name; the first match wins and
                // the loop stops.
                var filters = new FilteredElementCollector(_owner.Document).OfClass(typeof(ParameterFilterElement)).ToElementIds();
                foreach (var id in filters)
                {
                    var filter = _owner.Document.GetElement(id);
                    if (filter.Name == "RalneFen Transparancy Filter")
                    {
                        filterId = filter.Id;
                        break;
                    }
                }

                // Every filterable category goes into the filter so the override reaches all
                // of them.
                var categories = ParameterFilterUtilities.GetAllFilterableCategories().ToList();

                // The earlier filter is deleted before a new one with the same name is created
                // below.
                if (ElementId.InvalidElementId.IntegerValue != filterId.IntegerValue)
                {
                    _owner.Document.Delete(filterId);
                }

                filterId = ParameterFilterElement.Create(_owner.Document, "RalneFen Transparancy Filter", categories).Id;


                var ovs = new OverrideGraphicSettings();
                // The value goes straight to SetSurfaceTransparency; for example, 40 draws every
                // filtered surface 40 percent transparent.
                ovs.SetSurfaceTransparency(value);

                _owner.SetFilterOverrides(filterId, ovs);

                _owner.SetFilterVisibility(filterId, true);

                // A value of 0 deletes the fresh filter again, so setting 0 leaves no such filter
                // on the view.
                if (value == 0 && ElementId.InvalidElementId.IntegerValue != filterId.IntegerValue)
                {
                    _owner.Document.Delete(filterId);
                }
            }
        }

        public void Load(object view)
        {
            // The cast throws if the object is not a View.
            _owner = (View)view;
        }

        public void RemoveAndDeleteFilter(int filterId)
        {
            Logging.ForApp("RalneFen").LogText($"Removing filter {filterId}");

            var e = new ElementId(filterId);
            if (null == e)
                return;
            try
            {
                // A filter is removed and deleted only if it is applied to this view; any other id
                // is ignored.
                if (_owner.GetFilters().Contains(e))
                {
                    _owner.RemoveFilter(e);
                    _owner.Document.Delete(e);
                }
            }
            catch (System.Exception ex)
            {
                // Failures are logged and swallowed here, whereas the highlight methods log and
                // rethrow.
                Logging.ForApp("RalneFen").LogException(ex);
            }
        }

        /// <summary>
        /// Returns the new filter's integer id so it can be passed to RemoveAndDeleteFilter later.
        /// </summary>
        public int HighlightElements(List<int> elementsToHighlight, int projectionLineWeight = 16)
        {
            try
            {
                var selectedElements = elementsToHighlight.Select(e => new ElementId(e)).ToList();

                // A fresh GUID name on each call keeps the names distinct, so repeated calls add
                // separate filters.
                var filter = SelectionFilterElement.Create(_owner.Document, System.Guid.NewGuid().ToString());

                filter.SetElementIds(selectedElements);

                var id = filter.Id.IntegerValue;

                _owner.AddFilter(filter.Id);

                _owner.Document.Regenerate();

                var overider = _owner.GetFilterOverrides(filter.Id);
                overider.SetProjectionLineColor(new Color(255, 0, 0));
                // The weight is capped at 16: a request of 20 gives 16, while 5 stays 5.
                overider.SetProjectionLineWeight(System.Math.Min(projectionLineWeight, 16));

                _owner.SetFilterOverrides(filter.Id, overider);
                return id;
            }
            catch (System.Exception e)
            {
                Logging.ForApp("RalneFen").LogException(e);
                throw;
            }
        }

        /// <summary>
        /// Same steps as HighlightElements, but the override is a fixed surface transparency of 50
        /// instead of a line colour and weight.
        /// </summary>
        public int SetTransparentElements(List<int> elementsToHighlight)
        {
            try
            {
                var selectedElements = elementsToHighlight.Select(e => new ElementId(e)).ToList();
                
                var filter = SelectionFilterElement.Create(_owner.Document, "Setting transparency filter " + System.Guid.NewGuid().ToString());

                filter.SetElementIds(selectedElements);

                var id = filter.Id.IntegerValue;

                _owner.AddFilter(filter.Id);

                _owner.Document.Regenerate();

                var overider = _owner.GetFilterOverrides(filter.Id);


                overider.SetSurfaceTransparency(50);

                _owner.SetFilterOverrides(filter.Id, overider);
                return id;
            }
            catch (System.Exception e)
            {
                Logging.ForApp("RalneFen").LogException(e);
                throw;
            }
        }

        public void IsolateElements(List<int> selectedElements)
        {
            var elements = selectedElements.Select(e => new ElementId(e)).ToList();
            _owner.IsolateElementsTemporary(elements);
        }

        private static List<ElementId> getAllElementIds(Document doc)
        {
            var elements = new FilteredElementCollector(doc);

            var filter1 = new ElementIsElementTypeFilter(false);
            elements.WherePasses(filter1);

            var filter2 = new ElementIsElementTypeFilter(true);
            // Uniting non-type and type elements covers every element before the class filter
            // narrows the set.
            elements.UnionWith(new FilteredElementCollector(doc).WherePasses(filter2));

            // Ids are sorted ascending, so the first one is the lowest GraphicsStyle id.
            var ids = elements.OfClass(typeof(GraphicsStyle))
                .ToElementIds()
                .OrderBy(e => e.IntegerValue).ToList();

            return ids;
        }

        private static ElementId getFirstCompatibleElement(Document doc)
        {
            var allElementsIdList = getAllElementIds(doc);

            // First throws when the document holds no GraphicsStyle elements.
            return allElementsIdList.First();
        }

    }
}
