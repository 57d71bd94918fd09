/*
 * Appends a weld-space part to the end of a result list when the current connector's method calls
 * for one. Run stops early in five cases, checked in this order: the list is empty and PART1 is
 * itself a weld space; PART1 is not a physical node; the connection method has no weld space; the
 * list already ends with a weld space; or the thickness found is zero. Otherwise it builds the
 * part through WeldSpace, appends it and moves RESCONN to the list's new end connector.
 */
using System.Collections.Generic;

using Obsatia.Technics.Catalog;

namespace DecisionModel.VoorlasOpening
{
    public class VoorlasOpeningProcedure
    {
        public DecisionModel.Resultaat.ResultaatLijst RESLIST;
        public Connector RESCONN;
        public ShapeDimension DIA2;
        public Material MAT2;
        public Part PART1;

        Part VLODEF;
        double weldSpaceThickness;

        public void Run()
        {
            if (RESLIST.Count == 0 && WeldSpace.Is(PART1))
            {
                return;
            }

            if (PART1 != null)
            {
                if (PART1.NodeImplementation != null)
                {
                    if (!PART1.NodeImplementation.FysicalPart)
                    {
                        return;
                    }
                }
            }
            // RESCONN and its ConnectionMethod must be non-null by this point.
            if (!RESCONN.ConnectionMethod.WeldSpace)
            {
                return;
            }
            if (WeldSpacePresent())
            {
                return;
            }
            if (!GetWeldspaceThickness())
            {
                return;
            }
            GetVLODEF();
            PutVLODEF();
        }

        private bool WeldSpacePresent()
        {
            if (RESLIST.Count == 0)
            {
                return false;
            }

            if (RESLIST.EndNode.Value.Part.SubType.Code == SubType.WeldSpace.Code)
            {
                return true;
            }
            return false;
        }

        private bool GetWeldspaceThickness()
        {            
            WeldspaceThicknessController.DIA2 = DIA2;
            WeldspaceThicknessController.MAT2 = MAT2;

            weldSpaceThickness = WeldspaceThicknessController.GetWeldSpaceThickness();

            // A thickness of 0 means none was found, and Run then stops without adding a part.
            return weldSpaceThickness != 0.0; 
        }

        public WeldspaceThicknessController WeldspaceThicknessController =  new WeldspaceThicknessController();

        private void GetVLODEF()
        {
            WeldSpace weldSpace = new WeldSpace();
            weldSpace.ConnectionMethod = RESCONN.ConnectionMethod;
            weldSpace.Dimension = RESCONN.Dimension;
            weldSpace.WeldSpaceThickness = weldSpaceThickness;
            VLODEF = weldSpace.GetPart();
        }

        private void PutVLODEF()
        {
            IList<Connector> connectors = VLODEF.GetConnectors();
            // Appends the part joined by the ports of the first two connectors it lists, then
            // takes the new end connector as RESCONN.
            RESLIST.Append(connectors[0].Port, VLODEF, connectors[1].Port);
            RESCONN = RESLIST.EndConnector;
        }
    }
}  
