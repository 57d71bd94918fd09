/*
 * Resolves a shared parameter name to its GUID using a static dictionary, which GetParameterGUID
 * fills on first use by calling FillGuidDictionary. Any name outside that table is handed to
 * baseLess.GetGuidForParam. Part of the table is keyed by literal strings and part by the static
 * name properties, so a property's returned string and its table entry must change together. Some
 * name properties, such as the last-change and drawing-change names, have no table entry and are
 * therefore always resolved by baseLess. The dictionary is static, so one fill serves every caller
 * while the class stays loaded.
 */
using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.ExtensibleStorage;
using Autodesk.Revit.UI;
using RalneFen.Definitions;
using RalneFen.Util;

namespace RalneFen.RevitLayer
{
    /// <summary>
    /// Delivers a collection of the current assigned parameterNames/guids
    /// </summary>
    public class SharedPararameterDefinition
    {
        /// <summary>
        /// Static lookup from shared parameter name to its fixed GUID, shared by all callers and
        /// filled lazily on first lookup.
        /// </summary>
        static Dictionary<string, Guid> m_guidDict = new Dictionary<string, Guid>();

        /// <summary>
        /// Rebuilds the whole table; clearing first matters because Add throws on a duplicate key,
        /// so refilling a non-empty dictionary would fail at the first entry.
        /// </summary>
        private static void FillGuidDictionary()
        {
            // Re-creates the table when the field is null, so the Add calls below always have a
            // dictionary to write into.
            if (m_guidDict == null)
            {
                m_guidDict = new Dictionary<string, Guid>();
            }

            if (m_guidDict.Count > 0)
            {
                m_guidDict.Clear();
            }
            // Keys are case-sensitive and must match the caller's spelling exactly, including
            // spaces and capitals, as in "delta T" or "GTIN".
            m_guidDict.Add("parttype", new Guid("c3676feb-53b4-410f-9297-02036bce3c26"));
            // If any Add throws, the exception reaches the caller of GetParameterGUID and the
            // entries added before it stay in the table; later calls see a non-zero count and
            // never refill, so the names after the failing Add are resolved by baseLess.
            m_guidDict.Add("subtype", new Guid("cc15bf04-e340-447d-8bc3-48ee7eb729ea"));
            m_guidDict.Add("afmeting", new Guid("6315bd74-9bb2-4155-b427-54dc80428365"));
            m_guidDict.Add("uitvoering", new Guid("09b44dc1-2845-4cc6-985a-ba8633822dc8"));
            m_guidDict.Add("materiaal_oms", new Guid("bad4541d-e0f5-4372-b142-1280f4cf9f11"));
            m_guidDict.Add("domein", new Guid("c0112bd2-a2c7-4c1e-9bfe-73e769942c15"));
            m_guidDict.Add("druktrap", new Guid("1e6abe21-bb1c-4f35-ac9f-42f10adefe9f"));
            m_guidDict.Add("artikelnummer", new Guid("69bbe648-b1ac-419c-dea7-de9be9dffd6b"));
            m_guidDict.Add("fabrikant", new Guid("78415c0f-9efd-4ffe-b732-a5c4bb891df0"));
            m_guidDict.Add("omschrijving", new Guid("af60623c-4323-4a14-8fd8-068db29a286e"));
            m_guidDict.Add("debiet", new Guid("2eb95031-85b5-439d-914b-2308380e962b"));
            m_guidDict.Add("positienummer", new Guid("78d5bda9-f21f-4a57-be93-4dc7d7a9c2f2"));
            m_guidDict.Add("prefabnummer", new Guid("c84dec6f-c5e4-4b33-9429-23d4092ca5fd"));
            m_guidDict.Add("procescode", new Guid("ea40442c-6966-4632-9bc7-b76f1816d15e"));
            m_guidDict.Add("GTIN", new Guid("e05d7c58-11bd-45b8-893e-923ea9b6867b"));
            m_guidDict.Add("GUID", new Guid("49419cde-39c5-4997-b257-4add46eef9d7"));
            m_guidDict.Add("GLN", new Guid("03110bb3-4933-427b-8206-a7b622e10392"));
            m_guidDict.Add("URL_2ba", new Guid("5d943ce1-ab12-48ab-ba23-92978114b057"));
            m_guidDict.Add("volumestroom", new Guid("f6f2119c-e76c-4789-97fa-8e84c215013a"));
            // Keys may contain spaces; "opvoerhoogte bij nom debiet" is matched only with its
            // single spaces exactly as written.
            m_guidDict.Add("opvoerhoogte bij nom debiet", new Guid("c7449cc5-fea4-4e4e-baf0-891f8d9f2f5b"));
            m_guidDict.Add("lengte", new Guid("d7c42f30-0e78-424b-9740-0883077f8a6d"));
            m_guidDict.Add("hoogte", new Guid("eb1b75b6-4c63-4b07-9bfe-e4e616de2809"));
            m_guidDict.Add("breedte", new Guid("b3951f3d-83bf-4d6f-af33-94441e564a10"));
            m_guidDict.Add("delta T", new Guid("70bb58c6-27a3-493f-8988-4bf82a72d817"));
            m_guidDict.Add("vermogen", new Guid("dc9fcccb-01b6-420d-818d-236c7a771aa4"));
            m_guidDict.Add("afgifte_442", new Guid("92c4fccf-175c-4bd6-9f75-f4cd4b760d1c"));
            m_guidDict.Add("radtype", new Guid("cdfda7ab-0eb3-492b-852e-6adcd1b521ae"));

            // These keys come from the name properties below, so renaming a property's string also
            // changes the key a caller must pass to find its GUID.
            m_guidDict.Add(SupplyGroup, new Guid("5f03718d-a816-4c30-9f9c-90c4a8edc4f3"));
            // Each property string must differ from every other key, literal or property, or Add
            // throws; a property returning "lengte", for instance, would collide with the literal
            // entry above.
            m_guidDict.Add(SupplyPanel, new Guid("647bccd9-687e-451b-b180-888276f692de"));
            m_guidDict.Add(ElectricalPower, new Guid("6e13f5cd-0867-462a-93c8-b30ccdf8a51f"));
            m_guidDict.Add(SwitchCode, new Guid("a8240c9b-a307-4515-96a1-e54694234faf"));
            m_guidDict.Add(Destination, new Guid("90d2b005-5aa7-41f3-a577-9329351dda59"));
            m_guidDict.Add(FixtureCode, new Guid("77ae20d2-78b6-4d73-b995-4bc1a84f4fc1"));
            m_guidDict.Add(LoadClassification, new Guid("9f8db0d3-4762-4cc1-a673-372900370c54"));
            m_guidDict.Add(ApparentPower, new Guid("05f48ef2-d9e1-4f54-aa1b-9bafd25fadae"));
            m_guidDict.Add(ApparentPower_L1, new Guid("6a7cbf53-e5af-454b-bd4c-9cbe1b09f45b"));
            m_guidDict.Add(ApparentPower_L2, new Guid("4e2fbace-1871-4533-970f-61de8d5878cb"));
            m_guidDict.Add(ApparentPower_L3, new Guid("f275a71d-d48f-44c9-a019-d8005dbd4068"));
            m_guidDict.Add(NumberOfPoles, new Guid("4463a290-a891-4a10-8ca3-3b39060b89f8"));
            m_guidDict.Add(SymbolMirrored, new Guid("fad04d97-2311-48aa-8e42-9040660658c4"));
            m_guidDict.Add(BuslineNumber, new Guid("3e4b491b-6ac5-4e56-b2e0-d495b650308e"));
            m_guidDict.Add(BuslineComponentNumber, new Guid("bc97e1bd-0f58-4d78-bd40-7ef0f08d049a"));
            m_guidDict.Add(BuslineContactNumber, new Guid("685cc8ac-2e89-4ae6-bbb9-466b8d393b82"));
            m_guidDict.Add(Dividers, new Guid("08658fdd-d3cb-49fa-9cb1-0d51fe1662b4"));
            m_guidDict.Add(DividerSetting, new Guid("bbbbdaa1-94e8-4576-85f5-ccd66fb542cd"));
            m_guidDict.Add(Lid, new Guid("3b2944c2-d8ba-4834-9587-62900631d80b"));
            m_guidDict.Add(Perforation, new Guid("07279db7-b929-4722-a0e1-47e17adbf464"));
            m_guidDict.Add(FunctionKeep, new Guid("3c29e3c6-5421-4234-9e4b-a5d8e75fc108"));
            // D1 to B1 are added under lowercase strings such as "d1", so a lookup with the text
            // "D1" misses this entry and goes to baseLess; passing the property value avoids that.
            m_guidDict.Add(D1, new Guid("ab13482b-d353-44b3-b88c-7fcaf5593e7a"));
            m_guidDict.Add(D2, new Guid("e2fef4a4-02fe-4c48-bb10-6de256bb1920"));
            m_guidDict.Add(H1, new Guid("8fb0f68a-bc4d-442e-982e-7a1e136614ee"));
            m_guidDict.Add(H2, new Guid("aa72353d-f0a3-4352-b940-450db778ace6"));
            m_guidDict.Add(H3, new Guid("2aeceb8f-6a1a-4903-8e3c-e7a0cd8df0c1"));
            m_guidDict.Add(H4, new Guid("1fce8010-8641-436f-95b5-506092fd05ee"));
            m_guidDict.Add(B1, new Guid("fd2e33b3-b9fe-4458-8fbb-776ef17e577e"));
            m_guidDict.Add(Temperature, new Guid("554172a2-eaa7-4077-a48a-762fc39cff81"));
            m_guidDict.Add(PrePressure_HVAC, new Guid("bfed2905-1fc7-4be8-91a6-5a979faa9214"));
            m_guidDict.Add(PressureLoss_HVAC, new Guid("94862999-c7ba-4135-ab8b-3a09016635a2"));
            m_guidDict.Add(Velocity_HVAC, new Guid("ba7a5d7b-f3fe-46f5-9d82-b4bf150877b9"));
            m_guidDict.Add(DesignTemperature, new Guid("d3c72151-3d91-4a63-99b3-629562439d41"));
            m_guidDict.Add(HeatLoss, new Guid("5dc9a9a4-bd38-468a-8e5d-2dc699a15b80"));
            m_guidDict.Add(VentilationLoss, new Guid("1fa1aac2-5fec-413b-b8aa-b52875b29b51"));
            m_guidDict.Add(HeatGain, new Guid("e6bd88d0-a82b-4f51-9551-ab1ed380e4e3"));
            m_guidDict.Add(TypeOfTap, new Guid("ef0dbebb-68c7-425b-850e-281b7c860f67"));
            m_guidDict.Add(TEKW, new Guid("199118e0-22a1-42e3-aecd-c29342903e98"));
            m_guidDict.Add(TEWW, new Guid("e271aa08-702b-4252-bc24-2f1a672cff25"));
            m_guidDict.Add(SEKW, new Guid("5d85e642-f7c6-4216-ac62-b3d3351c8497"));
            m_guidDict.Add(ConstantVolume, new Guid("0268cf7b-982c-44ff-b709-09198d4c10e6"));
            m_guidDict.Add(PrePressure_Tap, new Guid("55af8651-656d-48fc-bbd6-2ffbbe23ce87"));
            m_guidDict.Add(PressureLoss_Piping, new Guid("92d99ee3-b0b3-49b4-b0fd-03508223a2f6"));
            m_guidDict.Add(Velocity_Piping, new Guid("a2dc09d0-0474-4305-a66a-3c83618b1e7a"));
            m_guidDict.Add(LimitDiamHeight, new Guid("aaf6d52e-98f4-4f4c-8204-c02a6fe6b783"));
            m_guidDict.Add(LimitWidth, new Guid("de900073-e523-4f82-b806-3a05c5ec6203"));
            m_guidDict.Add(LimitSignDiamHeight, new Guid("0450b718-a845-4337-9540-2197a59b885f"));
            m_guidDict.Add(LimitSignWidth, new Guid("45e9e0c4-583b-441c-a402-ec554cd59abd"));
            m_guidDict.Add(LimitVelocityMax, new Guid("a16c9bc8-1ef0-4d99-95cb-1ea399924e7f"));
        }

