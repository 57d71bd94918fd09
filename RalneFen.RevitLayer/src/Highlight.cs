/*
 * Marks a set of elements in one view by wrapping them in a selection filter element, adding that
 * filter to the view and overriding its foreground pattern with solid blue. One filter id is kept
 * at a time: SetHighlight deletes the previous filter before creating the next, and RemoveFilter
 * takes it off the view and deletes it from the document. These calls create and delete elements,
 * so they need an open transaction on the document. Every view change is skipped when the view
 * object is no longer valid.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using RalneFen.Revit20xx;

namespace RalneFen.RevitLayer
{
    public class Highlight
    {
        #region Class Member variables

        private UIDocument m_uiDocument;
        private View m_view;
        /// <summary>
        /// Starts as InvalidElementId and goes back to it after each removal; RemoveFilter uses it
        /// to tell whether a filter exists.
        /// </summary>
        private ElementId m_filterId = ElementId.InvalidElementId;

        #endregion

        public Highlight(UIDocument uiDocument, View view)
        {
            m_uiDocument = uiDocument;
            m_view = view;
        }

        /// <summary>
        /// Indicates that this wrapper has been completely set up.
        /// </summary>
        public bool IsValid()
        {
            return (m_view != null && m_view.IsValidObject);
        }

        /// <summary>
        /// Set a new highlight to one or more elements.
        /// </summary>
        /// <param name="elementIds">The objects to be highlighted.</param>
        /// <returns>The ID of the SelectionFilterElement</returns>
        public ElementId SetHighlight(ICollection<ElementId> elementIds)
        {
            // The old filter goes first, then AddFilter stores the new id, and OverrideColor reads
            // and writes the overrides for that stored id.
            RemoveFilter();
            AddFilter(elementIds);
            OverrideColor();
            return m_filterId;
        }

        /// <summary>
        /// Remove the highlight from all elements.
        /// </summary>
        public void RemoveFilter()
        {
            if (m_filterId != ElementId.InvalidElementId)
            {
                // If the filter element no longer exists in the document, nothing is deleted and
                // only the stored id is cleared.
                if (m_uiDocument.Document.GetElement(m_filterId) != null)
                {
                    if (m_view.IsValidObject)
                    {
                        m_view.RemoveFilter(m_filterId);
                    }
                    m_uiDocument.Document.Delete(m_filterId);
                }

                m_filterId = ElementId.InvalidElementId;
            }
        }

        /// <summary>
        /// Remove the highlight filter with the given ID.
        /// </summary>
        /// <param name="filterId">The ID of the filter to remove.</param>
        public void RemoveFilter(ElementId filterId)
        {
            if (filterId != null && filterId != ElementId.InvalidElementId)
            {
                if (m_uiDocument.Document.GetElement(filterId) != null)
                {
                    if (m_view.IsValidObject)
                    {
                        m_view.RemoveFilter(filterId);
                    }
                    m_uiDocument.Document.Delete(filterId);
                }

                // The stored id is cleared whatever id was passed, so a later parameterless
                // RemoveFilter will not touch the current filter.
                m_filterId = ElementId.InvalidElementId;
            }
        }

        /// <summary>
        /// Add (or update) the filter for the given objects.
        /// </summary>
        private void AddFilter(ICollection<ElementId> elementIds)
        {
            // A new GUID string is used as the filter name, so each created filter gets a distinct
            // name.
            SelectionFilterElement selFilter = SelectionFilterElement.Create(m_uiDocument.Document, Guid.NewGuid().ToString());
            selFilter.SetElementIds(elementIds);
            m_filterId = selFilter.Id;

            if (m_view.IsValidObject)
            {
                m_view.AddFilter(m_filterId);
                m_view.SetFilterVisibility(m_filterId, true);
            }
        }

        /// <summary>
        /// Override the color used for highlighting.
        /// </summary>
        private void OverrideColor()
        {
            if (m_view.IsValidObject)
            {
                OverrideGraphicSettings overrides = m_view.GetFilterOverrides(m_filterId);
                RalneFen.Revit20xx.baseLess.SetViewFilterSurfaceForgroundPatternColor(overrides, new Color(0, 0, 255));

                // The solid drafting pattern is looked up under two spellings of its name; if
                // neither exists, the pattern id is left unchanged but the pattern is still made
                // visible.
                FillPatternElement pattern = FillPatternElement.GetFillPatternElementByName(
                    m_uiDocument.Document,
                    FillPatternTarget.Drafting,
                    "Solid fill");

                if (pattern == null)
                {
                    pattern = FillPatternElement.GetFillPatternElementByName(
    m_uiDocument.Document,
    FillPatternTarget.Drafting,
    "<Solid fill>");
                }

                if (pattern != null)
                {
                    RalneFen.Revit20xx.baseLess.SetViewFilterForegroundPatternId(overrides, pattern.Id);
                }

                RalneFen.Revit20xx.baseLess.SetViewFilterForegroundPatternVisible(overrides, true);

                if (m_view.IsValidObject)
                {
                    m_view.SetFilterOverrides(m_filterId, overrides);
                }
            }
        }

    }
}
