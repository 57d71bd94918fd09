/*
 * Gives the add-in one version-neutral entry point for Revit API calls whose signatures or types
 * differ between releases. Every method reads the shared version string in RvtVersion on each call
 * and forwards its arguments to a class of the same name in a per-release namespace, so
 * SetRevitVersion has to run before the first call or 2019 is assumed. The cut-over differs by
 * topic: 2018 for tags, project positions, electrical system creation and references; 2019 for
 * window handles, materials and view filter overrides; 2021 for units, entity data and electrical
 * system lists, with 2022 added for storing entity data; 2022 for parameters, bindings,
 * temperature ratings and filter rules. Some methods return null, false or an empty list on null
 * input or on older releases instead of dispatching.
 */
using System;
using System.Diagnostics;

using System.Linq;
using System.Windows.Forms;

using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Electrical;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB.ExtensibleStorage;

using RalneFen.General;

using RalneFen.Definitions;

namespace RalneFen.Revit20xx
{
    /// <summary>
    /// Holds no fields, so the only state that steers it is the version string in RvtVersion;
    /// changing that string between calls sends later calls to another release class at once.
    /// </summary>
    public class baseLess
    {
        
        /// <summary>
        /// Create an independent tag.
        /// Wrapper for the CreateIndependentTag from the MEP API. 
        /// </summary>
        /// <param name="view"></param>
        /// <param name="element"></param>
        /// <param name="addLeader"></param>
        /// <param name="tagMode"></param>
        /// <param name="tagOrientation"></param>
        /// <param name="point"></param>
        /// <returns></returns>
        public static IndependentTag CreateIndependentTag(Autodesk.Revit.DB.View view, Element element, bool addLeader, TagMode tagMode, TagOrientation tagOrientation, XYZ point)
        {
            // A null view or element returns null without touching the API, so a null result can
            // mean either missing input or whatever the release class returned.
            if (view == null || element == null)
            {
                return null;
            }

            // Releases below 2018 go to the 2017 class; for example with version 2016 stored,
            // IsGeT2018 is false and the 2017 implementation runs.
            if (RvtVersion.IsGeT2018())
            {
                return RalneFen.Revit2018.baseLess.CreateIndependentTag(view, element, addLeader, tagMode, tagOrientation, point);
            }
            else
            {
                return RalneFen.Revit2017.baseLess.CreateIndependentTag(view, element, addLeader, tagMode, tagOrientation, point);
            }
        }

        /// <summary>
        /// Get the project position of a point.
        /// </summary>
        /// <param name="projectLocation"></param>
        /// <param name="point"></param>
        /// <returns></returns>
        public static ProjectPosition GetProjectPosition(ProjectLocation projectLocation, XYZ point)
        {
            // Either argument null gives null before any release class is reached.
            if (projectLocation == null || point == null)
            {
                return null;
            }

            // The same 2018 split as tag creation: 2017 and older use the 2017 class.
            if (RvtVersion.IsGeT2018())
            {
                return RalneFen.Revit2018.baseLess.GetProjectPosition(projectLocation, point);
            }
            else
            {
                return RalneFen.Revit2017.baseLess.GetProjectPosition(projectLocation, point);
            }
        }

        /// <summary>
        /// Create an ElectricalSystem with one ID.
        /// For Revit 2016 -- 2017 with document --> not default
        /// For Revit 2018 -- ... default static with connectorset
        /// </summary>
        /// <param name="document"></param>
        /// <param name="connector"></param>
        /// <param name="electricalSystemType"></param>
        /// <returns></returns>
        public static ElectricalSystem CreateElectricalSystem(Document document, Connector connector, ElectricalSystemType electricalSystemType)
        {
            // The document is required even though the 2018-and-later branch never passes it on,
            // so a null document returns null on every release.
            if (document == null || connector == null)
            {
                return null;
            }

            // From 2018 the call takes only the connector and system type; older releases also
            // need the document.
            if (RvtVersion.IsGeT2018())
            {
                return RalneFen.Revit2018.baseLess.CreateElectricalSystem(connector, electricalSystemType);
            }
            else
            {
                return RalneFen.Revit2017.baseLess.CreateElectricalSystem(document, connector, electricalSystemType);
            }
        }

