/*
 * Places one instance of each family type into the active Revit document as a grid laid out from a
 * picked start point. The families come from .rfa files in a chosen folder tree, from families
 * already in the project, or from a dictionary that maps FamilyContainer objects to symbol ids.
 * Each public entry point asks for any missing input (folder, start point), opens one Transaction,
 * and calls a private worker. The worker wraps each family or container in a SubTransaction, so a
 * failure rolls back only that piece. The workers choose a NewFamilyInstance overload by
 * FamilyPlacementType, then shift each instance by its bounding box so that instances stack
 * downward in -Y columns that step right in +X. Errors are gathered in a StringBuilder, which the
 * entry point writes to a text file and opens with Process.Start.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.Exceptions;
using Autodesk.Revit.UI;
using RalneFen.Definitions;
using RalneFen.Definitions.ExtensibleStorage;
using RalneFen.General;
using RalneFen.General.Resources;
using RalneFen.IO;
using IOHelper = RalneFen.IO.IOHelper;
using RalneFen.Logging;
using RalneFen.Revit20xx;
using RalneFen.RevitLayer.RevitGui;
using RalneFen.Util;
using RalneFen.WinRegistry;
using Newtonsoft.Json;

namespace RalneFen.RevitLayer
{
   /// <summary>
   /// Uses the UIApplication given to the constructor for picking points, reading the selection and
   /// reaching the document, so every public method expects a document to be open in the Revit UI.
   /// </summary>
   public class PlacementTools
   {
      #region Fields

      /// <summary>
      /// Set once in the constructor. Each method reads ActiveUIDocument from it at call time, so
      /// the document it works on is whichever one is active when the method runs, not when the
      /// object was built.
      /// </summary>
      private UIApplication m_uiApplication;
      #endregion

      #region Constructors

      public PlacementTools(UIApplication uiApplication)
      {
         m_uiApplication = uiApplication;
      }

      #endregion

      #region Private methods

      /// <summary>
      /// ask for folder to insert; 
      /// </summary>
      /// <param name="message">title of browse dialog</param>
      /// <returns>selected folder; null if operation was cancelled</returns>
      private DirectoryInfo AskFolder(string message)
      {
         // Stays null unless the dialog returns OK; callers treat null as a cancel.
         DirectoryInfo insertDirInfo = null;
         //read last selected folder from registry
         string lastInsertPath = DalrivikRegistry.GetRegValue(@"Forms\PathSelection", "InsertPath", "");
         // The dialog opens on the folder stored in the InsertPath registry value, which is saved
         // after the previous confirmed pick.
         System.Windows.Forms.FolderBrowserDialog folderDlg = new System.Windows.Forms.FolderBrowserDialog
         {
            SelectedPath = lastInsertPath,
            Description = message,
         };
         // Parenting the dialog to Revit's main window keeps it in front of Revit. Any result
         // other than OK returns null without writing to the registry.
         if (folderDlg.ShowDialog(baseLess.GetMainWindow(RevitLayerGlobal.RevObj.UIApplication)) != System.Windows.Forms.DialogResult.OK) return insertDirInfo;
         insertDirInfo = new DirectoryInfo(folderDlg.SelectedPath);
         // Only a confirmed choice is written back, so the next call starts in this folder.
         DalrivikRegistry.SetRegValue(@"Forms\PathSelection", "InsertPath", insertDirInfo.FullName);
         return insertDirInfo;
      }

      /// <summary>
      /// places families from given directory
      /// </summary>
      /// <param name="doc">active document</param>
      /// <param name="insertPoint">base insertPoint - will be moved in placement loop</param>
      /// <param name="sbErrMsgs">stringbuilder with errors</param>
      /// <param name="recursive">use subdirectories?</param>
      /// <returns></returns>
      private int ImportFamiliesFromDirectory(Document doc, ref XYZ insertPoint, DirectoryInfo dirInfo, StringBuilder sbErrMsgs, bool recursive, bool firstSymbolOnly = false)
      {
         // Total for this directory plus all nested subdirectories, because each recursive call's
         // result is added to it.
         int count = 0;
         // The top row's Y is captured before recursion. Each subdirectory block and each new
         // family column can then return to the same starting line while X keeps growing.
         double y = insertPoint.Y;
         //run recursive
         if (recursive)
         {
            // Subdirectories are processed depth-first, before this directory's own files. Each
            // call pushes the caller's insertPoint to the right through the ref parameter.
            foreach (var subDir in dirInfo.GetDirectories())
            {
               count += ImportFamiliesFromDirectory(doc, ref insertPoint, subDir, sbErrMsgs, recursive, firstSymbolOnly);
               // Only Y is reset after each subdirectory. X keeps the advance, so the next block
               // starts to the right of the previous one on the original top row.
               insertPoint = new XYZ(insertPoint.X, y, insertPoint.Z);
            }
         }

         //get directory info
         FileInfo[] fileInfos = dirInfo.GetFiles("*.rfa");
         //get directions
         XYZ insertDirection = new XYZ(0, -1, 0);
         XYZ moveRightDirection = new XYZ(1, 0, 0);

         // lineDist is the gap between instances inside a column and between family columns.
         // moveRightDist is an extra gap added once, before this directory's first column, so the
         // blocks of different directories stay apart.
         double lineDist = Util.Util.m2F(50);
         double moveRightDist = Util.Util.m2F(100);
         //move right for initial placement
         insertPoint = insertPoint.Add(new XYZ(moveRightDist, 0, 0));

         //placement counter for progress
         int placementCounter = 0;

         // The controller is built over the active UI document and is used here only to check
         // whether a family named after the file is already loaded.
         FamilyController fc = new FamilyController(m_uiApplication.ActiveUIDocument);
         // The level is taken from the active view and is shared by every level-based placement in
         // this directory.
         Level actLevel = DocumentClasses.GetLevel(doc, doc.ActiveView);
         RvtInterface.Get3DView(doc);
         // When the active view gives no level, the level whose id GetLevelIdForElevation returns
         // for the value 5 is used instead.
         if (actLevel == null)
         {
            actLevel = DocumentClasses.GetElement(doc, RvtInterface.GetLevelIdForElevation(doc, 5)) as Level;
         }
         //loop all files in selected directory
         foreach (FileInfo fileInfo in fileInfos)
         {
            //progress counter
            placementCounter++;
            // The count covers only this directory's .rfa files, not the whole tree; the third of
            // twelve files shows 3/12.
            NativeMethods.SetStatusBarText($@"progress families: {placementCounter}/{fileInfos.Count()}");
            //define objects
            Family fam = null;
            // The family name is the file name with ".rfa" removed, so Door.rfa gives Door. A
            // family already in the document with that name is reused from fc.SelectedFamily
            // rather than loaded again.
            if (false == fc.FamilyExists(fileInfo.Name.Replace(".rfa", ""), doc))
            {
               //load family
               FamilyLoader2.LoadFamily(doc, (fileInfo.FullName), out fam);
            }
            else fam = fc.SelectedFamily;

            // When neither loading nor lookup produced a family, the file is skipped and nothing
            // is added to sbErrMsgs.
            if (fam != null)
            {
               //variables to get max extends per familyType for move right
               double maxMoveRightDistance = 0;
               //loop all types in family
               insertPoint = new XYZ(insertPoint.X, y, insertPoint.Z);
               // One SubTransaction per family, so all of its types commit together and an
               // exception on any type rolls back every instance of that family. SubTransactions
               // only work while the outer Transaction opened by PlaceFromFolder is running.
               using (SubTransaction subTrans = new SubTransaction(doc))
               {
                  try
                  {
                     subTrans.Start();
                     //placement type counter
                     int typeCounter = 1;
                     //loop family types
                     IList<FamilySymbol> familySymbols = fam.GetFamilySymbols();
                     // Types are placed top to bottom in one column starting at row y. Each placed
                     // type moves insertPoint down by its own depth plus lineDist.
                     foreach (FamilySymbol symbol in familySymbols)
                     {
                        //activate familysymbol
                        symbol.ActivateFamilySymbol();
                        NativeMethods.SetStatusBarText($@"progress families: {placementCounter}/{fileInfos.Count()}; types:{typeCounter}/{familySymbols.Count}");
                        //placed familyinstance
                        FamilyInstance familyInstance = null;
                        //create curve for orientation and size purpose (for instance by adaptive families etc.)
                        var creation = new Creation(doc);
                        // A 3-unit line along +X from the insert point gives the curve-based,
                        // detail, structural and wall-hosted cases a direction and a length. The
                        // point-based cases use insertPoint instead.
                        Curve line = creation.CreateLineBound(insertPoint, insertPoint.Add(XYZ.BasisX.Multiply(3)));
                        //differ family placement type
                        switch (symbol.Family.FamilyPlacementType)
                        {
                           // Each case calls the NewFamilyInstance overload that matches how the
                           // family expects to be placed.
                           case FamilyPlacementType.CurveBased:
                              //curve based families
                              familyInstance = doc.Create.NewFamilyInstance(line, symbol, actLevel, StructuralType.NonStructural);
                              break;
                           // Line-based detail families are view-specific, so they are created in
                           // the active view, which needs the curve cast to Line.
                           case FamilyPlacementType.CurveBasedDetail:
                              //line based detail families belong to a view
                              familyInstance = doc.Create.NewFamilyInstance((Line)line, symbol, doc.ActiveView);
                              break;
                           case FamilyPlacementType.CurveDrivenStructural:
                              //determine structural type
                              BuiltInCategory bic = (BuiltInCategory)symbol.Family.GetFamilyCategory().Id.IntegerValue;
                              // The structural type follows the family category: structural
                              // columns become Column, structural foundations become Footing, and
                              // every other category becomes Beam.
                              StructuralType stru = StructuralType.Beam;
                              if (bic == BuiltInCategory.OST_StructuralColumns)
                              {
                                 stru = StructuralType.Column;
                              }
                              else if (bic == BuiltInCategory.OST_StructuralFoundation)
                              {
                                 stru = StructuralType.Footing;
                              }
                              //structural curve driven
                              familyInstance = doc.Create.NewFamilyInstance(line, symbol, actLevel, stru);
                              break;
                           case FamilyPlacementType.OneLevelBasedHosted:
                              //wall hosted families
                              Element wall = Wall.Create(doc, line, actLevel.Id, false);
                              // A non-structural wall is created along the same line on the level
                              // to act as host. It stays in the model whenever the family's
                              // sub-transaction commits.
                              familyInstance = doc.Create.NewFamilyInstance(insertPoint, symbol, wall, actLevel, StructuralType.NonStructural);
                              break;
                           default:
                              //any other
                              familyInstance = doc.Create.NewFamilyInstance(insertPoint, symbol, actLevel,
                                                       StructuralType.NonStructural);
                              break;
                        }

                        // When creation returned null, the instance is not moved or counted, and
                        // insertPoint stays where it is for the next type.
                        if (familyInstance != null)
                        {
                           //move back for left outside
                           ElementTransformUtils.MoveElement(doc, familyInstance.Id, insertDirection.Multiply(lineDist));

                           //get instance bounding box for further moves
                           BoundingBoxXYZ bb = familyInstance.get_BoundingBox(doc.ActiveView);
                           // After the first shift of lineDist down, an instance with a bounding
                           // box moves by half its width to the right and half its depth down. For
                           // example, a box 2 wide and 4 deep moves 1 right and 2 down, and
                           // insertPoint then drops by 4 + lineDist. Without a box, only the first
                           // shift applies and insertPoint does not advance.
                           if (bb != null)
                           {
                              //get boundingbox extends
                              XYZ curExtends = bb.Max - bb.Min;
                              //max dimension for move right
                              double xExtent = System.Math.Abs(moveRightDirection.DotProduct(curExtends));
                              //insert direction dimension
                              double yExtent = System.Math.Abs(insertDirection.DotProduct(curExtends));
                              //store max - for next insert column y position
                              if (xExtent > maxMoveRightDistance)
                                 maxMoveRightDistance = xExtent;
                              //move to insert point + (bounding box extend) + distance between instances
                              ElementTransformUtils.MoveElement(doc, familyInstance.Id, insertDirection.Multiply(yExtent * 0.5).Add(moveRightDirection.Multiply(xExtent * 0.5)));
                              //move placepoint for next instance
                              insertPoint = insertPoint.Add(insertDirection.Multiply(yExtent + lineDist));
                           }

                           //commit if some placement succeded
                           count++;
                           // typeCounter only feeds the status bar text; count is what the method
                           // returns.
                           typeCounter++;
                           //leave if only table view is wanted
                           if (firstSymbolOnly)
                              break;
                        }
                     }
                     // Commit happens once all types are placed. The column then steps right by
                     // the widest type plus lineDist, so widths of 2, 5 and 3 move X by 5 +
                     // lineDist.
                     subTrans.Commit();
                     //move right for next family column, add dist
                     insertPoint = insertPoint.Add(moveRightDirection.Multiply(maxMoveRightDistance + lineDist));
                  }
                  catch (Exception error)
                  {
                     // Disposing the started SubTransaction rolls back this family's instances and
                     // wall hosts. insertPoint is not moved right on this path. The message names
                     // the family and gives the exception text.
                     subTrans.Dispose();
                     sbErrMsgs.AppendLine($"Error inserting instance for\n {((Element)fam).Name} \n -> {error.Message}");
                  }
               }
            }
         }
         // Each recursive call also writes its own total here, so after the top call returns, the
         // status bar shows the total for the whole tree.
         NativeMethods.SetStatusBarText($@"{count} instances placed");
         return count;
      }

      /// <summary>
      /// place families from project
      /// user picks existing family instance in project browser
      /// </summary>
      /// <param name="doc">current document</param>
      /// <param name="insertPoint">startinsert point</param>
      /// <param name="sbErrMsgs">stringbuilder for error messaging</param>
      /// <returns></returns>
      private int PlaceFamiliesFromProject(Document doc, XYZ insertPoint, StringBuilder sbErrMsgs)
      {
         int count = 0;
         // Families come from the current selection or, when nothing is selected, from every
         // Family in the document. A null or empty result returns 0 before any layout work.
         List<Element> elementsToPlace = GetExistingFamilies(m_uiApplication.ActiveUIDocument);
         if (elementsToPlace == null || elementsToPlace.Count.Equals(0)) return count;


         // Unlike the folder import, there is no initial shift to the right: the first column
         // starts at the picked point's X.
         double y = insertPoint.Y;
         //get directions
         XYZ insertDirection = new XYZ(0, -1, 0);
         XYZ moveRightDirection = new XYZ(1, 0, 0);

         // Same spacing rule as the folder import: lineDist separates rows inside a column and
         // columns from each other.
         double lineDist = Util.Util.m2F(50);

         //placement counter for progress
         int placementCounter = 1;

         //loop all selected families
         foreach (Element element in elementsToPlace)
         {
            Family fam = element as Family;
            if (fam != null)
            {
               //variables to get max extends per familyType for move right
               double maxMoveRightDistance = 0;
               //loop all types in family
               insertPoint = new XYZ(insertPoint.X, y, insertPoint.Z);
               // placementCounter starts at 1 and grows after each family's sub-transaction,
               // whether it committed or failed.
               NativeMethods.SetStatusBarText($@"progress families: {placementCounter}/{elementsToPlace.Count()}");
               // One SubTransaction per family, nested in the Transaction opened by
               // PlaceFromProject, so a failing type rolls back that whole family only.
               using (SubTransaction subTrans = new SubTransaction(doc))
               {
                  try
                  {
                     subTrans.Start();
                     //placement type counter
                     int typeCounter = 1;
                     // The level is read from the active view inside each family's sub-transaction
                     // and is used for all level-based placements of that family.
                     Level level = DocumentClasses.GetLevel(doc, doc.ActiveView);
                     var view3D = RvtInterface.Get3DView(doc);
                     //loop family types
                     IList<FamilySymbol> symbols = fam.GetFamilySymbols();
                     // Every type of the family is placed; this path has no first-symbol-only
                     // option.
                     foreach (FamilySymbol symbol in symbols)
                     {
                        NativeMethods.SetStatusBarText($@"progress families: {placementCounter}/{elementsToPlace.Count()}; types:{typeCounter}/{symbols.Count}");
                        //activate familysymbol
                        symbol.ActivateFamilySymbol();
                        //placed familyinstance
                        FamilyInstance familyInstance = null;
                        //create curve for orientation and size purpose (for instance by adaptive families etc.)
                        var creation = new Creation(doc);
                        Curve line = creation.CreateLineBound(insertPoint, insertPoint.Add(XYZ.BasisX.Multiply(3)));
                        //differ family placement type
                        switch (symbol.Family.FamilyPlacementType)
                        {
                           // Curve-based families are placed on the 3-unit line and need the
                           // level.
                           case FamilyPlacementType.CurveBased:
                              //curve based families
                              familyInstance = doc.Create.NewFamilyInstance(line, symbol, level, StructuralType.NonStructural);
                              break;
                           // Detail line families are created in the active view and need the
                           // curve cast to Line.
                           case FamilyPlacementType.CurveBasedDetail:
                              //line based detail families belong to a view
                              familyInstance = doc.Create.NewFamilyInstance((Line)line, symbol, doc.ActiveView);
                              break;
                           case FamilyPlacementType.CurveDrivenStructural:
                              //determine structural type
                              BuiltInCategory bic = (BuiltInCategory)symbol.Family.GetFamilyCategory().Id.IntegerValue;
                              // Columns map to Column and foundations to Footing; any other
                              // category stays Beam.
                              StructuralType stru = StructuralType.Beam;
                              if (bic == BuiltInCategory.OST_StructuralColumns)
                              {
                                 stru = StructuralType.Column;
                              }
                              else if (bic == BuiltInCategory.OST_StructuralFoundation)
                              {
                                 stru = StructuralType.Footing;
                              }
                              //structural curve driven
                              familyInstance = doc.Create.NewFamilyInstance(line, symbol, level, stru);
                              break;
                           case FamilyPlacementType.OneLevelBasedHosted:
                              //wall hosted families

                              Autodesk.Revit.DB.Wall wall = Wall.Create(doc, line, level.Id, false);
                              // The instance is hosted on a non-structural wall created along the
                              // same line on the level.
                              familyInstance = doc.Create.NewFamilyInstance(insertPoint, symbol, wall, level, StructuralType.NonStructural);
                              break;
                           default:
                              //any other
                              familyInstance = doc.Create.NewFamilyInstance(insertPoint, symbol, level,
                                                       StructuralType.NonStructural);
                              break;
                        }

                        // A null instance is neither moved nor counted, and insertPoint stays put
                        // for the next type.
                        if (familyInstance != null)
                        {
                           //move back  for left outside
                           ElementTransformUtils.MoveElement(doc, familyInstance.Id, insertDirection.Multiply(lineDist));

                           //get instance bounding box for further moves
                           BoundingBoxXYZ bb = familyInstance.get_BoundingBox(doc.ActiveView);
                           // Without a bounding box, only the first lineDist shift applies and the
                           // insert point is not advanced.
                           if (bb != null)
                           {
                              //get boundingbox extends
                              XYZ curExtends = bb.Max - bb.Min;
                              //max dimension for move right
                              double maxExtent = System.Math.Abs(moveRightDirection.DotProduct(curExtends));
                              //insert direction dimension
                              double yExtent = System.Math.Abs(insertDirection.DotProduct(curExtends));
                              //store max - for next insert column y position
                              if (maxExtent > maxMoveRightDistance)
                                 maxMoveRightDistance = maxExtent;
                              //move to insert point + (bounding box extend) + distance between instances
                              ElementTransformUtils.MoveElement(doc, familyInstance.Id, insertDirection.Multiply(yExtent * 0.5).Add(moveRightDirection.Multiply(maxExtent * 0.5)));
                              //move placepoint for next instance
                              insertPoint = insertPoint.Add(insertDirection.Multiply(yExtent + lineDist));
                           }

                           //commit if some placement succeded
                           count++;
                           typeCounter++;
                        }
                     }
                     // Types commit together; then X steps right by the widest type of this family
                     // plus lineDist.
                     subTrans.Commit();
                     //move right for next family column, add dist
                     insertPoint = insertPoint.Add(moveRightDirection.Multiply(maxMoveRightDistance + lineDist));
                  }
                  catch (Exception)
                  {
                     // Rolling back by Dispose removes this family's instances and hosts. Here the
                     // message carries only the family name, without the exception text.
                     subTrans.Dispose();
                     sbErrMsgs.AppendLine($@"Error inserting instance for {((Element)fam).Name}");
                  }
                  // Increments for committed and failed families alike, so the status bar still
                  // reaches the full count.
                  placementCounter++;
               }
            }
         }
         // Reports the number of instances across all families that committed and those that were
         // rolled back after placing some types.
         NativeMethods.SetStatusBarText($@"{count} instances placed");
         return count;
      }

      /// <summary>
      /// place family symbols for the given family containers
      /// </summary>
      /// <param name="doc">current document</param>
      /// <param name="insertPoint">startinsert point</param>
      /// <param name="sbErrMsgs">stringbuilder for error messaging</param>
      /// <returns>family containers that could not be placed</returns>
      private IList<FamilyContainer> PlaceFamilySymbolsInProject(
         Document doc,
         Dictionary<FamilyContainer, ElementId> dictSymbolForContainer,
         XYZ insertPoint,
         StringBuilder sbErrMsgs, bool errorReportOnly =false)
      {
         // Collects containers whose symbol could not be found or activated, and containers whose
         // instance had a zero-size box. The caller serializes these; containers that fail by
         // exception are not added.
         IList<FamilyContainer> unsuccessInserts = new List<FamilyContainer>();
         double y = insertPoint.Y;
         //get directions
         XYZ insertDirection = new XYZ(0, -1, 0);
         XYZ moveRightDirection = new XYZ(1, 0, 0);

         // moveRightDist serves both as the row gap inside a column and as the extra gap when a
         // new column starts.
         double moveRightDist = Util.Util.m2F(100);

         //placement counter for progress
         int placementCounter = 1;

         // Widest instance in the current column; reset whenever a new column begins.
         double maxXextent = 0;
         
         // Y is set to maxXextent, which is 0 at this point. The first loop pass always starts a
         // new column and restores Y to y, so a picked point (10, 20, 0) becomes (10 +
         // moveRightDist, 20, 0) before the first placement.
         insertPoint = new XYZ(insertPoint.X, maxXextent, insertPoint.Z);
         int successesInserted = 0;
         // successesInserted counts every container that reaches the end of the sub-transaction
         // body, including those replaced by error notes. Whenever it is a multiple of 50 (0, 50,
         // 100, ...), the next container starts a new column.
         int worksetSwitchBatch = 50;//after 50 element sets a new placement column is started
         // The level is taken from the active view of the active UI document. When that view gives
         // no level, the level id returned by GetLevelIdForElevation for the value 5 is used.
         Level level = DocumentClasses.GetLevel(m_uiApplication.ActiveUIDocument.Document, m_uiApplication.ActiveUIDocument.Document.ActiveView);
         if (level == null)
         {
            level = DocumentClasses.GetElement(m_uiApplication.ActiveUIDocument.Document, RvtInterface.GetLevelIdForElevation(m_uiApplication.ActiveUIDocument.Document, 5)) as Level;
         }

         ElementId lastSymbolId = ElementId.InvalidElementId;
         FamilySymbol symbol = null;
         // Containers are processed in the dictionary's key enumeration order, and that order sets
         // their position in the grid.
         foreach (FamilyContainer fc in dictSymbolForContainer.Keys)
         {
            if (!dictSymbolForContainer.ContainsKey(fc)) continue;
            if ((successesInserted % worksetSwitchBatch).Equals(0))
            {
               // The new column's X is the current X plus the widest instance of the previous
               // column plus moveRightDist, and Y returns to the top row.
               insertPoint = new XYZ(insertPoint.X + maxXextent + moveRightDist, y, insertPoint.Z);
               maxXextent = 0;
               // DoEvents pumps the Windows Forms message queue so the UI can update during long
               // runs.
               System.Windows.Forms.Application.DoEvents();
            }
            //check for symbol and family to avoid multiple instanciations for multiple types
            if(symbol ==null|| dictSymbolForContainer[fc].IntegerValue!=lastSymbolId.IntegerValue)
            {
               //activate symbol only once per type
               symbol = DocumentClasses.GetElement(m_uiApplication.ActiveUIDocument.Document, dictSymbolForContainer[fc]) as FamilySymbol;
               // A missing element, or one that is not a FamilySymbol, leaves symbol null and is
               // reported below. Activation is done before the symbol is used to create an
               // instance.
               if (symbol != null)
               {
                  symbol.ActivateFamilySymbol();
               }
               System.Windows.Forms.Application.DoEvents();
            }
            // These containers are listed and logged but do not advance successesInserted,
            // insertPoint or placementCounter.
            if (symbol == null || !symbol.isValid()) 
            {
               unsuccessInserts.Add(fc);
               var desc = fc.GetDescription();
               sbErrMsgs.AppendLine($@"Error inserting instance for {fc.FamilyName}, {fc.TypeName}, {desc}");
            }
            else
            {
               //show progress
               NativeMethods.SetStatusBarText($@"progress familycontainers: {successesInserted + 1}/{dictSymbolForContainer.Count}");

               // A small fixed shift down applied to every instance before it is sized, in place
               // of lineDist in the other two workers.
               var extent = 0.001;
               using (SubTransaction subTrans = new SubTransaction(doc))
               {
                  // The sub-transaction starts before the try, so an exception during creation
                  // reaches the catch while it is still open, and Dispose rolls it back.
                  subTrans.Start();
                  try
                  {
                     //placed familyinstance
                     FamilyInstance familyInstance = null;
                     //create curve for orientation and size purpose (for instance by adaptive families etc.)
                     var creation = new Creation(doc);
                     // A 3-unit line along +X from the current point serves the curve-based,
                     // structural and wall-hosted cases.
                     Curve line = creation.CreateLineBound(insertPoint, insertPoint.Add(XYZ.BasisX.Multiply(3)));

                     //differ family placement type
                     switch (symbol.Family.FamilyPlacementType)
                     {
                        case FamilyPlacementType.CurveBased:
                           //curve based families
                           familyInstance = doc.Create.NewFamilyInstance(line, symbol, level, StructuralType.NonStructural);
                           // Curve-based families are placed on the line with the resolved level,
                           // as non-structural.
                           break;
                        case FamilyPlacementType.CurveBasedDetail:
                           //line based detail families belong to a view
                           familyInstance = doc.Create.NewFamilyInstance((Line)line, symbol, doc.ActiveView);
                           break;
                        case FamilyPlacementType.CurveDrivenStructural:
                           //determine structural type
                           BuiltInCategory bic = (BuiltInCategory)symbol.Family.GetFamilyCategory().Id.IntegerValue;
                           // Columns become Column and foundations Footing; every other category
                           // is placed as Beam.
                           StructuralType stru = StructuralType.Beam;
                           if (bic == BuiltInCategory.OST_StructuralColumns)
                           {
                              stru = StructuralType.Column;
                           }
                           else if (bic == BuiltInCategory.OST_StructuralFoundation)
                           {
                              stru = StructuralType.Footing;
                           }
                           //structural curve driven
                           familyInstance = doc.Create.NewFamilyInstance(line, symbol, level, stru);
                           break;
                        case FamilyPlacementType.OneLevelBasedHosted:
                           //wall hosted families
                           Element wall = Wall.Create(doc, line, level.Id, false);
                           // A non-structural wall is created along the line on the level and
                           // hosts the instance at the insert point.
                           familyInstance = doc.Create.NewFamilyInstance(insertPoint, symbol, wall, level, StructuralType.NonStructural);
                           break;

                        // View-based families are created at the insert point in the active view;
                        // only this worker has this case.
                        case FamilyPlacementType.ViewBased:
                           familyInstance = doc.Create.NewFamilyInstance(insertPoint, symbol, doc.ActiveView);
                           break;
                        default:
                           //any other
                           familyInstance = doc.Create.NewFamilyInstance(insertPoint, symbol, level, StructuralType.NonStructural);
                           break;
                     }

                     if (familyInstance.isValid())
                     {
                        // The container and the new instance are passed to
                        // FamilyContainerHelper.SetInstanceParameters, with false as the third
                        // argument, before the instance is moved and measured.
                        FamilyContainerHelper.SetInstanceParameters(familyInstance, fc, false);
                     }
                     //move back slightly
                     ElementTransformUtils.MoveElement(doc, familyInstance.Id, insertDirection.Multiply(extent));
                     //get instance bounding box for further moves
                     BoundingBoxXYZ boundBox = familyInstance.GetTotalExtents(doc.ActiveView);
                     //setting up the space for the element
                     XYZ spaceTaken = new XYZ(1, -1, 0);
                     // Without a box, spaceTaken keeps (1, -1, 0), whose length is about 1.41, so
                     // the instance is still laid out as 1 wide and 1 deep. Only a box of zero
                     // size on every axis leads to the failure branch.
                     if (boundBox != null)
                     {
                        //get boundingbox extends
                        spaceTaken = boundBox.Max - boundBox.Min;
                     }
                     //check for minimum doublePrecision
                     if (spaceTaken.GetLength() > 0)
                     {
                        //max dimension for move right
                        double xExtent = System.Math.Abs(moveRightDirection.DotProduct(spaceTaken));
                        //insert direction dimension
                        double yExtent = System.Math.Abs(insertDirection.DotProduct(spaceTaken));
                        //store max - for next insert column y position
                        if (xExtent > maxXextent)
                           maxXextent = xExtent;
                        //move to insert point + (bounding box extend) + distance between instances
                        ElementTransformUtils.MoveElement(doc, familyInstance.Id, insertDirection.Multiply(yExtent * 0.5).Add(moveRightDirection.Multiply(xExtent * 0.5)));
                        //move placepoint for next instance
                        if (!errorReportOnly)
                        {
                           // In normal mode, the point drops by the instance's depth plus
                           // moveRightDist, and the instance is kept by the commit.
                           insertPoint = insertPoint.Add(insertDirection.Multiply(yExtent + moveRightDist));
                           subTrans.Commit();
                        }
                        else
                        {
                           // Error-report mode rolls back each good instance and restarts the
                           // sub-transaction, so the rest of the body and the catch still have an
                           // open one. The point does not move, so only the failure notes remain
                           // in the model.
                           subTrans.RollBack();
                           subTrans.Start();
                        }
                     }
                     else
                     {
                        // A zero-size instance counts as failed and is removed by the rollback.
                        unsuccessInserts.Add(fc);
                        subTrans.RollBack();
                        //place an error text note, except in Revit 2015
                        if (!RalneFen.Revit20xx.RvtVersion.RevitVersionNumber.Equals("2015"))   
                        {
                           // A fresh sub-transaction holds a text note with the container's
                           // family, type and description at the current point. The point then
                           // drops by lineDist + moveRightDist, so the next item sits below the
                           // note.
                           subTrans.Start();
                           var lineDist = Util.Util.m2F(50);
                           var desc = fc.GetDescription();
                           RvtInterface.AddTextNote(doc, doc.ActiveView, $@"Error inserting instance for {fc.FamilyName}, {fc.TypeName}, {desc}", insertPoint, XYZ.BasisX, XYZ.BasisZ, lineDist, TextAlignFlags.TEF_ALIGN_CENTER, 1);
                           insertPoint = insertPoint.Add(insertDirection.Multiply(lineDist + moveRightDist));
                           subTrans.Commit();
                        }

                     }
                     // Reached by placed instances and by zero-size failures alike, which drives
                     // the column switch above and the final status.
                     successesInserted++;
                  }
                  catch (Exception)
                  {
                     subTrans.Dispose();
                     // Only the symbol's family and type names are logged here; the container is
                     // not added to unsuccessInserts, so it appears only in sbErrMsgs.
                     sbErrMsgs.AppendLine($@"Error inserting instance for {symbol.Family.Name}, {symbol.Name}");
                  }
               }
               // Counts containers that had a usable symbol, whatever the outcome of their
               // sub-transaction.
               placementCounter++;
            }
         }
         // The final status shows successesInserted, which includes containers turned into error
         // notes.
         NativeMethods.SetStatusBarText($@"{successesInserted} instances placed");
         // The returned list drives the JSON dump of failed containers in PlaceFamilySymbols.
         return unsuccessInserts;
      }

      #endregion
      #region public methods

      /// <summary>
      /// ask user for folder
      /// insert families from files
      /// </summary>
      /// <param name="firstSymbolOnly">place only first symbol for table view</param>
      public bool PlaceFromFolder(bool firstSymbolOnly = false)
      {
         bool success = false;
         // AskFolder returns null on cancel. Exists returns false when the chosen path no longer
         // exists; both cases return false without prompting further.
         DirectoryInfo dirInfo = AskFolder(RalneFenResourceManager.GetResourceString("SelectFolderForFamilyPlacement"));

         //do nothin on cancel
         if (dirInfo == null || !dirInfo.Exists) return success;

         
         XYZ insertPoint = XYZ.Zero;
         try
         {
            // PickPoint throws OperationCanceledException when the user cancels the pick. That
            // exception becomes a false return before any transaction is opened.
            insertPoint = m_uiApplication.ActiveUIDocument.Selection.PickPoint(
                        string.Format(RalneFenResourceManager.GetResourceString("EnterStartingPointFor"), RalneFenResourceManager.GetResourceString("Families")));
         }
         catch (Autodesk.Revit.Exceptions.OperationCanceledException)
         {
            return success;
         }

         // set action ok
         var doc = m_uiApplication.ActiveUIDocument.Document;
         // One outer Transaction wraps all loading and placement. It must be started before the
         // SubTransactions inside ImportFamiliesFromDirectory.
         using (var t = new Transaction(doc, "Load families"))
         {
            t.Start();
            try
            {
               StringBuilder sbErrMsgs = new StringBuilder();
               // recursive is always true here, so the whole folder tree is imported. The returned
               // instance count is not used.
               ImportFamiliesFromDirectory(doc, ref insertPoint, dirInfo, sbErrMsgs, true, firstSymbolOnly);
               // Commit keeps whatever each family's sub-transaction committed; per-family errors
               // in sbErrMsgs do not stop it.
               t.Commit();
               success = true;
               if (sbErrMsgs.Length > 0)
               {
                  // The error list is written into the chosen folder, replacing any earlier
                  // ErrorInsertFamilyTypes.txt, and opened with the shell's default program for
                  // .txt files.
                  string path = Path.Combine(dirInfo.FullName, "ErrorInsertFamilyTypes.txt");
                  File.WriteAllText(path, sbErrMsgs.ToString());
                  Process.Start(path);
               }
            }
            catch (Exception fileEx)
            {
               // Catches anything outside the per-family catches, including a failure to write the
               // error file. If that happens after Commit, success is already true and the
               // placements remain.
               Logging.Logging.ForApp("RalneFen").LogException(fileEx);
               t.Dispose();
            }
         }
         return success;
      }

      /// <summary>
      /// place families which are already in model
      /// overload with familysymbol list
      /// </summary>
      /// <returns>succes</returns>
      public bool PlaceFromProject()
      {
         bool success = false;

         XYZ insertPoint = XYZ.Zero;
         try
         {
            // Cancelling the pick returns false before the document is touched.
            insertPoint = m_uiApplication.ActiveUIDocument.Selection.PickPoint(
                        string.Format(RalneFenResourceManager.GetResourceString("EnterStartingPointFor"), RalneFenResourceManager.GetResourceString("Families")));
         }
         catch (Autodesk.Revit.Exceptions.OperationCanceledException)
         {
            return success;
         }

         // set action ok
         var doc = m_uiApplication.ActiveUIDocument.Document;
         // The outer Transaction must be running for the per-family SubTransactions in
         // PlaceFamiliesFromProject.
         using (var t = new Transaction(doc, "Place families"))
         {
            t.Start();
            try
            {
               StringBuilder sbErrMsgs = new StringBuilder();
               // The number of instances placed is not used; only the error text decides whether a
               // file is written.
               PlaceFamiliesFromProject(doc, insertPoint, sbErrMsgs);
               t.Commit();
               success = true;
               if (sbErrMsgs.Length > 0)
               {
                  // The error file goes to the system temp folder with a fixed name, so each run
                  // overwrites the previous one.
                  var tempPath = Path.GetTempPath();
                  var path = Path.Combine(tempPath, "ErrorInsertFamilyTypes.txt");
                  File.WriteAllText(path, sbErrMsgs.ToString());
                  Process.Start(path);
               }
            }
            catch (Exception fileEx)
            {
               Logging.Logging.ForApp("RalneFen").LogException(fileEx);
               t.Dispose();
            }
         }
         return success;
      }

      /// <summary>
      /// place families which are already in model
      /// overload with props-list
      /// </summary>
      /// <returns>succes</returns>
      public bool PlaceFamilySymbols(
         Dictionary<FamilyContainer, ElementId> dictSymbolForContainer,
         XYZ insertPoint, bool errorReportOnly = false)
      {
         bool success = false;
         // A null or empty dictionary returns false without prompting for a point.
         if (dictSymbolForContainer == null || dictSymbolForContainer.Count.Equals(0)) return success;
         // A given insertPoint skips picking, so callers can place without user input.
         if (insertPoint == null)
         {
            // picking one position if no insertpoint was given
            try
            {
               insertPoint = m_uiApplication.ActiveUIDocument.Selection.PickPoint(
                              string.Format(RalneFenResourceManager.GetResourceString("EnterStartingPointFor"), RalneFenResourceManager.GetResourceString("Families")));
            }
            catch (Autodesk.Revit.Exceptions.OperationCanceledException)
            {
               return success;
            }
         }

         // set action ok
         var doc = m_uiApplication.ActiveUIDocument.Document;
         using (var t = new Transaction(doc, "Place families"))
         {
            t.Start();
            try
            {
               var sbErrMsgs = new StringBuilder();
               // With errorReportOnly set, good instances are rolled back inside the worker, so
               // the commit keeps only error notes.
               var unsuccessFullInserts = PlaceFamilySymbolsInProject(doc, dictSymbolForContainer, insertPoint, sbErrMsgs,errorReportOnly);
               t.Commit();
               success = true;

               // Failed containers are saved under a failedContainers folder inside
               // Global.tempPath; the folder is created only when something failed.
               var failedContainersFolderPath = Path.Combine(Global.tempPath, "failedContainers");
               if (unsuccessFullInserts.Count > 0)
               {
                  DirectoryInfo dirInfo = new DirectoryInfo(failedContainersFolderPath);
                  IOHelper.CheckOrCreatePath(dirInfo);
                  sbErrMsgs
                     .AppendLine(string.Format("\nFailed Familycontainers are saved in {0}\n\n", failedContainersFolderPath));

                  // Each failed container is serialized to indented JSON in a file named after its
                  // description, with illegal characters replaced. Two containers with the same
                  // description write to the same file, and the later one wins.
                  foreach (var FC in unsuccessFullInserts)
                  {
                     string desc = FC.GetDescription().ToString();
                     var json = JsonConvert.SerializeObject(FC, Formatting.Indented);
                     File.WriteAllText(Path.Combine(failedContainersFolderPath, (Util.Util.ReplaceIllegalChars(desc + ".json"))), json);
                     sbErrMsgs.AppendLine(string.Format("Error inserting instance for \n{0}, {1}, {2}", FC.FamilyName, FC.TypeName, desc));
                  }
               }
               if (sbErrMsgs.Length > 0)
               {
                  var tempPath = Global.tempPath;
                  // The file name carries the current UTC time formatted as yyyyMMdd HHmmss, so
                  // runs in different seconds write separate files. The text is written as UTF-8.
                  var path = Path.Combine(tempPath, string.Format("ErrorInsertFamilyContainers {0}.txt", DateTime.Now.ToUniversalTime().ToString("yyyyMMdd HHmmss")));
                  File.WriteAllText(path, sbErrMsgs.ToString(), System.Text.Encoding.UTF8);
                  Process.Start(path);
               }
            }
            catch (Exception fileEx)
            {
               // An exception after Commit, for example while writing files, leaves success true
               // and the placements in the model.
               Logging.Logging.ForApp("RalneFen").LogException(fileEx);
               t.Dispose();
            }
         }
         return success;
      }
      #endregion

      #region Private and protected methods

      /// <summary>
      /// let user select families (from project browser)
      /// </summary>
      /// <param name="uidoc">current document</param>
      /// <returns>list of existing families</returns>
      public List<Element> GetExistingFamilies(UIDocument uidoc)
      {
         //selected items being returned
         List<Element> selectedFamilies = null;

         //make sure, there is a selection befor checking it!
         Selection sel = new Selection(uidoc);
         // The list is built only for a non-empty selection. A selection without any family
         // instance returns an empty list instead of falling back, and PlaceFamiliesFromProject
         // then places nothing.
         if (sel.Size() > 0)
         {
            selectedFamilies = new List<Element>();
            //list for selectiong families only - no other family-instances of it
            IList<string> usedNames = new List<string>();
            foreach (var element in sel.GetSelectedElements())
            {
               //only family instances are used
               var familyInstance = element as FamilyInstance;
               // Selected elements that are not FamilyInstance, such as walls or views, are
               // skipped.
               if (familyInstance != null)
               {
                  var fam = familyInstance.Symbol.Family;
                  // Families are de-duplicated by name, so selecting three instances of a Door
                  // family of any types adds Door once.
                  if (usedNames.Contains(fam.Name)) continue;
                  selectedFamilies.Add(fam);
                  usedNames.Add(fam.Name);
               }
            }
         }
         //if nothing was selected - fall back to all families in project
         if (selectedFamilies != null) return selectedFamilies;
         //get families in current document
         selectedFamilies =
             new FilteredElementCollector(uidoc.Document).OfClass(typeof(Family)).ToList();

         // With no selection, the collector returns every Family element in the document, in
         // collector order, and each one becomes a column in the placement grid.
         return selectedFamilies;
      }

      #endregion
   }
}
