/*
 * Keeps a set of DrawingObjects keyed by element id and acts as a Revit selection filter that lets
 * the user pick only elements already in the set. Elements are added by id or as Element objects.
 * The first one added through an id overload becomes the selected item. A pick point stored in
 * SelectedPoint is then handed to that item to find its closest dimension or connector.
 * ToElementIds flattens the set back into a list of ids.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI.Selection;
using Obsatia.Technics.Catalog;
using Connector = Autodesk.Revit.DB.Connector;

namespace RalneFen.Drawing
{
    /// <summary>
    /// Keys come from each item's ElementId, so adding a second object whose id is already present
    /// throws ArgumentException, as KeyedCollection does for duplicate keys.
    /// </summary>
    public class ObjectFilter : KeyedCollection<ElementId, DrawingObject>, ISelectionFilter
    {
        #region Fields

        /// <summary>
        /// Pick point used by the closest-dimension and closest-connector lookups; it stays null
        /// until SelectedPoint is assigned.
        /// </summary>
        private XYZ m_position;
        /// <summary>
        /// Holds the first object added through an ElementId overload; nothing in this class resets
        /// it afterwards.
        /// </summary>
        private DrawingObject m_selectedItem;

        #endregion Fields

        #region Constructors

        public ObjectFilter()
        {
        }

        public ObjectFilter(ElementSet elementSet)
        {
            // A null set yields an empty filter instead of an exception.
            if (elementSet != null)
            {
                foreach (Element el in elementSet)
                {
                    // Goes through the id overload, so the first element in the set's enumeration
                    // order becomes SelectedItem.
                    Add(el.Id);
                }
            }
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// Gets the key of an item
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        protected override ElementId GetKeyForItem(DrawingObject item)
        {
            return item.ElementId;
        }

        /// <summary>
        /// Add an Element by Id
        /// </summary>
        /// <param name="id"></param>
        public void Add(ElementId id)
        {
            Add(id, true);
        }

        /// <summary>
        /// Add an Element
        /// </summary>
        /// <param name="element"></param>
        public void Add(Element element)
        {
            if (element == null)
            {
                return;
            }

            // Unlike the id overloads, this path leaves SelectedItem unchanged, so a filter filled
            // only through this method has no selected item and both closest lookups return their
            // empty result.
            DrawingObject item = new DrawingObject(element);

            Add(item);
        }

        /// <summary>
        /// Add an Element by Id
        /// </summary>
        /// <param name="elementId"></param>
        /// <param name="checkXData"></param>
        public void Add(ElementId elementId, bool checkXData)
        {
            // The invalid id is dropped silently so no object keyed on it enters the filter.
            if (elementId == ElementId.InvalidElementId)
            {
                return;
            }

            DrawingObject item = new DrawingObject(elementId);

            Add(item);

            // Only the first successful id-based add sets this; later adds keep the earlier
            // choice.
            if (m_selectedItem == null)
            {
                m_selectedItem = item;
            }
        }

        #endregion Methods

        #region Properties

        public XYZ SelectedPoint
        {
            get
            {
                return m_position;
            }

            set
            {
                m_position = value;
            }
        }

        public DrawingObject SelectedItem
        {
            get
            {
                return m_selectedItem;
            }

            private set
            {
                m_selectedItem = value;
            }
        }

        public ShapeDimension SelectedDimension
        {
            get
            {
                // Each guard below returns ShapeDimension.Null: no pick point, no selected item,
                // or an empty collection.
                ShapeDimension sd = ShapeDimension.Null;

                if (SelectedPoint == null)
                {
                    return sd;
                }

                if (m_selectedItem == null)
                {
                    return sd;
                }

                if (Items.Count.Equals(0))
                {
                    return sd;
                }

                sd = m_selectedItem.GetClosestDimension(SelectedPoint);

                return sd;
            }
        }

        public Connector SelectedConnector
        {
            get
            {
                // Returns null when there is no selected item or the collection is empty; unlike
                // SelectedDimension, a null SelectedPoint is not checked here and is passed on as
                // it is.
                if (m_selectedItem != null)
                {
                    if (Items.Count.Equals(0))
                    {
                        return null;
                    }

                    return m_selectedItem.GetClosestConnector(SelectedPoint);
                }

                return null;
            }
        }

        /// <summary>
        /// Converts the added items to an IList of ElementIds
        /// </summary>
        /// <returns></returns>
        public IList<ElementId> ToElementIds()
        {
            IList<ElementId> elIds = new List<ElementId>();

            // An empty filter gives a fresh empty list; otherwise ids follow insertion order.
            if (Count.Equals(0))
            {
                return elIds;
            }

            foreach (DrawingObject item in this)
            {
                elIds.Add(item.ElementId);
            }

            return elIds;
        }

        #endregion Properties

        #region Interface Methods

        /// <summary>
        /// Called by Revit Pre Selection API to validate if an element can be selected
        /// </summary>
        /// <param name="elem"></param>
        /// <returns></returns>
        public bool AllowElement(Element elem)
        {
            // Only elements whose id is already a key pass, so picking is limited to this set;
            // matching is by id, not by object identity.
            return Contains(elem.Id);
        }

        /// <summary>
        /// Called by Revit Pre Selection API to validate if an element can be selected
        /// </summary>
        /// <param name="reference"></param>
        /// <param name="position"></param>
        /// <returns></returns>
        public bool AllowReference(Reference reference, XYZ position)
        {
            // References are judged by their element id, so any reference on an added element is
            // accepted regardless of position.
            return Contains(reference.ElementId);
        }

        #endregion Interface Methods
    }
}