        /// <summary>
        /// Create an ElectricalSystem with multiple IDs.
        /// For Revit 2016 -- 2017 with document --> not default
        /// For Revit 2018 -- ... default static with connectorset
        /// </summary>
        /// <param name="document"></param>
        /// <param name="elementIds"></param>
        /// <param name="electricalSystemType"></param>
        /// <returns></returns>
        public static ElectricalSystem CreateElectricalSystem(Document document, System.Collections.Generic.IList<ElementId> elementIds, ElectricalSystemType electricalSystemType)
        {
            // The id list is checked for null but not for emptiness; an empty list is handed to
            // the release class as is.
            if (document == null || elementIds == null)
            {
                return null;
            }

            // Unlike the single-connector overload, both branches here pass the document on.
            if (RvtVersion.IsGeT2018())
            {
                return RalneFen.Revit2018.baseLess.CreateElectricalSystem(document, elementIds, electricalSystemType);
            }
            else
            {
                return RalneFen.Revit2017.baseLess.CreateElectricalSystem(document, elementIds, electricalSystemType);
            }
        }

        /// <summary>
        /// No null check: on 2019 and later a null application goes straight into the 2019 class.
        /// Before 2019 the argument is ignored and the current process main window is used, which
        /// is IntPtr.Zero if the process has no main window.
        /// </summary>
        public static IntPtr GetMainWindowHandle(UIApplication uiApplication)
        {
            IntPtr mainWindowHandle = IntPtr.Zero;

            if (RvtVersion.IsGeT2019())
            {
                mainWindowHandle = RalneFen.Revit2019.baseLess.GetMainWindowHandle(uiApplication);
            }
            else
            {
                mainWindowHandle = Process.GetCurrentProcess().MainWindowHandle;
            }

            return mainWindowHandle;
        }

        /// <summary>
        /// Same rule as the UIApplication overload, for code that holds a UIControlledApplication
        /// instead.
        /// </summary>
        public static IntPtr GetMainWindowHandle(UIControlledApplication uiApplication)
        {
            IntPtr mainWindowHandle = IntPtr.Zero;

            if (RvtVersion.IsGeT2019())
            {
                mainWindowHandle = RalneFen.Revit2019.baseLess.GetMainWindowHandle(uiApplication);
            }
            else
            {
                mainWindowHandle = Process.GetCurrentProcess().MainWindowHandle;
            }

            return mainWindowHandle;
        }

        /// <summary>
        /// A null application on 2019 and later does not fail here: it falls through to
        /// NativeMethods.GetMainWindow, which wraps the current process main window handle, the
        /// same result the pre-2019 path gives.
        /// </summary>
        public static IWin32Window GetMainWindow(UIApplication uiApplication)
        {
            if (RvtVersion.IsGeT2019() && uiApplication != null)
            {
                return new NativeMethods.WindowWrapper(baseLess.GetMainWindowHandle(uiApplication));
            }
            else
            {
                return NativeMethods.GetMainWindow();
            }
        }

        /// <summary>
        /// Mirrors the UIApplication overload, including the null fallback to the process main
        /// window.
        /// </summary>
        public static IWin32Window GetMainWindow(UIControlledApplication uiApplication)
        {
            if (RvtVersion.IsGeT2019() && uiApplication != null)
            {
                return new NativeMethods.WindowWrapper(baseLess.GetMainWindowHandle(uiApplication));
            }
            else
            {
                return NativeMethods.GetMainWindow();
            }
        }

        /// <summary>
        /// Create a metarial.
        /// </summary>
        /// <param name="document"></param>
        /// <param name="materialDefinition"></param>
        /// <returns></returns>
        public static Autodesk.Revit.DB.Material CreateMaterial(Document document, RalneFen.Definitions.MaterialDefinition materialDefinition )
        {
            // Below 2019 creation goes to the 2017 class, not the 2018 one used by the colour and
            // pattern helpers below. No null checks; both arguments pass through.
            if (RvtVersion.IsGeT2019())
            {
                return RalneFen.Revit2019.baseLess.CreateMaterial(document, materialDefinition);
            }
            else
            {
                return RalneFen.Revit2017.baseLess.CreateMaterial(document, materialDefinition);
            }
        }

        /// <summary>
        /// Before 2019 a material has one surface colour, so the foreground and background setters
        /// both write it: setting foreground to red and then background to blue leaves blue, and
        /// both surface getters then return blue.
        /// </summary>
        public static void SetMaterialSurfaceForegroundColor(Autodesk.Revit.DB.Material material, Color color)
        {
            if (RvtVersion.IsGeT2019())
            {
                RalneFen.Revit2019.baseLess.SetMaterialSurfaceForegroundColor(material, color);
            }
            else
            {
                RalneFen.Revit2018.baseLess.SetMaterialSurfaceColor(material, color);
            }
        }

