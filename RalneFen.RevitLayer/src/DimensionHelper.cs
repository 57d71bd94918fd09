namespace RalneFen.RevitLayer
{
  using Autodesk.Revit.DB;
  using System;
  using RalneFen.Logging;
  using Logging = RalneFen.Logging.Logging;

  /// <summary>
  /// Helper methods for Revit dimensions.
  /// </summary>
  public class DimensionHelper
  {
    /// <summary>
    /// Creates a temp dimension to find the normal of the plane required by creating a model line for the dimensions base
    /// </summary>
    /// <param name="ref1"></param>
    /// <param name="doc"></param>
    /// <returns></returns>
    public static XYZ GetReferencePerpendicularDirection(Reference ref1, Document doc)
    {
      // set default return value
      XYZ perpRet = XYZ.Zero;

      // we need to retrieve plane normal of the view, we need this 
      // for create plane for the dimensions
      XYZ viewNormal = doc.ActiveView.SketchPlane != null ? doc.ActiveView.SketchPlane.GetPlane().Normal : doc.ActiveView.ViewDirection;

      // if no reference nothing to do
      if (ref1.ElementId == ElementId.InvalidElementId)
        return perpRet;

      // if we don't find reference element we just skip
      if (doc.GetElement(ref1.ElementId) == null)
        return perpRet;

      // find out reference type and if is one of covered type we proceed to handle it
      if ((ref1.ElementReferenceType == ElementReferenceType.REFERENCE_TYPE_SURFACE ||
          ref1.ElementReferenceType == ElementReferenceType.REFERENCE_TYPE_LINEAR))
      {
        // just set to something we're gonna work on XYZ that we always assume to be 
        // unitary we need that coordinate be big enough that we're sure
        // the line created from 0,0,0 to here not be approssimated to the null vector
        XYZ dim1Coord = new XYZ(10.0, 10.0, 10.0);

        // The picked reference goes first and the model line end point second, so the dimension is
        // measured between them.
        ReferenceArray refTempArr = new ReferenceArray();
        refTempArr.Append(ref1);
        Dimension tempDim = null;

        // The outer transaction is only started when the caller has none open; otherwise the
        // caller's transaction is left untouched.
        using (Transaction AlignGeometryToXAxisTransaction = new Transaction(doc, "GetReferencePerpendicularDirection"))
        {
          // to honor epr user data that we must not modify we need to start
          // a transaction and roll it back if the document is not already in a transaction
          bool localtrx = false;
          if (!doc.IsModifiable)
            localtrx = AlignGeometryToXAxisTransaction.Start() ==
                       TransactionStatus.Started;

          // use a sub transaction because we cannot use baseless.RollBack because
          // THAT WILL ROLLBACK EVERYTHING ON FATHER TRANSACTION, including erp data
          // we need to make doc modifiable, this is not forbidden because we're 
          // operating only on non erp data and we just create something useful for us
          // and then undo changes
          // because hauntedness of sub transactions we need to start in modifiable doc
          using (SubTransaction subtr2 = new SubTransaction(doc))
          {
            // Everything created inside this sub-transaction is undone by the rollback below, so
            // the document ends as it started.
            subtr2.Start();
            // create a reference plane with a bigger length of the original. 
            // this help us to be sure that the end of the line we use to project is
            // not 
            ReferencePlane refp2 = doc.Create.NewReferencePlane(XYZ.Zero, dim1Coord,
                                                                dim1Coord
                                                                    .CrossProduct(
                                                                        XYZ.BasisZ)
                                                                    .Normalize(),
                                                                doc.ActiveView);
            // now we create one model line on top of it
            // does not matter where, of wich size, etc, only that is not overlapping
            // to reference plane
            ModelCurve mod = doc.Create.NewModelCurve(
                                                      Line.CreateBound(
                                                                               XYZ
                                                                                   .Zero,
                                                                               new XYZ(1,
                                                                                       1,
                                                                                       1)),
                                                      SketchPlane.Create(doc,
                                                                         refp2
                                                                             .Id));

            // append the end refence to our dim ref array
            refTempArr.Append(mod.GeometryCurve.GetEndPointReference(0));

            // The dimension line runs along the X axis only as a placement hint; the real
            // direction is read back from the resulting dimension curve.
            tempDim =
              doc.Create.NewDimension(
                                      doc.ActiveView,
                                      Line.CreateBound(XYZ.Zero,
                                                       new XYZ(10,
                                                               0,
                                                               0)),
                                      refTempArr);

            // we move the dim of a little trasation on y axys, but is just garbage
            // all this is required to be sure that the second transation in transactionHelper
            // to not being delayed as transaction must be asymetric for baseless
            // debug so that we're shure that all transaction matches.
            ElementTransformUtils.MoveElement(doc,
                                              tempDim.Id,
                                              new XYZ(0.0, 0.1, 0.0));

            // now we can retrieve normal
            if (tempDim != null)
            {
              // The dimension curve may be unbound, so it is bounded to parameters 0..1 before its
              // end points are read.
              Curve crv = tempDim.Curve;
              crv.MakeBound(0, 1);
              XYZ start = crv.GetEndPoint(0);
              XYZ end = crv.GetEndPoint(1);

              // The direction is the unit vector from start to end of the dimension curve, for
              // example (0,0,0) to (3,0,0) gives (1,0,0).
              perpRet = end.Subtract(start).Normalize();
            }

            // The rollback happens after the direction is copied out into a new XYZ, so the result
            // survives the undo.
            subtr2.RollBack();
          }

          // if we have started a new transaction we must roll it back
          if (localtrx)
            AlignGeometryToXAxisTransaction.RollBack();
        }
      }

      // Returns XYZ.Zero when the reference is invalid, its element is missing, or its type is
      // neither surface nor linear.
      return perpRet;
    }

    /// <summary>
    /// Create a dimension on the selected point and get a plane for it.
    /// This method works for all reference type.
    /// </summary>
    /// <param name="reference">The reference.</param>
    /// <param name="mainDoc">The main document.</param>
    /// <param name="elementDocument">The document that contains the element.</param>
    /// <param name="view">The view.</param>
    /// <param name="linkInstance">The link instance.</param>
    /// <returns></returns>
    public static Autodesk.Revit.DB.Plane GetPlaneForReference(Autodesk.Revit.DB.Reference reference, Document mainDoc, Document elementDocument, View view, RevitLinkInstance linkInstance)
    {
      Plane retPlane = null;
      // Views without a sketch plane fall back to the view direction as the normal.
      XYZ viewNormal = view.SketchPlane != null ? view.SketchPlane.GetPlane().Normal : view.ViewDirection;

      // if no reference nothing to do
      if (reference.ElementId == ElementId.InvalidElementId)
        return retPlane;

      // if we don't find reference element we just skip
      if (elementDocument.GetElement(reference.ElementId) == null && reference.LinkedElementId == ElementId.InvalidElementId)
        return retPlane;

      // find out reference type and if is one of covered type we proceed to handle it
      if (reference.ElementReferenceType == ElementReferenceType.REFERENCE_TYPE_SURFACE || reference.ElementReferenceType == ElementReferenceType.REFERENCE_TYPE_LINEAR)
      {
        // just set to something we're gonna work on XYZ that we always assume to be 
        // unitary we need that coordinte be big enough that we're sure
        // the line created from 0,0,0 to here not be approssimated to the null vector
        XYZ dim1Coord = new XYZ(10.0, 10.0, 10.0);

        ReferenceArray refTempArr = new ReferenceArray();
        refTempArr.Append(reference);
        Dimension tempDim = null;

        // The transaction is opened on the main document, where the temporary elements are
        // created, not on the element's own document.
        using (Transaction AlignGeometryToXAxisTransaction = new Transaction(mainDoc, "getplaneforreference"))
        {
          // to honor epr user data that we must not modify we need to start
          // a transaction and roll it back if the document is not already in a transaction
          bool localtrx = false;
          if (!mainDoc.IsModifiable)
            localtrx = AlignGeometryToXAxisTransaction.Start() == TransactionStatus.Started;

          // use a sub transaction because we cannot use baseless.RollBack because
          // THAT WILL ROLLBACK EVERYTHING ON FATHER TRANSACTION, including erp data
          // we need to make doc modifiable, this is not forbidden because we're 
          // operating only on non erp data and we just create something useful for us
          // and then undo changes
          // because hauntedness of sub transactions we need to start in modifiable doc
          using (SubTransaction subtr2 = new SubTransaction(mainDoc))
          {
            subtr2.Start();

            // create a reference plane with a bigger length of the original. 
            // this help us to be sure that the end of the line we use to project is
            // not 
            ReferencePlane refp2 = mainDoc.Create.NewReferencePlane(
                                                                    XYZ.Zero,
                                                                    dim1Coord,
                                                                    dim1Coord.CrossProduct(
                                                                                           viewNormal)
                                                                        .Normalize(),
                                                                    view);

            // now we create one model line on top of it
            // does not matter where, of wich size, etc, only that is not overlapping
            // to reference plane
            ModelCurve mod = mainDoc.Create.NewModelCurve(Line.CreateBound(XYZ.Zero, new XYZ(1, 1, 1)), SketchPlane.Create(mainDoc, refp2.Id));

            // append the end refence to our dim ref array
            refTempArr.Append(mod.GeometryCurve.GetEndPointReference(0));

            // This may duplicate a dimension type; that runs inside the sub-transaction, so it is
            // rolled back as well.
            DimensionType dimType = GetorCreateOrdinateDimensionType(mainDoc);
            // A failed dimension leaves tempDim null; the error is logged and the method returns a
            // null plane.
            try
            {
              if (dimType != null)
                tempDim = mainDoc.Create.NewDimension(view, Line.CreateBound(XYZ.Zero, view.RightDirection.Multiply(10.0)), refTempArr, dimType);
              else
                tempDim = mainDoc.Create.NewDimension(view, Line.CreateBound(XYZ.Zero, view.RightDirection.Multiply(10.0)), refTempArr);
            }
            catch (Exception e)
            {
              Logging.ForApp("RalneFen").LogText(LogEntryType.Error, "Error creating temp dimension for getting plane for reference", e.ToString());
            }

            // we move the dim of a little trasation on y axys, but is just garbage
            // all this is required to be sure that the second transation in transactionHelper
            // to not being delayed as transaction must be asymetric for baseless
            // debug so that we're shure that all transaction matches.
            if (tempDim != null)
              ElementTransformUtils.MoveElement(mainDoc, tempDim.Id, XYZ.Zero);

            // now we can retrieve normal
            if (tempDim != null)
            {

              #region Similarity fix

              Curve curve = tempDim.Curve;
              curve.MakeBound(0, 1);
              XYZ start = curve.GetEndPoint(0);
              XYZ end = curve.GetEndPoint(1);

              // Segments[1] is read once Size is above zero, so this branch expects a dimension
              // with at least two segments.
              if (tempDim.Segments.Size > 0)
              {
                XYZ origin = tempDim.Segments[1].Origin;
                XYZ origin2 = tempDim.Segments[0].Origin;

                // Check that if the dimension segments are overlapping 
                // each other, return null plane
                if (Util.Util.IsZero(origin.DistanceTo(origin2)))
                {
                  // This early return skips the sub-transaction rollback and the outer rollback
                  // below.
                  return retPlane;
                }

                // Check that origin has a null length. If double vector is null.
                // then return origin2
                if (Util.Util.IsZero(origin.GetLength()) && !Util.Util.IsZero(origin2.GetLength()))
                {
                  origin = origin2;
                }
                // Check that the distance from origin to 0,0,0 
                // is bigger than origin2.
                else if (origin2.DistanceTo(XYZ.Zero) > origin.DistanceTo(XYZ.Zero))
                {
                  origin = origin2;
                }

                // The plane normal is the unit direction of the dimension curve and its origin is
                // the chosen segment origin.
                retPlane = baseLess.CreatePlane(end.Subtract(start).Normalize(), origin);
              }
              else
              {
                XYZ origin = tempDim.Origin;
                
                // If the origin coincides with the leader end
                // return null plane
                if (Util.Util.IsZero(origin.DistanceTo(tempDim.LeaderEndPosition)))
                {
                  // As above, this early return skips both rollbacks.
                  return retPlane;
                }

                retPlane = baseLess.CreatePlane(end.Subtract(start).Normalize(), origin);
              }

              #endregion

            }

            subtr2.RollBack();
          }

          // if we have started a new transaction we must roll it back
          if (localtrx)
            AlignGeometryToXAxisTransaction.RollBack();
        }
      }

      // Null means the reference was not usable or the temporary dimension gave no distinct
      // origin.
      return retPlane;
    }

    /// <summary>
    /// If it does not exist, it creates a new ordinate dimension type for the document.
    /// The new dimension type is created based on the first ordinate dimension style found in the document.
    /// </summary>
    /// <param name="document"></param>
    /// <returns></returns>
    public static DimensionType GetorCreateOrdinateDimensionType(Document document)
    {
      DimensionType retType = null;
      DimensionType backUpType = null;

      using (FilteredElementCollector col = new FilteredElementCollector(document))
      {
        var typelist = col.OfClass(typeof(DimensionType)).ToElements();
        foreach (DimensionType type in typelist)
        {
          // Only linear-style types are considered; among them the built-in style value 3 marks
          // the wanted type.
          if (type.StyleType == DimensionStyleType.Linear)
          {
            Parameter p = RalneFen.Revit20xx.baseLess.GetParameter(type, RalneFen.Definitions.RevitBuiltInParameter.BAKED_DIM_STYLE_TYPE);
            if (p != null && p.HasValue == true)
            {
              if (p.AsInteger().Equals(3))
              {
                retType = type;
                break;
              }
              else
              {
                // The last linear type that has the parameter but a different value is kept as a
                // template for duplication.
                backUpType = type;
              }
            }
          }
        }
      }

      // A new type is created only when no matching type exists and a template was found;
      // otherwise null is returned.
      if (retType == null && backUpType != null)
      {
        using (Transaction t = new Transaction(document, "create ordinate dimension"))
        {
          // A transaction is started and committed only when the caller has none open.
          bool catchTrans = !document.IsModifiable;
          if (catchTrans) t.Start();
          // Duplicate throws if a type with this name already exists in the document.
          retType = backUpType.Duplicate("RalneFen Ordinate") as DimensionType;
          RalneFen.Revit20xx.baseLess.GetParameter(retType, RalneFen.Definitions.RevitBuiltInParameter.BAKED_DIM_STYLE_TYPE).Set(3);
          if (catchTrans) t.Commit();
        }
      }

      return retType;
    }

    /// <summary>
    /// Gets the dimension type. If the dimension type does not exist return null
    /// Developed for pathreinforcement, if the pathreinforcement must be working 
    /// properly the dimensiontype must be ordinate dimension type
    /// </summary>
    /// <param name="document">The document.</param>
    /// <param name="dimensionTypeName">Name of the dimension type.</param>
    /// <returns></returns>
    public static DimensionType GetDimensionType(Document document, string dimensionTypeName)
    {
      DimensionType ret = null;
      var element = RvtInterface.GetElementTypeByName(typeof(DimensionType), dimensionTypeName, document);

      if (element != null)
        ret = element as DimensionType;

      return ret;
    }

    /// <summary>
    /// Creates a model line.
    /// </summary>
    /// <param name="document">The document.</param>
    /// <param name="line">The line.</param>
    /// <param name="view">The view.</param>
    /// <returns></returns>
    public static ModelCurve CreateModelLine(Document document, Line line, View view)
    {
      // The sketch plane lies perpendicular to the view direction and passes through the line
      // origin, so the line must lie in that plane.
      SketchPlane sketchPlane = SketchPlane.Create(document, Plane.CreateByNormalAndOrigin(view.ViewDirection, line.Origin));

      return document.Create.NewModelCurve(line, sketchPlane);
    }
  }
}
