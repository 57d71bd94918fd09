/*
 * Registers four single-string schemas and one vendor-restricted element-data schema under fixed
 * GUID strings. It reads and writes one string field of an entity, either on the project
 * information element or on a given element. GetSchema returns the schema already registered or
 * builds it from the GUID, opening its own transaction when the document is not already
 * modifiable. Reads look the schema up, fall back to creating it, and return an empty string
 * whenever no value can be read. Writes build a fresh entity holding just that one field. Errors
 * are traced and swallowed rather than thrown.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.ExtensibleStorage;
using System;
using System.Diagnostics;
using System.Linq;
using RalneFen.Definitions;
using RalneFen.Revit20xx;
using System.Xml.Serialization;
using System.Reflection;
using Newtonsoft.Json;

namespace RalneFen.ExtensibleStorage
{
    public static class eStorage
    {
        /// <summary>
        /// The GUID constants are upper case because GetSchema upper-cases its argument before
        /// matching it against them in the switch.
        /// </summary>
        public const string RangesGUID = "720080CB-DA99-40DC-9415-E53F280AA1F4";
        public const string VisibleGUID = "461DB302-4193-4351-A13C-21DAD0DBBFF1";
        public const string PSGUID = "64A70E7F-356F-47E9-A32F-08C5FD2D1E4F";
        public const string PDTGUID = "C7C02765-C606-4023-B630-828B3408C467";

        /// <summary>
        /// GetSchema builds this schema through CreateElementDataSchema instead of inline.
        /// </summary>
        public const string ElementDataGUID = "EF3866E3-C58C-460B-BA8C-31B9C3E96C32";
        private const string _fieldElementData = "elementdata";


		public static Schema GetSchema(Document doc, string type)
        {
            // True when the document is not modifiable, which means no transaction is open, so the
            // schema creation below is wrapped in a transaction of this method's own.
            bool inTransaction = !doc.IsModifiable;
            Schema returnValue = Schema.Lookup(new Guid(type));
            if (returnValue != null)
            {
                return returnValue;
            }

            try
            {
                using (Transaction trans = new Transaction(doc, "tCreateAndStore"))
                {
                    if (inTransaction)
                    {
                        trans.Start();
                    }

                    // Upper-casing lets a lowercase Guid.ToString(), as passed by GetData, match
                    // the constants. An unknown GUID matches no case; the method then commits an
                    // empty transaction and returns null.
                    switch (type.ToUpperInvariant())
                    {
                        case RangesGUID:
                            {
                                SchemaBuilder builder = new SchemaBuilder(new Guid(type));
                                builder.SetReadAccessLevel(AccessLevel.Public); // allow anyone to read the object
                                builder.SetWriteAccessLevel(AccessLevel.Public);
                                // Each schema has a single string field named like the key the
                                // callers pass to GetData and FillStorage, for example "Ranges".
                                builder.AddSimpleField("Ranges", typeof(string)).SetDocumentation("Ranges"); // must be SimpleField to be included in schema
                                builder.SetSchemaName("RangeInfo");
                                returnValue = builder.Finish(); // register the Schema object
                            }
                            break;
                        case VisibleGUID:
                            {
                                SchemaBuilder builder = new SchemaBuilder(new Guid(type));
                                builder.SetReadAccessLevel(AccessLevel.Public); // allow anyone to read the object
                                builder.SetWriteAccessLevel(AccessLevel.Public);
                                builder.AddSimpleField("Visible", typeof(string)).SetDocumentation("Visible"); // must be SimpleField to be included in schema
                                builder.SetSchemaName("VisibleInfo");
                                returnValue = builder.Finish(); // register the Schema object
                            }
                            break;
                        case PSGUID:
                            {
                                SchemaBuilder builder = new SchemaBuilder(new Guid(type));
                                builder.SetReadAccessLevel(AccessLevel.Public); // allow anyone to read the object
                                builder.SetWriteAccessLevel(AccessLevel.Public);
                                builder.AddSimpleField("PSGroups", typeof(string)).SetDocumentation("PSGroups"); // must be SimpleField to be included in schema
                                builder.SetSchemaName("PSGroupInfo");
                                returnValue = builder.Finish(); // register the Schema object
                            }
                            break;
                        case PDTGUID:
                            {
                                SchemaBuilder builder = new SchemaBuilder(new Guid(type));
                                builder.SetReadAccessLevel(AccessLevel.Public); // allow anyone to read the object
                                builder.SetWriteAccessLevel(AccessLevel.Public);
                                builder.AddSimpleField("PDTViews", typeof(string)).SetDocumentation("PDTViews"); // must be SimpleField to be included in schema
                                builder.SetSchemaName("PDTViewsInfo");
                                returnValue = builder.Finish(); // register the Schema object
                            }
                            break;
                        case ElementDataGUID:
                            returnValue = CreateElementDataSchema();
                            break;

                    }
                    if (inTransaction)
                    {
                        trans.Commit();
                    }
                }
            }
            catch (Exception e)
            {
                // A failure is only traced, and the method then returns whatever schema was built
                // so far, possibly null.
                Trace.Write(e.Message);
            }

            return returnValue;
        }

        private static Schema CreateElementDataSchema()
        {
            // Looked up again so that a schema already registered in this session is returned
            // instead of being built twice.
            Schema returnValue = Schema.Lookup(new Guid(ElementDataGUID));
            if (returnValue != null)
            {
                return returnValue;
            }

            SchemaBuilder builder = new SchemaBuilder(new Guid(ElementDataGUID));

            builder.SetReadAccessLevel(AccessLevel.Public); // allow anyone to read the object
            // With vendor write access, only an add-in registered under the vendor id below can
            // write entities of this schema.
            builder.SetWriteAccessLevel(AccessLevel.Vendor); // restrict writing to this vendor only
            builder.SetVendorId("CDCA"); // required because of restricted write-access
            builder.SetSchemaName("RalneFenElementData");

            builder.AddSimpleField("elementdata", typeof(string)).SetDocumentation("RalneFen data for element");

            return builder.Finish(); // register the Schema object
        }


        public static string FieldElementData
        {
            get { return _fieldElementData; }
        }
        public static bool RenameRange(Document document, string name, string newName)
        {
            try
            {
                // Range entries are stored as "name:..." separated by '#'. Prefixing '#' lets the
                // first entry match the same "#name:" pattern as the others.
                string foundData = eStorage.GetData(document, "Ranges", new Guid(eStorage.RangesGUID));
                // Refuses the rename when an entry already uses newName, which keeps names unique.
                if (("#" + foundData).Contains("#" + newName + ":"))
                {
                    return false;
                }
                if (string.IsNullOrEmpty(foundData) == false)
                {
                    foundData += "#";
                }
                // Example: for stored "A:1#B:2" and a rename of A to C, the appended '#' gives
                // "#A:1#B:2#", the replace gives "#C:1#B:2#", and Substring(1) stores "C:1#B:2#".
                // When no entry is named name, the data is still written back with the added '#',
                // and true is returned because FillStorage does not report failure.
                foundData = ("#" + foundData).Replace("#" + name + ":", "#" + newName + ":").Substring(1);
                eStorage.FillStorage(document, eStorage.RangesGUID, "Ranges", foundData);
                return true;
            }
            catch (Exception)
            { }

            return false;
        }

        /// <summary>
        /// Overwrites the single entity on project information with one field set to value, in a
        /// transaction of its own. Fails, only traced, if the caller already has a transaction open;
        /// a failure after the start is rolled back.
        /// </summary>
        public static void FillStorage(Document document, string schemaID, string field, string value)
        {
            Element information = document.ProjectInformation;
            Schema schema = eStorage.GetSchema(document, schemaID);
            Transaction trans = new Transaction(information.Document, "tStore");
            try
            {
                trans.Start();
                // A fresh entity carries only this one field, and SetEntity replaces the element's
                // earlier entity of the same schema while leaving entities of other schemas in
                // place.
                Entity entity = new Entity(schema);
                Field schemaField = schema.GetField(field);
                entity.Set(schemaField, value);
                information.SetEntity(entity);

                trans.Commit();
            }
            catch (Exception e)
            {
                if (trans.GetStatus() == TransactionStatus.Started)
                {
                    trans.RollBack();
                }
                Trace.Write(e.Message);
            }
        }
        /// <summary>
        /// Probes whether a transaction is already open by starting a test transaction and rolling
        /// it back at once. Any exception from Start is taken to mean the caller holds one, and the
        /// write then joins it, without a start, commit or rollback here.
        /// </summary>
        public static void FillStorage(Document document, string schemaID, Element element, string field, string value)
        {
            bool transactionWasOpen = false;
            Schema schema = eStorage.GetSchema(document, schemaID);
            using (Transaction trans = new Transaction(element.Document, "tStore"))
            {
                try
                {
                    trans.Start();
                    trans.RollBack();
                    transactionWasOpen = false;
                }
                catch
                {
                    transactionWasOpen = true;
                }
                try
                {
                    if (transactionWasOpen == false)
                    {
                        trans.Start();
                    }

                    Entity entity = new Entity(schema);
                    Field schemaField = schema.GetField(field);
                    entity.Set(schemaField, value);
                    element.SetEntity(entity);

                    if (transactionWasOpen == false)
                    {
                        trans.Commit();
                    }
                }
                catch (Exception e)
                {
                    if (transactionWasOpen == false)
                    {
                        trans.RollBack();
                    }
                    Trace.Write(e.Message);
                }
            }
        }
        public static void SetData(string schemaID,  Element element, string fieldName, string value)
        {
            if (element == null)
                return;
            // IsModifiable is true while a transaction is open. In that case this method writes
            // inside the caller's transaction; otherwise it opens its own.
            bool transactionWasOpen = element.Document.IsModifiable;
            Schema schema = eStorage.GetSchema(element.Document, schemaID);
            using (Transaction trans = new Transaction(element.Document, "set data"))
            {
                try
                {
                    if (transactionWasOpen == false)
                    {
                        trans.Start();
                    }

                    Entity entity = new Entity(schema);
                    Field schemaField = schema.GetField(fieldName);
                    // An unknown field name ends the call without writing; leaving the using block
                    // disposes the transaction.
                    if (schemaField == null)
                        return;
                    entity.Set(schemaField, value);
                    element.SetEntity(entity);

                    if (transactionWasOpen == false)
                    {
                        trans.Commit();
                    }
                }
                catch (Exception e)
                {
                    if (transactionWasOpen == false)
                    {
                        trans.RollBack();
                    }
                    Trace.Write(e.Message);
                }
            }
        }
        /// <summary>
        /// Reads from project information and returns "" in three cases: the schema is not
        /// registered yet (it is then created for later calls), the element has no entity of that
        /// schema, or reading throws.
        /// </summary>
        public static string GetData(Document doc,  string fieldName, Guid guid)
        {
            Element element = doc.ProjectInformation;
            Schema schema = Schema.Lookup(guid);
            if (schema != null)
            {
                try
                {
                    Entity retrievedEntity = element.GetEntity(schema);
                    // An element without an entity of this schema gives back an entity whose
                    // Schema is null.
                    if (retrievedEntity.Schema != null)
                    {
                        return retrievedEntity.Get<string>(schema.GetField(fieldName));
                    }
                }
                catch (Exception e)
                {
                    Trace.Write(e.Message);
                }
            }
            else
            {
                // Guid.ToString() is lower case, but GetSchema upper-cases it before matching, so
                // the schema still gets created.
                GetSchema(element.Document, guid.ToString());
            }
             return "";
        }

        /// <summary>
        /// Same as the document overload but reads the given element's own entity, as used for the
        /// per-element Visible field.
        /// </summary>
        public static string GetData(Element element, string fieldName, Guid guid)
        {
            Schema schema = Schema.Lookup(guid);
            if (schema != null)
            {
                try
                {
                    Entity retrievedEntity = element.GetEntity(schema);
                    if (retrievedEntity.Schema != null)
                    {
                        return retrievedEntity.Get<string>(schema.GetField(fieldName));
                    }
                }
                catch (Exception e)
                {
                    Trace.Write(e.Message);
                }
            }
            else
            {
                GetSchema(element.Document, guid.ToString());
            }

            return "";
        }
    }
}
