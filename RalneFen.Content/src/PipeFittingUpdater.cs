/*
 * Keeps article parameters on pipe, duct and cable tray fittings in step with stored family
 * container definitions whenever Revit reports such elements as added or changed in geometry.
 * Execute sends each affected instance to UpdateFamilyInstance, which reads the type's codes and
 * builds a connector-size and angle signature via GetIdentifiers. It then finds a matching
 * FamilyContainer through ContainerStorageHelper and writes its values onto the instance. Static
 * state shared by all instances holds recent update timestamps, so the updater's own edits are not
 * reprocessed at once, and a one-entry cache of the last container found.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using RalneFen.RevitLayer;
using RalneFen.General;
using RalneFen.UserContent;
using RalneFen.UI;
using RalneFen.Util;
using RalneFen.CloudServices;
using RalneFen.MEPHelper;
using RalneFen.Definitions;
using MF = RalneFen.Revit20xx.baseLess;
using RalneFen.UIRvtLayer;

namespace RalneFen.Content
{
  public class PipeFittingUpdater : IUpdater
  {
    /// <summary>
    /// Static, so the constructor of any later instance overwrites the add-in id and updater id
    /// used by every instance.
    /// </summary>
    static AddInId m_appId;
    static UpdaterId m_updaterId;
    /// <summary>
    /// Maps each element this updater handled to the time it did so; Execute uses it both to skip
    /// repeated added batches and to throttle geometry changes.
    /// </summary>
    static Dictionary<ElementId, DateTime> m_dictLastAdded = new Dictionary<ElementId, DateTime>();
    /// <summary>
    /// Cache keyed by GetDictKey; it is cleared before each insert, so it never holds more than the
    /// last container fetched from storage.
    /// </summary>
    static Dictionary<string, FamilyContainer> m_containerDict = new Dictionary<string, FamilyContainer>();

    /// <summary>
    /// When true, Execute returns at once; constructing a new updater resets it to false.
    /// </summary>
    public static bool IsDisabled { get; set; }

    /// <summary>
    /// When true, an updated (not newly created) fitting whose size has no definition keeps its
    /// article parameters and gets no warning.
    /// </summary>
    public static bool DisAllowClearArticleParameters { get; set; } = false;

    public PipeFittingUpdater(AddInId id)
    {
      m_appId = id;
      m_updaterId = new UpdaterId(m_appId, new Guid("FBFBF6B2-4C06-0000-97C1-D1B4EB593EFF"));
      IsDisabled = false;
    }

    public void Execute(UpdaterData data)
    {
      // Checked before reading any change data, so a disabled updater does nothing for the whole
      // transaction.
      if (IsDisabled) { return; }

      Document doc = data.GetDocument();

      ICollection<ElementId> added = data.GetAddedElementIds();
      if ((added != null) && (added.Count > 0))
      {
        // If the first added id was already recorded, the whole call returns here, before the
        // modified-element pass runs as well.
        if (m_dictLastAdded.ContainsKey(added.First())) { return; }
        // The timestamp map is replaced rather than cleared, so entries from earlier modifications
        // are dropped whenever a new batch of additions arrives.
        m_dictLastAdded = new Dictionary<ElementId, DateTime>();
        foreach (ElementId idAdded in added)
        {
          if (data.IsChangeTriggered(idAdded, Element.GetChangeTypeElementAddition()))
          {
            Element element = doc.GetElement(idAdded);
            if (element != null)
            {
              UpdateFamilyInstance(doc, element as FamilyInstance, true);
              m_dictLastAdded.Add(idAdded, DateTime.Now);
            }
          }
        }
      }

      ICollection<ElementId> modifiedElemIds = data.GetModifiedElementIds();
      // The skip window grows with batch size: up to 10 modified elements it stays 2000 ms, while
      // 20 elements give 2000 * 20 / 5 = 8000 ms.
      double maxDifferenceMs = 2000;
      if (modifiedElemIds.Count > 10)
      {
        maxDifferenceMs = (maxDifferenceMs * modifiedElemIds.Count) / 5;
      }

      foreach (ElementId id in modifiedElemIds)
      {
        if (data.IsChangeTriggered(id, Element.GetChangeTypeGeometry()))
        {
          if (m_dictLastAdded.ContainsKey(id))
          {
            // An element this updater touched inside the window is skipped, so parameter writes
            // and sub-component moves done here that come back as geometry changes are not handled
            // again.
            if ((DateTime.Now - m_dictLastAdded[id]).TotalMilliseconds < maxDifferenceMs) { continue; }
          }

          Element element = doc.GetElement(id);
          if (element != null)
          {
            // Only a successful update refreshes the timestamp; failed or skipped elements can be
            // retried on the next geometry change.
            if (UpdateFamilyInstance(doc, element as FamilyInstance, false))
            {
              if (m_dictLastAdded.ContainsKey(id))
              {
                m_dictLastAdded[id] = DateTime.Now;
              }
              else
              {
                m_dictLastAdded.Add(id, DateTime.Now);
              }
            }
          }
        }
      }
    }

    private bool UpdateFamilyInstance(Document doc, FamilyInstance familyInstance, bool isNew)
    {
      // Returns true only when SetInstanceParameters succeeded; every early exit and every
      // exception gives false.
      bool res = false;
      if (familyInstance == null) { return res; }

      try
      {
        FamilySymbol fSymbol = familyInstance.Symbol;
        // True when the type has a non-empty "Lookup Table Name", which later allows container
        // data to be added to the family's lookup table.
        bool useLookupName = !string.IsNullOrEmpty(ParameterHelper.GetParameterValue(baseLess.GetParameter(fSymbol, "Lookup Table Name")) as string);
        string familyName = fSymbol.Family.Name;
        string typeName = fSymbol.Name;
        bool noSize = false;

        object objUitvoeringCode = ParameterHelper.GetParameterValue(baseLess.GetParameter(fSymbol, "uitvoering_code"));
        string uitvoering_code = objUitvoeringCode == null ? string.Empty : objUitvoeringCode.ToString();
        // An empty or "0" uitvoering_code means no size lookup is done.
        if (string.IsNullOrEmpty(uitvoering_code) || uitvoering_code.Equals("0")) { noSize = true; }

        object objdruktrapCode = ParameterHelper.GetParameterValue(baseLess.GetParameter(fSymbol, "druktrap_code"));
        // The type value takes precedence; the instance parameter is read only when the type gives
        // none.
        if (objdruktrapCode == null) { objdruktrapCode = ParameterHelper.GetParameterValue(baseLess.GetParameter(familyInstance, "druktrap_code")); }
        string druktrap_code = objdruktrapCode == null ? string.Empty : objdruktrapCode.ToString();
        // A value starting with "-" is treated as absent, which also forces noSize.
        if (druktrap_code.StartsWith("-")) { druktrap_code = string.Empty; }
        if (string.IsNullOrEmpty(druktrap_code)) { noSize = true; }

        PartType partType = fSymbol.GetRvtPartType();
        double actualDiameterOfThroughGoingPipe = 0;
        // For taps and spuds the through-going pipe's size is copied onto the instance first, so
        // these parameters are set even when no container is found later.
        if (partType == PartType.TapAdjustable || partType == PartType.TapPerpendicular ||
            partType == PartType.SpudAdjustable || partType == PartType.SpudPerpendicular)
        {
          double diam = GetDiameterOfConnectedThroughGoingPipe(familyInstance);
          if (diam != 0)
          {
            familyInstance.SetParamValue("d1", diam);
            // Kept converted by Util.F2m and rounded to three decimals, so it can replace C1 in
            // the identifiers if the first lookups fail.
            actualDiameterOfThroughGoingPipe = Math.Round(RalneFen.Util.Util.F2m(diam), 3);
          }

          double diamOuter = GetOuterDiameterOfThroughGoingPipe(familyInstance);
          if (diamOuter != 0)
          {
            familyInstance.SetParamValue("con 1_DO", diamOuter);
          }
        }

        bool drukTrError = false;
        if (noSize)
        {
          // Article parameters are cleared only when a druktrap_code parameter exists at all; the
          // result stays false either way.
          if (objdruktrapCode != null) { FamilyContainerHelper.ClearArticleParameters(familyInstance, false, out drukTrError); }
          return res;
        }

        Dictionary<string, string> identifiers = GetIdentifiers(familyInstance);
        ContainerStorageHelper csHelper = new ContainerStorageHelper(ContentGlobal.GetContentFolder(null), false, Global.Language, Global.StandardName);
        FamilyContainer familyContainer = null;
        // With no identifiers no store lookup happens, and familyContainer stays null for
        // SetInstanceParameters below.
        if ((identifiers != null) && (identifiers.Count > 0))
        {
          // GetDictKey needs at least one identifier, which the enclosing check guarantees.
          string totalKeyAtty = GetDictKey(familyName, typeName, uitvoering_code, druktrap_code, identifiers);
          if (!string.IsNullOrEmpty(totalKeyAtty) && m_containerDict.ContainsKey(totalKeyAtty))
          {
            familyContainer = m_containerDict[totalKeyAtty];
          }
          else
          {
            string language = Global.Language;
            string standard = Global.StandardName;

            familyContainer = csHelper.GetFromStore(familyName, typeName, uitvoering_code, druktrap_code, identifiers, language, standard);
            if ((familyContainer == null) && ControlHandlers.isNumeric(familyName.Substring(familyName.Length - 1)))
            {
              //try without number suffix. Some connectors has a redundant number suffix. 
              familyContainer = csHelper.GetFromStore(familyName.Substring(0, familyName.Length - 1), typeName, uitvoering_code, druktrap_code, identifiers, language, standard);
            }
            if (familyContainer == null)
            {
              // Retry with C1 set to the pipe diameter, for taps and spuds whose own connector
              // size does not match a stored definition.
              if (!actualDiameterOfThroughGoingPipe.Equals(0) && identifiers.ContainsKey("C1"))
              {
                identifiers["C1"] = actualDiameterOfThroughGoingPipe.ToString(); // set the diameter of the through going pipe as the diameter of through going connector to find the right container definition
              }

              // The key is rebuilt so that a container found with the changed C1 is cached under
              // that signature.
              totalKeyAtty = GetDictKey(familyName, typeName, uitvoering_code, druktrap_code, identifiers);
              familyContainer = csHelper.GetFromStore(familyName, typeName, uitvoering_code, druktrap_code, identifiers, language, standard);
            }

            if (familyContainer == null)
            {
              if (identifiers.Count > 0)
              {
                // Duct and cable tray fittings, new instances, and the
                // DisAllowClearArticleParameters switch all skip clearing and the warning.
                if (!((familyInstance.Category.Id.IntegerValue == (int)BuiltInCategory.OST_DuctFitting) || 
                   (familyInstance.Category.Id.IntegerValue == (int)BuiltInCategory.OST_CableTrayFitting)) &&
                    !isNew && !PipeFittingUpdater.DisAllowClearArticleParameters)
                {
                  // clear the values of the parameters only when it is updated, not when it is created
                  // cover a case when the type was changed from some size with actual box to some size that is not supported.
                  //By the definition we will still probably fail to find corresponding definition to calculate politiebox, bug a good practice is to clear all the parameters to avoid confusion
                  FamilyContainerHelper.ClearArticleParameters(familyInstance, true, out drukTrError);
                  // The missing-definition warning is posted against the instance only when
                  // clearing reported no error.
                  if (!drukTrError)
                  {
                    var failure = new FailureMessage(FailureHelper.NoDefinitionFoundForSizeWarningId);
                    failure.SetFailingElement(familyInstance.Id);
                    doc.PostFailure(failure);
                  }
                }
              }
              return res; 
            }

            // Clearing first keeps the cache at a single entry, so only repeated lookups of the
            // same signature are served from memory.
            m_containerDict.Clear();
            m_containerDict.Add(totalKeyAtty, familyContainer);
          }
        }

        if (familyContainer != null && !string.IsNullOrEmpty(familyContainer.FamilyName) && useLookupName)
        {
          object objRikProg = ParameterHelper.GetParameterValue(MF.GetParameter(familyInstance, RevitBuiltInParameter.RBS_RefLevel_ELEV));
          // Equals(1) on the boxed value is true only for an integer 1, so lookup-table data is
          // added only in that case.
          if (objRikProg != null && objRikProg.Equals(1))
          {
            FamilyContainerHelper.AddFamilyContainerDataToLookupTable(familyInstance.Symbol.Family, familyContainer);
          }
        }

        // Runs for cached and freshly fetched containers, and with a null container when no
        // identifiers were found.
        res = FamilyContainerHelper.SetInstanceParameters(familyInstance, familyContainer, true);

        ICollection<ElementId> subComps = familyInstance.GetSubComponentIds();
        if ((subComps != null) && (subComps.Count > 0))
        {
          foreach (ElementId id in subComps)
          {
            Element subComp = RevitHelper.GetElement(doc, id);
            if (subComp != null && subComp.Location is LocationPoint)
            {
              // A zero-vector move leaves each point-based sub-component where it is, but touches
              // it after the parent's parameters changed.
              ElementTransformUtils.MoveElement(doc, subComp.Id, XYZ.Zero);
            }
          }
        }
      }
      catch (Exception ex)
      {
        // Errors are shown through the shared error handler rather than thrown, so one bad fitting
        // does not abort Execute for the others.
        res = false;
        RalneFen.RevitLayer.ErrorHandling.ShowDefaultError(ex);
      }

      return res;
    }

    private string GetDictKey(string familyName, string typeName, string uitvoering_code, string druktrap_code, Dictionary<string, string> identifiers)
    {
      // Aggregate has no seed and so needs at least one identifier; e.g. family F, type T, codes A
      // and B with C1=0.05 and hk=45 give "F|T|A|B|C1=0.05|hk=45".
      string attySignature = identifiers.Select(x => x.Key + "=" + x.Value).Aggregate((s1, s2) => s1 + "|" + s2);
      return $"{familyName}|{typeName}|{uitvoering_code}|{druktrap_code}|{attySignature}";
    }

    private Dictionary<string, string> GetIdentifiers(FamilyInstance familyInstance)
    {
      if (familyInstance == null) { return null; }
      Dictionary<string, string> identifiers = new Dictionary<string, string>();

      // Connector parameter names are formed as "con N_RN"; duct and cable tray fittings append
      // "_Duct", e.g. "con 1_RN_Duct".
      string RNSignature = "con {0}_RN";
      bool hasRect = false;
      bool hasRound = false;
      if ((familyInstance.Category.Id.IntegerValue == (int)BuiltInCategory.OST_DuctFitting) || 
          (familyInstance.Category.Id.IntegerValue == (int)BuiltInCategory.OST_CableTrayFitting))
      {
        ConnectorSet cSet = familyInstance.GetConnectors();
        if (cSet == null) { return identifiers; }
        foreach (Connector c in cSet)
        {
          // In ConnectorProfileType, Round is 0, so any rectangular or oval connector sets hasRect
          // and enables the width/height fallback below.
          hasRect = hasRect || (int)c.Shape > 0;
          hasRound = hasRound || c.Domain == Domain.DomainCableTrayConduit;
        }
        RNSignature += "_Duct";
      }

      int conStartNo = 1;
      // Up to 20 connectors are probed unless the part type fixes the range; ValveBreaksInto reads
      // only connector 2.
      int conEndNo = 20;

      PartType partType = familyInstance.GetRvtPartType();
      if (partType == PartType.Elbow) { conEndNo = 2; }
      else if (partType == PartType.Tee) { conEndNo = 3; }
      else if (partType == PartType.Transition) { conEndNo = 2; }
      else if (partType == PartType.Union) { conEndNo = 2; }
      else if (partType == PartType.PipeMechanicalCoupling) { conEndNo = 2; }
      else if (partType == PartType.SpudAdjustable || partType == PartType.SpudPerpendicular) { conEndNo = 2; }
      else if (partType == PartType.TapAdjustable || partType == PartType.TapPerpendicular) { conEndNo = 2; }
      else if (partType == PartType.ValveBreaksInto) { conStartNo = 2; conEndNo = 2; }

      Dictionary<int, double> conDiam = new Dictionary<int, double>();

      bool connIsValid = true;
      // The loop stops at the first connector with no usable size parameter, so later connectors
      // are never read.
      for (int conNo = conStartNo; (conNo <= conEndNo) && connIsValid; conNo++)
      {
        string conSignature = string.Format(RNSignature, conNo);
        object obj = ParameterHelper.GetParameterValue(baseLess.GetParameter(familyInstance, conSignature));
        if (obj == null)
        {
          if (hasRect)
          {
            conSignature = string.Format("con {0}_WN_Duct", conNo);
            obj = ParameterHelper.GetParameterValue(baseLess.GetParameter(familyInstance, conSignature));
            if (obj == null)
            {
              conSignature = string.Format("con {0}_WN_Cable Tray", conNo);
              obj = ParameterHelper.GetParameterValue(baseLess.GetParameter(familyInstance, conSignature));
              if (obj == null)
              {
                connIsValid = false; continue;
              }

              // Cable tray size is written as "widthxheight", e.g. 0.3 and 0.1 give "0.3x0.1";
              // with no height it stays "0.3x".
              double w = Math.Round((double)obj, 3);
              string attyVal = w.ToString() + "x";
              conDiam.Add(conNo, (double)obj);

              conSignature = string.Format("con {0}_HN_Cable Tray", conNo);
              obj = ParameterHelper.GetParameterValue(baseLess.GetParameter(familyInstance, conSignature));
              if (obj != null)
              {
                double h = Math.Round((double)obj, 3);
                attyVal += h.ToString();
              }

              identifiers.Add("C" + conNo.ToString(), attyVal);
              continue;
            }

            double ww = Math.Round((double)obj, 3);
            string attyVal_ = ww.ToString() + "x";
            // conDiam keeps the unrounded width so the transition comparison below uses raw
            // values.
            conDiam.Add(conNo, (double)obj);

            conSignature = string.Format("con {0}_HN_Duct", conNo);
            obj = ParameterHelper.GetParameterValue(baseLess.GetParameter(familyInstance, conSignature));
            if (obj != null)
            {
              double h = Math.Round((double)obj, 3);
              attyVal_ += h.ToString();
            }
            identifiers.Add("C" + conNo.ToString(), attyVal_);
            continue;
          }

          connIsValid = false;
          continue;
        }

        // The RN value is doubled before storing, e.g. 0.025 becomes "0.05", formatted with the
        // current culture's decimal separator.
        identifiers.Add("C" + conNo.ToString(), Math.Round((double)obj * 2, 3).ToString());
        conDiam.Add(conNo, (double)obj * 2);
      }

      PartType partTypeInstance = familyInstance.GetRvtPartType();
      // For a transition the larger size always ends up in C1; with C1 0.05 and C2 0.1 the two
      // strings are swapped.
      if (partTypeInstance == PartType.Transition && conDiam.ContainsKey(1) && conDiam.ContainsKey(2) && conDiam[1] < conDiam[2])
      {
        string temp = identifiers["C1"];
        identifiers["C1"] = identifiers["C2"];
        identifiers["C2"] = temp;
      }

      object objAngleH = ParameterHelper.GetParameterValue(baseLess.GetParameter(familyInstance, "hoek"));
      if (objAngleH != null)
      {
        // Dots are turned into commas and parsed with a comma separator, so "45.5" and "45,5" both
        // yield 45.5.
        double angleH = Convert.ToDouble(objAngleH.ToString().Replace(".", ","), new NumberFormatInfo() { NumberDecimalSeparator = "," });
        if (angleH > 0)
        {
          // Angles above 90 are mirrored, e.g. 135 becomes 45; zero or negative angles add no "hk"
          // entry.
          if (angleH > 90) { angleH = 180 - angleH; }

          if (partTypeInstance == PartType.Elbow || partTypeInstance == PartType.Tee)
          {
            object objAngleH2 = ParameterHelper.GetParameterValue(baseLess.GetParameter(familyInstance, "hoek2"));
            if (objAngleH2 != null)
            {
              double angleH2 = Convert.ToDouble(objAngleH2.ToString().Replace(".", ","), new NumberFormatInfo() { NumberDecimalSeparator = "," });
              if (angleH2 > 90) { angleH2 = 180 - angleH2; }

              // For elbows and tees a mirrored hoek2 within 5 degrees of hoek replaces it, e.g. 44
              // instead of 45.
              if (Math.Abs(angleH2 - angleH) < 5) { angleH = angleH2; }
            }
          }

          identifiers.Add("hk", Math.Round(angleH, 2).ToString());
        }
      }

      return identifiers;
    }

    private double GetDiameterOfConnectedThroughGoingPipe(Element element)
    {
      double d = 0;
      if (element == null) { return d; }

      var connectedConnectors = element.GetConnectedConnectors();
      foreach (Connector connector in connectedConnectors)
      {
        // Takes the first connected connector that is round and of Curve type, i.e. one on a pipe
        // or other curve element; returns 0 when none match.
        if (connector.Shape != ConnectorProfileType.Round || connector.ConnectorType != ConnectorType.Curve) { continue; }

        d = connector.Radius * 2;
        break;
      }

      return d;
    }

    private double GetOuterDiameterOfThroughGoingPipe(Element element)
    {
      double d = 0;
      if (element == null) { return d; }

      var connectedConnectors = element.GetConnectedConnectors();
      foreach (Connector connector in connectedConnectors)
      {
        if (connector.Shape != ConnectorProfileType.Round || connector.ConnectorType != ConnectorType.Curve) { continue; }

        var pipe = connector.Owner as MEPCurve;
        // If that connector's owner is not an MEPCurve the search stops and 0 is returned.
        if (pipe == null) { break; }
        d = Convert.ToDouble(ParameterHelper.GetParameterValue(pipe, RevitBuiltInParameter.RBS_PIPE_OUTER_DIAMETER, null));

        break;
      }

      return d;
    }

    public string GetAdditionalInformation()
    {
      return "RalneFen Pipe Fitting updater: updates MIDENO Pipe Fitting Parameters";
    }

    public ChangePriority GetChangePriority()
    {
      // Places this updater in the MEP accessories, fittings, segments and wires priority group
      // among Revit updaters.
      return ChangePriority.MEPAccessoriesFittingsSegmentsWires;
    }

    public UpdaterId GetUpdaterId()
    {
      return m_updaterId;
    }

    public string GetUpdaterName()
    {
      return "RalneFen Pipe Fitting Updater";
    }
  }
}