        /// <summary>
        /// Pre-2019 this overwrites the same value the foreground setter writes, so the order of
        /// the two calls decides the result.
        /// </summary>
        public static void SetMaterialSurfaceBackgroundColor(Autodesk.Revit.DB.Material material, Color color)
        {
            if (RvtVersion.IsGeT2019())
            {
                RalneFen.Revit2019.baseLess.SetMaterialSurfaceBackgroundColor(material, color);
            }
            else
            {
                RalneFen.Revit2018.baseLess.SetMaterialSurfaceColor(material, color);
            }
        }

        /// <summary>
        /// Cut colours collapse the same way: before 2019 foreground and background both map to the
        /// single cut pattern colour, so the last call wins.
        /// </summary>
        public static void SetMaterialCutForegroundColor(Autodesk.Revit.DB.Material material, Color color)
        {
            if (RvtVersion.IsGeT2019())
            {
                RalneFen.Revit2019.baseLess.SetMaterialCutForegroundColor(material, color);
            }
            else
            {
                RalneFen.Revit2018.baseLess.SetMaterialCutPatternColor(material, color);
            }
        }

        /// <summary>
        /// Same target as the cut foreground setter on releases before 2019.
        /// </summary>
        public static void SetMaterialCutBackgroundColor(Autodesk.Revit.DB.Material material, Color color)
        {
            if (RvtVersion.IsGeT2019())
            {
                RalneFen.Revit2019.baseLess.SetMaterialCutBackgroundColor(material, color);
            }
            else
            {
                RalneFen.Revit2018.baseLess.SetMaterialCutPatternColor(material, color);
            }
        }


        /// <summary>
        /// Pattern ids collapse too: before 2019 the foreground and background surface setters both
        /// set one surface pattern id.
        /// </summary>
        public static void SetMaterialSurfaceForegroundId(Autodesk.Revit.DB.Material material, ElementId elementId)
        {
            if (RvtVersion.IsGeT2019())
            {
                RalneFen.Revit2019.baseLess.SetMaterialSurfaceForegroundId(material, elementId);
            }
            else
            {
                RalneFen.Revit2018.baseLess.SetMaterialSurfaceId(material, elementId);
            }
        }

        /// <summary>
        /// Pre-2019 this writes the same surface pattern id as the foreground setter.
        /// </summary>
        public static void SetMaterialSurfaceBackgroundId(Autodesk.Revit.DB.Material material, ElementId elementId)
        {
            if (RvtVersion.IsGeT2019())
            {
                RalneFen.Revit2019.baseLess.SetMaterialSurfaceBackgroundId(material, elementId);
            }
            else
            {
                RalneFen.Revit2018.baseLess.SetMaterialSurfaceId(material, elementId);
            }
        }

        /// <summary>
        /// Before 2019 both cut id setters write the single cut pattern id.
        /// </summary>
        public static void SetMaterialCutForegroundId(Autodesk.Revit.DB.Material material, ElementId elementId)
        {
            if (RvtVersion.IsGeT2019())
            {
                RalneFen.Revit2019.baseLess.SetMaterialCutForegroundId(material, elementId);
            }
            else
            {
                RalneFen.Revit2018.baseLess.SetMaterialCutPatternId(material, elementId);
            }
        }

        /// <summary>
        /// Shares its pre-2019 target with the cut foreground id setter.
        /// </summary>
        public static void SetMaterialCutBackgroundId(Autodesk.Revit.DB.Material material, ElementId elementId)
        {
            if (RvtVersion.IsGeT2019())
            {
                RalneFen.Revit2019.baseLess.SetMaterialCutBackgroundId(material, elementId);
            }
            else
            {
                RalneFen.Revit2018.baseLess.SetMaterialCutPatternId(material, elementId);
            }
        }

        /// <summary>
        /// Getters mirror the setters: before 2019 foreground and background surface colour read
        /// the same value, so they can never differ.
        /// </summary>
        public static Color GetMaterialSurfaceForegroundColor(Autodesk.Revit.DB.Material material)
        {
            if (RvtVersion.IsGeT2019())
            {
                return RalneFen.Revit2019.baseLess.GetMaterialSurfaceForegroundColor(material);
            }
            else
            {
                return RalneFen.Revit2018.baseLess.GetMaterialSurfaceColor(material);
            }
        }

        /// <summary>
        /// Returns exactly what the foreground getter returns on releases before 2019.
        /// </summary>
        public static Color GetMaterialSurfaceBackgroundColor(Autodesk.Revit.DB.Material material)
        {
            if (RvtVersion.IsGeT2019())
            {
                return RalneFen.Revit2019.baseLess.GetMaterialSurfaceBackgroundColor(material);
            }
            else
            {
                return RalneFen.Revit2018.baseLess.GetMaterialSurfaceColor(material);
            }
        }

