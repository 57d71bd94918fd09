/*
 * Stores values on individual elements in extensible-storage entities: string fields for three
 * schemas chosen by GUID, and a three-angle pre-rotation record. The setters create schemas on
 * demand through GetSchema or CreatePreRotationsSchema, each of which returns the schema already
 * registered when there is one. The getters only look schemas up and return empty or null when
 * nothing is registered. These methods open no transaction, so the caller must have one open
 * before any setter writes to an element. String read and write failures are rethrown rather than
 * traced.
 */
using System;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB.ExtensibleStorage;
using System.Diagnostics;
using RalneFen.Definitions;
using RalneFen.Revit20xx;

namespace RalneFen.ExtensibleStorage
{
    public static class eStorageMEP
    {
      
        #region Data
        // data-storage guids
        private const string m_ralneFenMEPDataGuid = "FBFBF6B2-0001-E000-97C1-D1B4EB593EFF";
        private const string m_etimDataGuid = "FBFBF6B2-0002-E000-97C1-D1B4EB593EFF";
        /// <summary>
        /// GetSchema has no branch for this GUID, so SetStringData called with FlexlineDataGUID
        /// finds no schema and returns false.
        /// </summary>
        private const string m_flexlineDataGuid = "7d726257-0001-49e6-9d83-4a598c6c7b1a";
        private const string m_dataContainerGuid = "DE2ADB7D-07E8-4EC9-9E59-455C874076E9";

        // data storage fields
        private const string m_fieldLWPart = "lwpart";
        private const string m_fieldEtimData = "etimproduct";
        private const string m_fieldFlexline = "flexlinedata";
        private const string m_fieldDataContainer = "datacontainer";
        /// <summary>
        /// Each property builds a new Guid from its string constant on every access.
        /// </summary>
        public static Guid RalneFenMEPDataGUID
        {
            get { return new Guid(m_ralneFenMEPDataGuid); }
        }
        public static Guid EtimDataGUID
        {
            get { return new Guid(m_etimDataGuid); }
        }
        public static Guid FlexlineDataGUID
        {
            get { return new Guid(m_flexlineDataGuid); }
        }
        public static Guid DataContainerGuid
        {
            get { return new Guid(m_dataContainerGuid); }
        }
        #endregion

        #region Schema
        /// <summary>
        /// Maps the three handled GUIDs to their builders. Any other GUID, or a builder exception
        /// (which is only traced), gives null.
        /// </summary>
        public static Schema GetSchema(Guid typeGuid)
        {
            Schema schema = null;
            try
            {
                if (typeGuid.Equals(RalneFenMEPDataGUID))
                {
                    schema = CreateRalneFenDataSchema();
                }
                else if (typeGuid.Equals(EtimDataGUID))
                {
                    schema = CreateEtimDataSchema();
                }
                else if (typeGuid.Equals(DataContainerGuid))
                {
                    schema = CreateDataContainerSchema();
                }
            }
            catch (Exception e)
            {
                Trace.Write(e.Message);
            }

            return schema;
        }
        private static Schema CreateRalneFenDataSchema()
        {
            Schema returnValue = Schema.Lookup(RalneFenMEPDataGUID);
            if (returnValue != null)
            {
                return returnValue;
            }

            // create the schema builder class
            SchemaBuilder builder = new SchemaBuilder(RalneFenMEPDataGUID);
            
            // set the visibility & name of this schema
            builder.SetReadAccessLevel(AccessLevel.Public);
            // Because write access is vendor-restricted, a vendor id must be set.
            // WriteAccessGranted in SetStringData then decides whether an existing entity may be
            // overwritten.
            builder.SetWriteAccessLevel(AccessLevel.Vendor);  // restrict writing to this vendor only
            builder.SetVendorId("CDCA"); // required because of restricted write-access
            builder.SetSchemaName("RalneFenMEPData");
      
            // specify fields (fields can hold strings, but also numbers where required)
            builder.AddSimpleField(FieldLWPart, typeof(string)).SetDocumentation("RalneFen MEP LWPart data");
           
            return builder.Finish(); // register the Schema object
        }
        private static Schema CreateEtimDataSchema()
        {
            Schema returnValue = Schema.Lookup(EtimDataGUID);
            if (returnValue != null)
            {
                return returnValue;
            }

            // create the schema builder class
            SchemaBuilder builder = new SchemaBuilder(EtimDataGUID);

            // set the visibility & name of this schema
            builder.SetReadAccessLevel(AccessLevel.Public);
            builder.SetWriteAccessLevel(AccessLevel.Public);  
            builder.SetVendorId("ETIM");
            builder.SetSchemaName("EtimData");

            // specify fields (fields can hold strings, but also numbers where required)
            builder.AddSimpleField(FieldEtimData, typeof(string)).SetDocumentation("Etim product data");

            return builder.Finish(); // register the Schema object
        }