        /// <summary>
        /// Returns the GUID for a shared parameter name, looking first in the fixed table and
        /// otherwise asking baseLess.
        /// </summary>
        public static Guid GetParameterGUID(string parameterName)
        {
            Guid guid = Guid.Empty;

            // Fills the table on first use, and again whenever it has been left empty.
            if (m_guidDict == null ||
                m_guidDict.Count.Equals(0))
            {
                // After this call the table holds 76 entries: 27 literal names and 49 property
                // names.
                FillGuidDictionary();
            }

            // Names not in the table are passed on to baseLess, so an unknown name is not an error
            // here.
            if (!m_guidDict.ContainsKey(parameterName))
            {
                // use guidStore for request
                return baseLess.GetGuidForParam(parameterName);
            }
            else
            {
                // Reached only when ContainsKey succeeded, so the indexer cannot throw
                // KeyNotFoundException; for example "d1" returns the GUID added for D1, while "D1"
                // takes the baseLess branch. A null name never gets here, because ContainsKey
                // throws ArgumentNullException first.
                return m_guidDict[parameterName];
            }
        }

        #region "Parameter names"
        /// <summary>
        /// Each property returns the literal parameter name used as a dictionary key and as the
        /// parameter name in the model.
        /// </summary>
        public static string FixtureCode { get { return "armatuurcode"; } }
        /// <summary>
        /// The returned strings are used verbatim as keys, including spaces as in "voedende kast"
        /// and underscores as in "schijnbaar_vermogen_L1".
        /// </summary>
        public static string SwitchCode { get { return "schakelcode"; } }
        public static string SupplyPanel { get { return "voedende kast"; } }
        public static string SupplyGroup { get { return "voedende groep"; } }
        public static string Destination { get { return "bestemming"; } }
        public static string ElectricalPower { get { return "elektrisch vermogen"; } }
        public static string ApparentPower { get { return "schijnbaar_vermogen"; } }
        public static string ApparentPower_L1 { get { return "schijnbaar_vermogen_L1"; } }
        public static string ApparentPower_L2 { get { return "schijnbaar_vermogen_L2"; } }
        public static string ApparentPower_L3 { get { return "schijnbaar_vermogen_L3"; } }
        public static string NumberOfPoles { get { return "aantal_polen"; } }
        public static string LoadClassification { get { return "vermogensclassificatie"; } }
        public static string SymbolMirrored { get { return "symbool_gespiegeld"; } }
        public static string BuslineNumber { get { return "buslijn_nummer"; } }
        public static string BuslineComponentNumber { get { return "buslijn_componentnummer"; } }
        public static string BuslineContactNumber { get { return "buslijn_contactnummer"; } }
        public static string Dividers { get { return "aantal_schotten"; } }
        public static string FunctionKeep { get { return "functiebehoud"; } }
        public static string Lid { get { return "deksel"; } }
        public static string Perforation { get { return "geperforeerd"; } }
        public static string DividerSetting { get { return "schot verdeling"; } }
        /// <summary>
        /// From here to ChangeDescriptionDrawing the names are not added by FillGuidDictionary, so
        /// GetParameterGUID passes them to baseLess.
        /// </summary>
        public static string LastChangeCharacter { get { return "laatste_wijzigingsletter"; } }
        public static string LastChangeDate { get { return "laatste_wijzigingsdatum"; } }
        public static string LastChangeInitials { get { return "laatste_wijzigingsinitialen"; } }
        public static string LastChangeDescription { get { return "laatste_wijzigingsomschrijving"; } }
        public static string ChangeCharacterDrawing { get { return "wijz_letter_teklijst"; } }
        public static string ChangeDateDrawing { get { return "wijz_datum_teklijst"; } }
        public static string ChangeInitialsDrawing { get { return "wijz_initialen_teklijst"; } }
        public static string ChangeDescriptionDrawing { get { return "wijz_omschrijving_teklijst"; } }
        public static string D1 { get { return "d1"; } }
        public static string D2 { get { return "d2"; } }
        public static string H1 { get { return "h1"; } }
        public static string H2 { get { return "h2"; } }
        public static string H3 { get { return "h3"; } }
        public static string H4 { get { return "h4"; } }
        public static string B1 { get { return "b1"; } }
        public static string Temperature { get { return "temperatuur"; } }
        /// <summary>
        /// The property name and the string differ here too: PrePressure_HVAC returns
        /// "statisch_drukverlies", and that string is the key FillGuidDictionary registers for it.
        /// </summary>
        public static string PrePressure_HVAC { get { return "statisch_drukverlies"; } }
        public static string PressureLoss_HVAC { get { return "drukverlies_hvac"; } }
        public static string Velocity_HVAC { get { return "snelheid_hvac"; } }
        public static string DesignTemperature { get { return "ontwerptemperatuur"; } }
        public static string HeatLoss { get { return "warmteverlies"; } }
        public static string VentilationLoss { get { return "ventilatieverlies"; } }
        /// <summary>
        /// Unlike its neighbours this name starts with a capital letter, and lookups are
        /// case-sensitive.
        /// </summary>
        public static string HeatGain { get { return "Opwarmtoeslag"; } }
        public static string TypeOfTap { get { return "type_tappunt"; } }
        /// <summary>
        /// Capitals inside the string, as in "tapeenheden_TE_kw", are part of the key and must be
        /// kept when a caller passes the text directly.
        /// </summary>
        public static string TEKW { get { return "tapeenheden_TE_kw"; } }
        public static string TEWW { get { return "tapeenheden_TE_ww"; } }
        public static string SEKW { get { return "spoeleenheden_SE_kw"; } }
        public static string ConstantVolume { get { return "constant_volume"; } }
        public static string PrePressure_Tap { get { return "gebruiksdruk_tappunt"; } }
        public static string PressureLoss_Piping { get { return "drukverlies_piping"; } }
        public static string Velocity_Piping { get { return "snelheid_piping"; } }
        /// <summary>
        /// These Limit names return the property's own name, so for them the property name and the
        /// key coincide, unlike LimitVelocityMax below.
        /// </summary>
        public static string LimitDiamHeight { get { return "LimitDiamHeight"; } }
        public static string LimitWidth { get { return "LimitWidth"; } }
        public static string LimitSignDiamHeight { get { return "LimitSignDiamHeight"; } }
        public static string LimitSignWidth { get { return "LimitSignWidth"; } }
        /// <summary>
        /// The property name and the returned string differ here, so searches for
        /// "LimitVelocityMax" will not find the stored name.
        /// </summary>
        public static string LimitVelocityMax { get { return "LimitSnelheidMax"; } }
        #endregion "Parameter names"
    }
}
