/*
 * Stores and reads one string field on Revit elements through extensible storage, under one of two
 * fixed schemas chosen by GUID. GetSchema maps a GUID to its schema, reusing one already
 * registered via Schema.Lookup or building and registering it on first use; any other GUID yields
 * null. SetStringData goes through GetSchema and so can create the schema, while GetStringData
 * only looks it up, so reading before the schema exists returns an empty string. Both return their
 * default, false or empty, for a null element or one failing isValid, and rethrow Revit errors as
 * TechnicsException.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.ExtensibleStorage;
using Obsatia.Technics.Catalog;
using Obsatia.Technics.ExceptionMessages;
using Obsatia.Technics.Exceptions;
using Obsatia.Technics.Util.UnitConversion;
using System;
using System.Diagnostics;
using RalneFen.Definitions.Multilingual;
using static RalneFen.RevitLayer.RvtInterface;

namespace GARDENIA.Flexline.XData
{
    internal static class eStorage
    {
        private const string m_flexlineDataGuid = "7d726257-0001-49e6-9d83-4a598c6c7b1a";
        private const string m_etimDataGuid = "7d726257-0002-49e6-9d83-4a598c6c7b1a";

        /// <summary>
        /// A new Guid is built from the constant on each access; GetSchema compares by value, so
        /// separate instances still match.
        /// </summary>
        public static Guid FlexlineDataGUID
        {
            get
            {
                return new Guid(m_flexlineDataGuid);
            }
        }

        public static Guid EtimDataGUID
        {
            get
            {
                return new Guid(m_etimDataGuid);
            }
        }

        public static Schema GetSchema(Guid typeGuid)
        {
            Schema schema = null;
            try
            {
                // A GUID that matches neither known schema leaves schema null, which callers treat
                // as "nothing to do".
                if (typeGuid.Equals(FlexlineDataGUID))
                    schema = CreateFlexlineDataSchema();
                else if (typeGuid.Equals(EtimDataGUID))
                    schema = CreateEtimDataSchema();
            }
            catch (System.Exception ex)
            {
                // Failures while building a schema are only traced, so callers get null rather
                // than an exception.
                Trace.Write(ex.Message);
            }
            return schema;
        }

        private static Schema CreateFlexlineDataSchema()
        {
            // Lookup comes first so a schema already registered in the session is returned instead
            // of being built again under the same GUID.
            Schema schema = Schema.Lookup(FlexlineDataGUID);
            if (schema != null) return schema;
            SchemaBuilder schemaBuilder = new SchemaBuilder(FlexlineDataGUID);
            schemaBuilder.SetReadAccessLevel(AccessLevel.Public);
            // Vendor write access limits writing to add-ins with the matching vendor id, while
            // reads stay public.
            schemaBuilder.SetWriteAccessLevel(AccessLevel.Vendor);
            schemaBuilder.SetVendorId("CGA_");
            schemaBuilder.SetApplicationGUID(new Guid("daa1593e-07ae-4d31-b7a1-9d242c8820e2"));
            schemaBuilder.SetSchemaName("FlexlineData");
            schemaBuilder.AddSimpleField("flexlinedata", typeof(string)).SetDocumentation("Flexline data parameter");
            return schemaBuilder.Finish();
        }

        private static Schema CreateEtimDataSchema()
        {
            Schema schema = Schema.Lookup(EtimDataGUID);
            if (schema != null) return schema;
            SchemaBuilder schemaBuilder = new SchemaBuilder(EtimDataGUID);
            schemaBuilder.SetReadAccessLevel(AccessLevel.Public);
            schemaBuilder.SetWriteAccessLevel(AccessLevel.Public);
            schemaBuilder.SetVendorId("ETIM");
            schemaBuilder.SetSchemaName("EtimData");
            schemaBuilder.AddSimpleField("etimproduct", typeof(string)).SetDocumentation("Etim product data");
            return schemaBuilder.Finish();
        }

        public static bool SetStringData(Element element, Guid schemaGuid, string fieldName, string fieldValue)
        {
            bool result = false;
            if (element == null || !isValid(element))
                return result;
            try
            {
                Schema schema = GetSchema(schemaGuid);
                if (schema == null)
                    return result;
                Field field = schema.GetField(fieldName);
                if (field == null)
                    return result;
                Entity entity = element.GetEntity(schema);
                // For an element with no data under this schema, GetEntity gives an entity without
                // a schema, so a fresh entity is created; an existing entity without write access
                // leaves result false.
                if (entity == null || entity.Schema == null)
                {
                    entity = new Entity(schema);
                    entity.Set(field, fieldValue);
                    element.SetEntity(entity);
                    result = true;
                }
                else if (entity.WriteAccessGranted())
                {
                    // Setting a field on an entity obtained from GetEntity changes only that
                    // entity, so it is stored back on the element.
                    entity.Set(field, fieldValue);
                    element.SetEntity(entity);
                    result = true;
                }
            }
            catch (System.Exception ex)
            {
                throw new TechnicsException(ex.ToString(), ex.InnerException);
            }
            return result;
        }

        public static string GetStringData(Element element, Guid schemaGuid, string fieldName)
        {
            string result = string.Empty;
            if (element == null || !isValid(element))
                return result;
            // Only Lookup is used here, so reading never registers a schema and yields an empty
            // string if none exists.
            Schema schema = Schema.Lookup(schemaGuid);
            if (schema == null)
                return result;
            try
            {

                Entity entity = element.GetEntity(schema);
                if (entity == null || entity.Schema == null)
                    return result;
                result = entity.Get<string>(schema.GetField(fieldName));
            }
            catch (System.Exception ex)
            {
                throw new TechnicsException(ex.ToString(), ex.InnerException);
            }
            return result;
        }
    }
}