        /// <summary>
        /// Cut colour getters likewise return the single cut pattern colour before 2019.
        /// </summary>
        public static Color GetMaterialCutForegroundColor(Autodesk.Revit.DB.Material material)
        {
            if (RvtVersion.IsGeT2019())
            {
                return RalneFen.Revit2019.baseLess.GetMaterialCutForegroundColor(material);
            }
            else
            {
                return RalneFen.Revit2018.baseLess.GetMaterialCutPatternColor(material);
            }
        }

        /// <summary>
        /// Same pre-2019 value as the cut foreground getter.
        /// </summary>
        public static Color GetMaterialCutBackgroundColor(Autodesk.Revit.DB.Material material)
        {
            if (RvtVersion.IsGeT2019())
            {
                return RalneFen.Revit2019.baseLess.GetMaterialCutBackgroundColor(material);
            }
            else
            {
                return RalneFen.Revit2018.baseLess.GetMaterialCutPatternColor(material);
            }
        }

        
        /// <summary>
        /// Before 2018 no lookup happens and a new empty list is returned, so callers can iterate
        /// without a null check but cannot tell an old release from an instance that has no
        /// references.
        /// </summary>
        public static System.Collections.Generic.IList<Reference> GetReferences(FamilyInstance famInstance)
        {
            if (RvtVersion.IsGeT2018())
            {
                return RalneFen.Revit2018.baseLess.GetReferences(famInstance);
            }
            else
            {
                return new System.Collections.Generic.List<Reference>();
            }
        }


        /// <summary>
        /// The reference type arrives as a plain int and is forwarded unchanged; which values are
        /// valid is left to the 2018 class.
        /// </summary>
        public static System.Collections.Generic.IList<Reference> GetReferences(FamilyInstance famInstance, int referenceTypeValue)
        {
            if (RvtVersion.IsGeT2018())
            {
                return RalneFen.Revit2018.baseLess.GetReferences(famInstance, referenceTypeValue);
            }
            else
            {
                return new System.Collections.Generic.List<Reference>();
            }
        }


        /// <summary>
        /// Returns a fresh empty list below 2018, matching GetReferences, and does not check
        /// famInstance for null.
        /// </summary>
        public static System.Collections.Generic.IList<String> GetReferenceNames(FamilyInstance famInstance)
        {
            if (RvtVersion.IsGeT2018())
            {
                return RalneFen.Revit2018.baseLess.GetReferenceNames(famInstance);
            }
            else
            {
                return new System.Collections.Generic.List<String>();
            }
        }