        private static Schema CreateDataContainerSchema()
        {
            Schema schema = Schema.Lookup(DataContainerGuid);
            if (schema != null)
            {
                return schema;
            }

            // create the schema builder class
            SchemaBuilder builder = new SchemaBuilder(DataContainerGuid);

            // set the visibility & name of this schema
            builder.SetReadAccessLevel(AccessLevel.Public);
            builder.SetWriteAccessLevel(AccessLevel.Vendor);  // restrict writing to this vendor only
            builder.SetVendorId("CDCA"); // required because of restricted write-access
            builder.SetSchemaName("RalneFenDataContainer");

            // specify fields (fields can hold strings, but also numbers where required)
            builder.AddSimpleField(FieldDataContainer, typeof(string)).SetDocumentation("RalneFen base DataContainer");

            return builder.Finish(); // register the Schema object
        }
        /// <summary>
        /// Builds a schema with three double fields, one per axis. Each field gets an angle unit
        /// type through baseLess, because a double field in Revit needs a unit type before Finish.
        /// </summary>
        private static Schema CreatePreRotationsSchema()
        {
            Schema schema = Schema.Lookup(s_preRotationsGuid);
            if (schema != null)
            {
                return schema;
            }

            // create the schema builder class
            SchemaBuilder builder = new SchemaBuilder(s_preRotationsGuid);

            // set the visibility & name of this schema
            builder.SetReadAccessLevel(AccessLevel.Public);
            builder.SetWriteAccessLevel(AccessLevel.Public);
            builder.SetVendorId("CDCA");
            builder.SetSchemaName("RalneFenPreRotationsData");

            // specify fields (fields can hold strings, but also numbers where required)
            baseLess.SetSchemaUnitType(builder.AddSimpleField(s_preRotationAroundX, typeof(Double)), RevitUnitType.UT_Angle);
            baseLess.SetSchemaUnitType(builder.AddSimpleField(s_preRotationAroundY, typeof(Double)), RevitUnitType.UT_Angle);
            baseLess.SetSchemaUnitType(builder.AddSimpleField(s_preRotationAroundZ, typeof(Double)), RevitUnitType.UT_Angle);

            return builder.Finish(); // register the Schema object
        }
        #endregion

        public static string FieldLWPart { get { return m_fieldLWPart; } }
        public static string FieldEtimData { get { return m_fieldEtimData; } }
        public static string FieldFlexline { get { return m_fieldFlexline; } }
        public static string FieldDataContainer { get { return m_fieldDataContainer; } }



        /// <summary>
        /// Writes one string field on an element and reports whether it did. It returns false for a
        /// null or invalid element, an unsupported schema GUID, an unknown field name, or an
        /// existing entity that denies write access.
        /// </summary>
        public static bool SetStringData(Element element, Guid schemaGuid, string fieldName, string fieldValue)
        {
            bool result = false;

            if (element == null || RevitUtilities.isValid(element) == false) return result;

            try
            {
                Schema schema = GetSchema(schemaGuid);
                if (schema == null) return result;

                Field field = schema.GetField(fieldName);
                if (field == null) return result;

                Entity theEntity = element.GetEntity(schema);
                // An element without this entity gives back one whose Schema is null. A new entity
                // is then built and set without a write-access check.
                if (theEntity == null || theEntity.Schema == null)
                {
                    theEntity = new Entity(schema);
                    theEntity.Set(field, fieldValue);
                    element.SetEntity(theEntity);
                    result = true;
                }
                else
                {
                    // An existing entity is edited and set back, so any other fields on it keep
                    // their values.
                    if (theEntity.WriteAccessGranted())
                    {
                        theEntity.Set(field, fieldValue);
                        element.SetEntity(theEntity);
                        result = true;
                    }
                }
            }
            catch (Exception e)
            {
                // Rethrows as a plain Exception whose message is the full text of the original
                // exception. It passes on the original's inner exception, not the original itself.
                throw new Exception(e.ToString(), e.InnerException);
            }
            return result;
        }