        /// <summary>
        /// Get a reference name from the family instance and reference.
        /// It's a link between a hosting element and its associated relevant points.
        /// </summary>
        /// <param name="famInstance"></param>
        /// <param name="reference"></param>
        /// <returns></returns>
        public static String GetReferenceName(FamilyInstance famInstance, Reference reference)
        {
            // Unlike the list getters, this returns null both for null input and for releases
            // below 2018.
            if (famInstance == null || reference == null)
            {
                return null;
            }

            if (RvtVersion.IsGeT2018())
            {
                return RalneFen.Revit2018.baseLess.GetReferenceName(famInstance, reference);
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Get a reference by name from the family instance.
        /// It's a link between a hosting element and its associated relevant points.
        /// </summary>
        /// <param name="famInstance"></param>
        /// <param name="referenceName"></param>
        /// <returns></returns>
        public static Reference GetReferenceByName(FamilyInstance famInstance, String referenceName)
        {
            // No null guard here: a null instance or name goes straight to the 2018 class; below
            // 2018 the answer is null whatever the input.
            if (RvtVersion.IsGeT2018())
            {
                return RalneFen.Revit2018.baseLess.GetReferenceByName(famInstance, referenceName);
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Revit 2019 doesn't contain any ForgeTypeId, thats why is the Element Parameter the method object.
        /// Revit 2021 contains ForgeTypeId, but the Element is still a method object for downwards interoperability.
        /// Upwards interoperable.
        /// </summary>
        /// <param name="parameter"></param>
        /// <returns></returns>
        public static object GetDisplayUnitTypeObject(Autodesk.Revit.DB.Parameter parameter)
        {
            // Returns object so callers need not reference a release-specific unit type; the
            // result can be passed to ConvertToApi(double, object), which splits on the same 2021
            // threshold.
            if (RvtVersion.IsGeT2021())
            {
                return RalneFen.Revit2021.baseLess.GetDisplayUnitTypeObject(parameter);
            }
            else
            {
                return RalneFen.Revit2019.baseLess.GetDisplayUnitTypeObject(parameter);
            }
        }


        /// <summary>
        /// Set data with metric value.
        /// Upwards interoperable.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="fieldName"></param>
        /// <param name="value"></param>
        /// <param name="entity"></param>
        /// <param name="revitDisplayUnitType"></param>
        public static void SetEntityData<T>(String fieldName, T value, Entity entity, RevitDisplayUnitType revitDisplayUnitType)
        {
            // Storing first tries the release call with the display unit type; if it throws
            // anything, the bare catch logs an information entry and stores the value again
            // through the 2021 overload that takes no unit type.
            if (RvtVersion.IsGeT2022())
            {
                // For 2022 and later the fallback still goes to the 2021 class, not the 2022 one.
                try
                {
                    RalneFen.Revit2022.baseLess.SetEntityData<T>(fieldName, value, entity, revitDisplayUnitType);
                }
                catch
                {
                    // The log entry records the field name and the runtime type of the value, so a
                    // write without unit type can be traced afterwards.
                    RalneFen.Logging.Logging.ForApp("RalneFen").LogText(Logging.LogEntryType.INFORMATION, "SetEntityData", String.Format("Set data for field {0} type {1} without displayunittype", fieldName, value.GetType()));
                    RalneFen.Revit2021.baseLess.SetEntityData<T>(fieldName, value, entity);
                }
            }
            else if (RvtVersion.IsGeT2021())
            {
                // From 2021 up to but not including 2022 the first attempt and the fallback both
                // use the 2021 class, differing only in whether the unit type is passed.
                try
                {
                    RalneFen.Revit2021.baseLess.SetEntityData<T>(fieldName, value, entity, revitDisplayUnitType);
                }
                catch
                {
                    RalneFen.Logging.Logging.ForApp("RalneFen").LogText(Logging.LogEntryType.INFORMATION, "SetEntityData", String.Format("Set data for field {0} type {1} without displayunittype", fieldName, value.GetType()));
                    RalneFen.Revit2021.baseLess.SetEntityData<T>(fieldName, value, entity);
                }
            }
            else
            {
                // Below 2021 there is no fallback: an exception from the 2019 class reaches the
                // caller.
                RalneFen.Revit2019.baseLess.SetEntityData<T>(fieldName, value, entity, revitDisplayUnitType);
            }
        }


        /// <summary>
        /// Get data and convert to metric value.
        /// Downwards interoperable.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="fieldName"></param>
        /// <param name="entity"></param>
        /// <param name="revitDisplayUnitType"></param>
        /// <returns></returns>
        public static T GetEntityData<T>(String fieldName, Entity entity, RevitDisplayUnitType revitDisplayUnitType)
        {
            // Reading has no 2022 branch and no retry: 2022 and later use the 2021 class, and any
            // exception propagates. The unit type is always passed, even for fields the storing
            // path wrote without one.
            if (RvtVersion.IsGeT2021())
            {
                return RalneFen.Revit2021.baseLess.GetEntityData<T>(fieldName, entity, revitDisplayUnitType);
            }
            else
            {
                return RalneFen.Revit2019.baseLess.GetEntityData<T>(fieldName, entity, revitDisplayUnitType);
            }
        }

        /// <summary>
        /// Acts on a FieldBuilder, so it only has an effect while the schema is still being built,
        /// before SchemaBuilder.Finish.
        /// </summary>
        public static void SetSchemaUnitType(FieldBuilder fieldBuilder, RevitUnitType revitUnitType )
        {
            if (RvtVersion.IsGeT2021())
            {
                RalneFen.Revit2021.baseLess.SetSchemaUnitType(fieldBuilder, revitUnitType);
            }
            else
            {
                RalneFen.Revit2019.baseLess.SetSchemaUnitType(fieldBuilder, revitUnitType);
            }
        }

        /// <summary>
        /// Fixed value: in Revit is always metric, api needs the the correct unit to convert.
        /// Fahrenheit differs in Revit, Revit saves it as celcius, but has a unit thats fahrenheit.
        /// </summary>
        public static double ConvertFromApi(RevitDisplayUnitType to, double value)
        {
            // Every ConvertFromApi and ConvertToApi overload uses the 2021 threshold, so a value
            // converted one way and back on the same release stays inside one release class.
            if (RvtVersion.IsGeT2021())
            {
                return RalneFen.Revit2021.baseLess.ConvertFromApi(to, value);
            }
            else
            {
                return RalneFen.Revit2019.baseLess.ConvertFromApi(to, value);
            }
        }

        /// <summary>
        /// Input value is in decimal.
        /// Conversion is a fixed value: in Revit is always metric, api needs the the correct unit to convert.
        /// Fahrenheit differs in Revit, Revit saves it as celcius, but has a unit thats fahrenheit.
        /// </summary>
        /// <param name="toParameter"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public static double ConvertFromApi(Autodesk.Revit.DB.Parameter toParameter, double value)
        {
            // Parameter and FamilyParameter are distinct API types, so each gets its own overload;
            // both forward the value unchanged to the release class.
            if (RvtVersion.IsGeT2021())
            {
                return RalneFen.Revit2021.baseLess.ConvertFromApi(toParameter, value);
            }
            else
            {
                return RalneFen.Revit2019.baseLess.ConvertFromApi(toParameter, value);
            }
        }

        /// <summary>
        /// FamilyParameter variant for family documents, split at 2021 like the others.
        /// </summary>
        public static double ConvertFromApi(Autodesk.Revit.DB.FamilyParameter toParameter, double value)
        {
            if (RvtVersion.IsGeT2021())
            {
                return RalneFen.Revit2021.baseLess.ConvertFromApi(toParameter, value);
            }
            else
            {
                return RalneFen.Revit2019.baseLess.ConvertFromApi(toParameter, value);
            }
        }

        /// <summary>
        /// Argument order is reversed relative to ConvertFromApi: value first, unit second.
        /// </summary>
        public static double ConvertToApi(double value, RevitDisplayUnitType from)
        {
            if (RvtVersion.IsGeT2021())
            {
                return RalneFen.Revit2021.baseLess.ConvertToApi(value, from);
            }
            else
            {
                return RalneFen.Revit2019.baseLess.ConvertToApi(value, from);
            }
        }

        /// <summary>
        /// A Parameter or FamilyParameter argument binds to its own overload rather than this one,
        /// since C# prefers the more specific parameter type; the object is not inspected here and
        /// its meaning is left to the release class.
        /// </summary>
        public static double ConvertToApi(double value, object from)
        {
            if (RvtVersion.IsGeT2021())
            {
                return RalneFen.Revit2021.baseLess.ConvertToApi(value, from);
            }
            else
            {
                return RalneFen.Revit2019.baseLess.ConvertToApi(value, from);
            }
        }

        /// <summary>
        /// Input value is in decimal.
        /// Conversion is variable: in Revit is always metric, api needs the the correct unit to convert.
        /// Fahrenheit differs in Revit, Revit saves it as celcius, but has a unit thats fahrenheit.
        /// </summary>
        /// <param name="value"></param>
        /// <param name="fromParameter"></param>
        /// <returns></returns>
        public static double ConvertToApi(double value, Autodesk.Revit.DB.Parameter fromParameter)
        {
            // Not null-checked; a null parameter still picks this overload if it is typed as
            // Parameter at compile time.
            if (RvtVersion.IsGeT2021())
            {
                return RalneFen.Revit2021.baseLess.ConvertToApi(value, fromParameter);
            }
            else
            {
                return RalneFen.Revit2019.baseLess.ConvertToApi(value, fromParameter);
            }
        }


        /// <summary>
        /// Same split as the Parameter overload, for family parameters.
        /// </summary>
        public static double ConvertToApi(double value, Autodesk.Revit.DB.FamilyParameter fromParameter)
        {
            if (RvtVersion.IsGeT2021())
            {
                return RalneFen.Revit2021.baseLess.ConvertToApi(value, fromParameter);
            }
            else
            {
                return RalneFen.Revit2019.baseLess.ConvertToApi(value, fromParameter);
            }
        }

        /// <summary>
        /// Below 2021 the 2019 class handles every older release, including 2017 and 2018; the MEP
        /// model is not checked for null.
        /// </summary>
        public static System.Collections.Generic.IList<ElectricalSystem> GetElectricalSystems(MEPModel mepModel)
        {
            if (RvtVersion.IsGeT2021())
            {
                return RalneFen.Revit2021.baseLess.GetElectricalSystems(mepModel);
            }
            else
            {
                return RalneFen.Revit2019.baseLess.GetElectricalSystems(mepModel);
            }
        }

        /// <summary>
        /// For Revit 2015 - 2017 clone the OverrideGraphicSettings to set the values else an error will occure
        /// </summary>
        /// <param name="overrideGraphicSettings"></param>
        /// <param name="color"></param>
        public static void SetViewFilterSurfaceForgroundPatternColor(OverrideGraphicSettings overrideGraphicSettings, Color color)
        {
            // 2019 and later use the 2019 class and everything older the 2018 class; the settings
            // object is not null-checked.
            if (RvtVersion.IsGeT2019())
            {
                RalneFen.Revit2019.baseLess.SetViewFilterSurfaceForgroundPatternColor(overrideGraphicSettings, color);
            }
            else
            {
                RalneFen.Revit2018.baseLess.SetViewFilterSurfaceForgroundPatternColor(overrideGraphicSettings, color);
            }
        }

        /// <summary>
        /// For Revit 2015 - 2017 clone the OverrideGraphicSettings to set the values else an error will occure
        /// </summary>
        /// <param name="overrideGraphicSettings"></param>
        /// <param name="elementId"></param>
        public static void SetViewFilterForegroundPatternId(OverrideGraphicSettings overrideGraphicSettings, ElementId elementId)
        {
            // Same 2019 split and missing null check as the colour setter.
            if (RvtVersion.IsGeT2019())
            {
                RalneFen.Revit2019.baseLess.SetViewFilterForegroundPatternId(overrideGraphicSettings, elementId);
            }
            else
            {
                RalneFen.Revit2018.baseLess.SetViewFilterForegroundPatternId(overrideGraphicSettings, elementId);
            }
        }

        /// <summary>
        /// For Revit 2015 - 2017 clone the OverrideGraphicSettings to set the values else an error will occure
        /// </summary>
        /// <param name="overrideGraphicSettings"></param>
        /// <param name="visible"></param>
        public static void SetViewFilterForegroundPatternVisible(OverrideGraphicSettings overrideGraphicSettings, bool visible)
        {
            // Forwards the visibility flag unchanged under the same split.
            if (RvtVersion.IsGeT2019())
            {
                RalneFen.Revit2019.baseLess.SetViewFilterForegroundPatternVisible(overrideGraphicSettings, visible);
            }
            else
            {
                RalneFen.Revit2018.baseLess.SetViewFilterForegroundPatternVisible(overrideGraphicSettings, visible);
            }
        }


        /// <summary>
        /// Gets a family parameter based on the builtin parameters
        /// -- ParameterUtils.GetParameterFromDefinition() --> Revit.SDK.Samples.ParameterUtils.CS
        /// </summary>
        /// <param name="element"></param>
        /// <param name="builtInParameter"></param>
        /// <returns></returns>
        public static Autodesk.Revit.DB.Parameter GetParameter(Element element, RevitBuiltInParameter builtInParameter)
        {
            // Parameter helpers split at 2022 only; every release below 2022 is served by the 2021
            // class, so that class is also what runs for 2017 to 2020.
            if (RvtVersion.IsGeT2022())
            {
                return RalneFen.Revit2022.baseLess.GetParameter(element, builtInParameter);
            }
            else
            {
                return RalneFen.Revit2021.baseLess.GetParameter(element, builtInParameter);
            }
        }

        /// <summary>
        /// Maps an API definition to the add-in's own RevitParameterType; the mapping itself
        /// happens in the release class.
        /// </summary>
        public static RevitParameterType GetParameterType(Autodesk.Revit.DB.Definition definition)
        {
            if (RvtVersion.IsGeT2022())
            {
                return RalneFen.Revit2022.baseLess.GetParameterType(definition);
            }
            else
            {
                return RalneFen.Revit2021.baseLess.GetParameterType(definition);
            }
        }

        /// <summary>
        /// Same pattern for the parameter group, returned as RevitBuiltInParameterGroup.
        /// </summary>
        public static RevitBuiltInParameterGroup GetParameterGroup(Autodesk.Revit.DB.Definition definition)
        {
            if (RvtVersion.IsGeT2022())
            {
                return RalneFen.Revit2022.baseLess.GetParameterGroup(definition);
            }
            else
            {
                return RalneFen.Revit2021.baseLess.GetParameterGroup(definition);
            }
        }

        /// <summary>
        /// Both arguments are forwarded without null checks; the comparison is done by the release
        /// class.
        /// </summary>
        public static bool IsDefinitionOfBuiltInParameter(Autodesk.Revit.DB.Definition definition, RevitBuiltInParameter builtInParameter)
        {
            if (RvtVersion.IsGeT2022())
            {
                return RalneFen.Revit2022.baseLess.IsDefinitionOfBuiltInParameter(definition, builtInParameter);
            }
            else
            {
                return RalneFen.Revit2021.baseLess.IsDefinitionOfBuiltInParameter(definition, builtInParameter);
            }
        }

        /// <summary>
        /// Builds creation options from a name and the add-in's parameter type; the name is not
        /// validated here, so an empty or duplicate name reaches the release class.
        /// </summary>
        public static ExternalDefinitionCreationOptions CreateExternalDefinitionCreationOptions(string name, RevitParameterType parameterType)
        {
            if (RvtVersion.IsGeT2022())
            {
                return RalneFen.Revit2022.baseLess.CreateExternalDefinitionCreationOptions(name, parameterType);
            }
            else
            {
                return RalneFen.Revit2021.baseLess.CreateExternalDefinitionCreationOptions(name, parameterType);
            }
        }

        /// <summary>
        /// A null family manager returns null before dispatch; the external definition and group
        /// are not checked.
        /// </summary>
        public static FamilyParameter AddFamilyManagerParameter(FamilyManager familyManager, ExternalDefinition externalDefinition, RevitBuiltInParameterGroup builtInParameterGroup, bool isInstance)
        {
            if (familyManager == null)
            {
                return null;
            }

            if (RvtVersion.IsGeT2022())
            {
                return RalneFen.Revit2022.baseLess.AddFamilyManagerParameter(familyManager, externalDefinition, builtInParameterGroup, isInstance);
            }
            else
            {
                return RalneFen.Revit2021.baseLess.AddFamilyManagerParameter(familyManager, externalDefinition, builtInParameterGroup, isInstance);
            }
        }

        /// <summary>
        /// Creates the parameter from a name and type instead of an existing external definition;
        /// same null rule for the manager.
        /// </summary>
        public static FamilyParameter AddFamilyManagerParameter(FamilyManager familyManager, string name, RevitBuiltInParameterGroup builtInParameterGroup, RevitParameterType parameterType, bool isInstance)
        {
            if (familyManager == null)
            {
                return null;
            }

            if (RvtVersion.IsGeT2022())
            {
                return RalneFen.Revit2022.baseLess.AddFamilyManagerParameter(familyManager, name, builtInParameterGroup, parameterType, isInstance);
            }
            else
            {
                return RalneFen.Revit2021.baseLess.AddFamilyManagerParameter(familyManager, name, builtInParameterGroup, parameterType, isInstance);
            }
        }

        /// <summary>
        /// False covers both a null binding map and whatever the release class reports, so callers
        /// cannot tell the two apart.
        /// </summary>
        public static bool InsertParameterBinding(BindingMap bindingMap, Definition definition, Autodesk.Revit.DB.Binding elementBinding, RevitBuiltInParameterGroup parameterGroup)
        {
            if (bindingMap == null)
            {
                return false;
            }

            if (RvtVersion.IsGeT2022())
            {
                return RalneFen.Revit2022.baseLess.InsertParameterBinding(bindingMap, definition, elementBinding, parameterGroup);
            }
            else
            {
                return RalneFen.Revit2021.baseLess.InsertParameterBinding(bindingMap, definition, elementBinding, parameterGroup);
            }
        }

        /// <summary>
        /// A null manager gives null; otherwise the release class resolves the built-in parameter.
        /// </summary>
        public static FamilyParameter GetFamilyManagerParameter(FamilyManager familyManager, RevitBuiltInParameter builtInParameter)
        {
            if (familyManager == null)
            {
                return null;
            }

            if (RvtVersion.IsGeT2022())
            {
                return RalneFen.Revit2022.baseLess.GetFamilyManagerParameter(familyManager, builtInParameter);
            }
            else
            {
                return RalneFen.Revit2021.baseLess.GetFamilyManagerParameter(familyManager, builtInParameter);
            }
        }

        /// <summary>
        /// The returned string comes unchanged from the release class; removeExistingValues and the
        /// factor dictionary are forwarded without checks, and an empty dictionary is passed as is.
        /// </summary>
        public static string AddCorrectionFactorsToTemperatureRatingType(TemperatureRatingType temperatureRatingType, bool removeExistingValues, System.Collections.Generic.Dictionary<double, double> correctionFactors)
        {
            if (RvtVersion.IsGeT2022())
            {
                return RalneFen.Revit2022.baseLess.AddCorrectionFactorsToTemperatureRatingType(temperatureRatingType, removeExistingValues, correctionFactors);
            }
            else
            {
                return RalneFen.Revit2021.baseLess.AddCorrectionFactorsToTemperatureRatingType(temperatureRatingType, removeExistingValues, correctionFactors);
            }
        }

        /// <summary>
        /// caseSensitive is used only below 2022: the 2022 branch calls a three-argument overload
        /// without it, so on 2022 and later true and false lead to the same call.
        /// </summary>
        public static FilterStringRule GetFilterStringRule(FilterableValueProvider valueProvider, FilterStringRuleEvaluator evaluator, string ruleString, bool caseSensitive)
        {
            if (RvtVersion.IsGeT2022())
            {
                return RalneFen.Revit2022.baseLess.GetFilterStringRule(valueProvider, evaluator, ruleString);
            }
            else
            {
                return RalneFen.Revit2021.baseLess.GetFilterStringRule(valueProvider, evaluator, ruleString, caseSensitive);
            }
        }
    }
}