        /// <summary>
        /// Returns string.Empty for a null or invalid element, an unregistered schema, or an
        /// element without the entity. It never creates the schema.
        /// </summary>
        public static string GetStringData(Element element, Guid schemaGuid, string fieldName)
        {
            string returnValue = string.Empty;

            if (element == null || RevitUtilities.isValid(element) == false) return returnValue;

            Schema schema = Schema.Lookup(schemaGuid);
            if (schema == null) return returnValue;

            try
            {
                Entity retrievedEntity = element.GetEntity(schema);
                if (retrievedEntity == null || retrievedEntity.Schema == null) return returnValue;
                
                returnValue = retrievedEntity.Get<string>(schema.GetField(fieldName));
            }
            catch (Exception e)
            {
                throw new Exception(e.ToString(), e.InnerException);
            }
            return returnValue;
        }

        /// <summary>
        /// The GUID and the three field names are shared by the create, set and get paths, so all
        /// three must agree on them.
        /// </summary>
        private static Guid s_preRotationsGuid = new Guid("B19C892C-D298-4954-BE21-A140B19A0515");
        private static string s_preRotationAroundX = "PreRotationAroundX";
        private static string s_preRotationAroundY = "PreRotationAroundY";
        private static string s_preRotationAroundZ = "PreRotationAroundZ";
        /// <summary>
        /// rotations must hold at least three values, used as the X, Y and Z angles. The schema is
        /// created on first use.
        /// </summary>
        public static bool SetPreRotations(Element element, double[] rotations)
        {
            if (element == null || RevitUtilities.isValid(element) == false) return false;

            Schema schema = CreatePreRotationsSchema();
            if (schema == null) return false;

            Entity theEntity = element.GetEntity(schema);
            if (theEntity == null || theEntity.Schema == null)
            {
                theEntity = new Entity(schema);
                SetEntity(rotations, theEntity);
                element.SetEntity(theEntity);
                return true;
            }
            // An existing entity is rewritten only when WriteAccessGranted allows it; otherwise
            // the method returns false and nothing changes.
            if (theEntity.WriteAccessGranted())
            {
                SetEntity(rotations, theEntity);
                element.SetEntity(theEntity);

                return true;
            }
            return false;
        }

        /// <summary>
        /// Indexes 0, 1 and 2 go to the X, Y and Z fields, each passed to baseLess with
        /// DUT_DECIMAL_DEGREES. An array shorter than three throws IndexOutOfRangeException.
        /// </summary>
        private static void SetEntity(double[] rotations, Entity theEntity)
        {
            baseLess.SetEntityData<double>(s_preRotationAroundX, rotations[0], theEntity, RevitDisplayUnitType.DUT_DECIMAL_DEGREES);
            baseLess.SetEntityData<double>(s_preRotationAroundY, rotations[1], theEntity, RevitDisplayUnitType.DUT_DECIMAL_DEGREES);
            baseLess.SetEntityData<double>(s_preRotationAroundZ, rotations[2], theEntity, RevitDisplayUnitType.DUT_DECIMAL_DEGREES);
        }

        /// <summary>
        /// Returns null for a null or invalid element, a schema not registered in this session, or
        /// an element without the entity. Otherwise it returns the three angles read by GetEntity.
        /// </summary>
        public static double[] GetPreRotations(Element element)
        {
            if (element == null || RevitUtilities.isValid(element) == false) return null;

            Schema schema = Schema.Lookup(s_preRotationsGuid);
            if (schema == null) return null;

            Entity theEntity = element.GetEntity(schema);
            if (theEntity == null || theEntity.Schema == null) return null;


            return GetEntity(theEntity);
        }

        private static double[] GetEntity(Entity retrievedEntity)
        {
            // Uses the same X, Y, Z order and display unit as SetEntity, so a stored array reads
            // back in the same positions.
            double[] rotations = new double[3];
            rotations[0] = baseLess.GetEntityData<double>(s_preRotationAroundX, retrievedEntity, RevitDisplayUnitType.DUT_DECIMAL_DEGREES);
            rotations[1] = baseLess.GetEntityData<double>(s_preRotationAroundY, retrievedEntity, RevitDisplayUnitType.DUT_DECIMAL_DEGREES);
            rotations[2] = baseLess.GetEntityData<double>(s_preRotationAroundZ, retrievedEntity, RevitDisplayUnitType.DUT_DECIMAL_DEGREES);
          
            return rotations;
        }
    }
}
