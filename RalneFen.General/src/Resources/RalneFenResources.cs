/*
 * Exposes named, read-only string properties that each fetch one localized text entry by key, so
 * callers write RalneFenResources.SomeName instead of passing key strings around. Every getter
 * follows the same path: it calls ResourceManager.GetString with a key spelled exactly like the
 * property and with the shared resourceCulture value, and returns whatever that call yields.
 * Nothing is cached in these getters, so each read performs a fresh lookup and reflects whatever
 * resourceCulture holds at that moment. The class is partial, and these getters rely on the
 * ResourceManager and resourceCulture members the class declares. The only link between a property
 * and its text is the literal key string.
 */
namespace RalneFen.General.Resources {
    public partial class RalneFenResources {
        
        /// <summary>
        /// Every property in this class is static and has only a getter, so callers read text
        /// without creating an instance and can never assign to it. The getter is the single place
        /// where this entry's key is named.
        /// </summary>
        public static string MessageExchangeFileWrongVersion {
            get {
                // GetString takes the key and the shared resourceCulture. With the framework
                // ResourceManager, a null culture means the calling thread's current UI culture.
                // Otherwise it searches that culture, then its parent cultures, then the neutral
                // resources; for example nl-NL, then nl, then neutral, stopping at the first
                // resource set that contains the key.
                return ResourceManager.GetString("MessageExchangeFileWrongVersion", resourceCulture);
            }
        }
        
        public static string MessageExportingRVT {
            get {
                // The key literal must match an entry name in the resources exactly. The property
                // name only mirrors it, so editing this literal alone silently points the property
                // at a different or absent entry, while renaming the property leaves the lookup
                // intact.
                return ResourceManager.GetString("MessageExportingRVT", resourceCulture);
            }
        }
        
        public static string MessageFamiliesToUpload {
            get {
                // When no resource set in the fallback chain contains this key, GetString returns
                // null instead of throwing. A misspelled or removed key therefore shows up as a
                // null string wherever the value is used, not as an error here.
                return ResourceManager.GetString("MessageFamiliesToUpload", resourceCulture);
            }
        }
        
        public static string MessageFamilyProject {
            get {
                // No value is stored between reads. If resourceCulture changes between two reads
                // of this property, the second read returns the text for the new culture, and each
                // read repeats the full lookup.
                return ResourceManager.GetString("MessageFamilyProject", resourceCulture);
            }
        }
        
        /// <summary>
        /// MessageFileNotFound and MessageSelectedFileCouldNotBeRead are separate keys. Each is
        /// resolved on its own, so translating or editing one entry never changes what the other
        /// returns.
        /// </summary>
        public static string MessageFileNotFound {
            get {
                return ResourceManager.GetString("MessageFileNotFound", resourceCulture);
            }
        }
        
        /// <summary>
        /// MessageFindingSolution and MessageSolvingSolution differ only by one word in the key.
        /// They are two independent entries, so each needs its own translation in every localized
        /// resource set.
        /// </summary>
        public static string MessageFindingSolution {
            get {
                return ResourceManager.GetString("MessageFindingSolution", resourceCulture);
            }
        }
        
        /// <summary>
        /// MessageFunctionFailed, MessageFunctionPartiallySucceeded and MessageFunctionSucceeded
        /// are three unrelated lookups. Nothing here chooses among them by outcome; whichever
        /// property is read decides which text comes back.
        /// </summary>
        public static string MessageFunctionFailed {
            get {
                return ResourceManager.GetString("MessageFunctionFailed", resourceCulture);
            }
        }
        
        /// <summary>
        /// A culture that defines MessageFunctionSucceeded but not this key still returns this
        /// entry's text, but it comes from a parent or neutral resource set. Mixed-language output
        /// can therefore appear when only some keys are translated.
        /// </summary>
        public static string MessageFunctionPartiallySucceeded {
            get {
                return ResourceManager.GetString("MessageFunctionPartiallySucceeded", resourceCulture);
            }
        }
        
        /// <summary>
        /// The returned string is the raw entry text. No formatting arguments are applied here, so
        /// any placeholders in the entry reach the caller unfilled.
        /// </summary>
        public static string MessageFunctionSucceeded {
            get {
                return ResourceManager.GetString("MessageFunctionSucceeded", resourceCulture);
            }
        }
        
        public static string MessageGettingData {
            get {
                return ResourceManager.GetString("MessageGettingData", resourceCulture);
            }
        }
        
        /// <summary>
        /// MessageGroupCompleted and MessageGroupsCompleted are separate singular and plural keys.
        /// No count is examined in these getters, so picking the right form for a given number of
        /// groups happens wherever the property is read.
        /// </summary>
        public static string MessageGroupCompleted {
            get {
                return ResourceManager.GetString("MessageGroupCompleted", resourceCulture);
            }
        }
        
        /// <summary>
        /// This plural key differs from MessageGroupCompleted by a single letter. Because key
        /// matching is exact, dropping that letter in the literal would return the singular text
        /// instead.
        /// </summary>
        public static string MessageGroupsCompleted {
            get {
                return ResourceManager.GetString("MessageGroupsCompleted", resourceCulture);
            }
        }
        
        /// <summary>
        /// MessageHeaderDeleteLayout and MessageHeaderDeleteRange are independent keys. Each
        /// header-style key is looked up on its own and is never derived from a related body key.
        /// </summary>
        public static string MessageHeaderDeleteLayout {
            get {
                return ResourceManager.GetString("MessageHeaderDeleteLayout", resourceCulture);
            }
        }
        
        /// <summary>
        /// A culture can define this header but not a matching body text, or the other way round.
        /// The missing entry then falls back to the neutral resources on its own.
        /// </summary>
        public static string MessageHeaderDeleteRange {
            get {
                return ResourceManager.GetString("MessageHeaderDeleteRange", resourceCulture);
            }
        }
        
        /// <summary>
        /// MessageHeaderDuplicate is a header key with no body key of the same base name among
        /// these properties.
        /// </summary>
        public static string MessageHeaderDuplicate {
            get {
                return ResourceManager.GetString("MessageHeaderDuplicate", resourceCulture);
            }
        }
        
        /// <summary>
        /// MessageHeaderNewLayoutName and MessageNewLayoutName are two different keys, one with and
        /// one without the Header segment. Reading one never yields the other's text.
        /// </summary>
        public static string MessageHeaderNewLayoutName {
            get {
                return ResourceManager.GetString("MessageHeaderNewLayoutName", resourceCulture);
            }
        }
        
        /// <summary>
        /// MessageHeaderNoGroup and MessageNoGroup are separate entries that share a base name.
        /// Each needs its own translation.
        /// </summary>
        public static string MessageHeaderNoGroup {
            get {
                return ResourceManager.GetString("MessageHeaderNoGroup", resourceCulture);
            }
        }
        
        /// <summary>
        /// MessageHeaderNoSelection, MessageNoSelection and msgNoSelection are three distinct keys
        /// that differ in prefix and casing. Each resolves to its own entry, so changing one leaves
        /// the other two untouched.
        /// </summary>
        public static string MessageHeaderNoSelection {
            get {
                return ResourceManager.GetString("MessageHeaderNoSelection", resourceCulture);
            }
        }
        
        /// <summary>
        /// MessageHeaderNoTB pairs by name with MessageNoTB, yet the two lookups stay fully
        /// independent. The odd TB segment is part of both key literals exactly as written.
        /// </summary>
        public static string MessageHeaderNoTB {
            get {
                return ResourceManager.GetString("MessageHeaderNoTB", resourceCulture);
            }
        }
        
        /// <summary>
        /// MessageHeaderOverwriteLayout and MessageHeaderOverwriteRange correspond by name to
        /// MessageOverwriteLayout and MessageOverwriteRange. All four are resolved separately.
        /// </summary>
        public static string MessageHeaderOverwriteLayout {
            get {
                return ResourceManager.GetString("MessageHeaderOverwriteLayout", resourceCulture);
            }
        }
        
        public static string MessageHeaderOverwriteRange {
            get {
                return ResourceManager.GetString("MessageHeaderOverwriteRange", resourceCulture);
            }
        }
        
        /// <summary>
        /// MessageHeaderSPF and MessageNoSPF both carry the SPF segment in upper case. Entry names
        /// are matched case-sensitively by default, so the literal's casing has to stay as written.
        /// </summary>
        public static string MessageHeaderSPF {
            get {
                return ResourceManager.GetString("MessageHeaderSPF", resourceCulture);
            }
        }
        
        /// <summary>
        /// MessageHeaderWrongSelection and MessageWrongSelection form another header and body pair
        /// by name only. Nothing ties their lookups together.
        /// </summary>
        public static string MessageHeaderWrongSelection {
            get {
                return ResourceManager.GetString("MessageHeaderWrongSelection", resourceCulture);
            }
        }
        
        public static string MessageItemActionSucceeded {
            get {
                return ResourceManager.GetString("MessageItemActionSucceeded", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key contains Wasnt with no apostrophe. The literal and the resource entry name must
        /// agree on that spelling, or the getter returns null.
        /// </summary>
        public static string MessageItemWasntFound {
            get {
                return ResourceManager.GetString("MessageItemWasntFound", resourceCulture);
            }
        }
        
        /// <summary>
        /// The property type is string, so this getter only returns message text. It does not read
        /// or check any settings file itself.
        /// </summary>
        public static string MessageKeyNotFoundInSettingsFile {
            get {
                return ResourceManager.GetString("MessageKeyNotFoundInSettingsFile", resourceCulture);
            }
        }
        
        /// <summary>
        /// This getter returns text only; it evaluates no expiry, license or network state. The
        /// same holds for MessageLockedOut, MessageNoLicense and MessageNoNetwork.
        /// </summary>
        public static string MessageLocalExpired {
            get {
                return ResourceManager.GetString("MessageLocalExpired", resourceCulture);
            }
        }
        
        public static string MessageLockedOut {
            get {
                return ResourceManager.GetString("MessageLockedOut", resourceCulture);
            }
        }
        
        /// <summary>
        /// The entry is read synchronously on each access, so the lookup cost is paid every time
        /// this property is read.
        /// </summary>
        public static string MessageLongTime {
            get {
                return ResourceManager.GetString("MessageLongTime", resourceCulture);
            }
        }
        
        /// <summary>
        /// MessageMajor and MessageMajor1 are distinct keys. The trailing digit is part of the key,
        /// not an index or an alternate form that the lookup resolves on its own.
        /// </summary>
        public static string MessageMajor {
            get {
                return ResourceManager.GetString("MessageMajor", resourceCulture);
            }
        }
        
        /// <summary>
        /// Reading MessageMajor1 never falls back to MessageMajor. If this key is missing, the
        /// result is null even when MessageMajor exists.
        /// </summary>
        public static string MessageMajor1 {
            get {
                return ResourceManager.GetString("MessageMajor1", resourceCulture);
            }
        }
        
        /// <summary>
        /// MessageMinor and MessageMinor1 follow the same split as the Major pair: two separate
        /// entries with no automatic link.
        /// </summary>
        public static string MessageMinor {
            get {
                return ResourceManager.GetString("MessageMinor", resourceCulture);
            }
        }
        
        public static string MessageMinor1 {
            get {
                return ResourceManager.GetString("MessageMinor1", resourceCulture);
            }
        }
        
        /// <summary>
        /// MessageMissingData and MessageTitleMissingData are separate keys. A title and a body can
        /// differ by culture if only one of them has been translated.
        /// </summary>
        public static string MessageMissingData {
            get {
                return ResourceManager.GetString("MessageMissingData", resourceCulture);
            }
        }
        
        public static string MessageMissingStandard {
            get {
                return ResourceManager.GetString("MessageMissingStandard", resourceCulture);
            }
        }
        
        public static string MessageNewLayoutName {
            get {
                return ResourceManager.GetString("MessageNewLayoutName", resourceCulture);
            }
        }
        
        /// <summary>
        /// MessageNewName and MessageNewLayoutName are unrelated keys despite the shared words.
        /// Each is fetched on its own.
        /// </summary>
        public static string MessageNewName {
            get {
                return ResourceManager.GetString("MessageNewName", resourceCulture);
            }
        }
        
        /// <summary>
        /// Long keys such as this one are matched character for character. A small typo in the
        /// literal yields null rather than the closest match.
        /// </summary>
        public static string MessageNoCategoriesFoundInParameter {
            get {
                return ResourceManager.GetString("MessageNoCategoriesFoundInParameter", resourceCulture);
            }
        }
        
        public static string MessageNoChangePermissions {
            get {
                return ResourceManager.GetString("MessageNoChangePermissions", resourceCulture);
            }
        }
        
        public static string MessageNoCheckSet {
            get {
                return ResourceManager.GetString("MessageNoCheckSet", resourceCulture);
            }
        }
        
        /// <summary>
        /// MessageNoElementsSelected, MessageNoRowSelected and MessageNoRuleSetSelected are three
        /// independent entries. These getters perform no selection checks themselves.
        /// </summary>
        public static string MessageNoElementsSelected {
            get {
                return ResourceManager.GetString("MessageNoElementsSelected", resourceCulture);
            }
        }
        
        public static string MessageNoGroup {
            get {
                return ResourceManager.GetString("MessageNoGroup", resourceCulture);
            }
        }
        
        public static string MessageNoLicense {
            get {
                return ResourceManager.GetString("MessageNoLicense", resourceCulture);
            }
        }
        
        public static string MessageNoNetwork {
            get {
                return ResourceManager.GetString("MessageNoNetwork", resourceCulture);
            }
        }
        
        public static string MessageNoPermissionToChangeBaseline {
            get {
                return ResourceManager.GetString("MessageNoPermissionToChangeBaseline", resourceCulture);
            }
        }
        
        /// <summary>
        /// MessageNoProductAssociatedUser and MessageNoValidProductAssociatedUser differ only by
        /// the Valid segment. They are separate lookups and return different entries.
        /// </summary>
        public static string MessageNoProductAssociatedUser {
            get {
                return ResourceManager.GetString("MessageNoProductAssociatedUser", resourceCulture);
            }
        }
        
        public static string MessageNoReleaseNotes {
            get {
                return ResourceManager.GetString("MessageNoReleaseNotes", resourceCulture);
            }
        }
        
        /// <summary>
        /// Each of these properties triggers its own GetString call. Reading several of them in a
        /// row costs several lookups, with no batching.
        /// </summary>
        public static string MessageNoRowSelected {
            get {
                return ResourceManager.GetString("MessageNoRowSelected", resourceCulture);
            }
        }
        
        public static string MessageNoRuleSetSelected {
            get {
                return ResourceManager.GetString("MessageNoRuleSetSelected", resourceCulture);
            }
        }
        
        public static string MessageNoSelection {
            get {
                return ResourceManager.GetString("MessageNoSelection", resourceCulture);
            }
        }
        
        /// <summary>
        /// MessageNoSPF corresponds by name to MessageHeaderSPF, but the two are looked up
        /// separately.
        /// </summary>
        public static string MessageNoSPF {
            get {
                return ResourceManager.GetString("MessageNoSPF", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key keeps its abbreviations, Elem and IFC, exactly as written. Entry names must
        /// match that spelling.
        /// </summary>
        public static string MessageNotAllElemHaveIFC {
            get {
                return ResourceManager.GetString("MessageNotAllElemHaveIFC", resourceCulture);
            }
        }
        
        public static string MessageNoTarget {
            get {
                return ResourceManager.GetString("MessageNoTarget", resourceCulture);
            }
        }
        
        public static string MessageNoTB {
            get {
                return ResourceManager.GetString("MessageNoTB", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returning this text has no side effect. The getter only produces the string and raises
        /// no exception of its own.
        /// </summary>
        public static string MessageNotImplemented {
            get {
                return ResourceManager.GetString("MessageNotImplemented", resourceCulture);
            }
        }
        
        public static string MessageNoUpdate {
            get {
                return ResourceManager.GetString("MessageNoUpdate", resourceCulture);
            }
        }
        
        /// <summary>
        /// Because this key contains MessageNoProductAssociatedUser as part of its text, a careless
        /// search-and-replace on that key could alter this literal as well.
        /// </summary>
        public static string MessageNoValidProductAssociatedUser {
            get {
                return ResourceManager.GetString("MessageNoValidProductAssociatedUser", resourceCulture);
            }
        }
        
        public static string MessageOneOrMoreLicensesNotAvailable {
            get {
                return ResourceManager.GetString("MessageOneOrMoreLicensesNotAvailable", resourceCulture);
            }
        }
        
        /// <summary>
        /// MessageOverwriteExistingBaseline and MessageOverwriteExistingStandard are sibling keys.
        /// Each must exist in every culture that should show localized text for it.
        /// </summary>
        public static string MessageOverwriteExistingBaseline {
            get {
                return ResourceManager.GetString("MessageOverwriteExistingBaseline", resourceCulture);
            }
        }
        
        public static string MessageOverwriteExistingStandard {
            get {
                return ResourceManager.GetString("MessageOverwriteExistingStandard", resourceCulture);
            }
        }
        
        /// <summary>
        /// MessageOverwriteLayout and MessageOverwriteRange are the body-style counterparts by name
        /// of the two MessageHeaderOverwrite keys. All four are resolved on their own.
        /// </summary>
        public static string MessageOverwriteLayout {
            get {
                return ResourceManager.GetString("MessageOverwriteLayout", resourceCulture);
            }
        }
        
        public static string MessageOverwriteRange {
            get {
                return ResourceManager.GetString("MessageOverwriteRange", resourceCulture);
            }
        }
        
        public static string MessageParameterCannotBeReplaced {
            get {
                return ResourceManager.GetString("MessageParameterCannotBeReplaced", resourceCulture);
            }
        }
        
        /// <summary>
        /// MessageMajor, MessageMinor, MessagePatch and MessageRevision are four independent keys.
        /// Nothing in these getters combines them into one string.
        /// </summary>
        public static string MessagePatch {
            get {
                return ResourceManager.GetString("MessagePatch", resourceCulture);
            }
        }
        
        public static string MessageProcessCompleted {
            get {
                return ResourceManager.GetString("MessageProcessCompleted", resourceCulture);
            }
        }
        
        public static string MessageProjectNotSaved {
            get {
                return ResourceManager.GetString("MessageProjectNotSaved", resourceCulture);
            }
        }
        
        /// <summary>
        /// MessagePublishAborted and MessagePublishCompleted are separate outcome texts. The caller
        /// chooses which one to read.
        /// </summary>
        public static string MessagePublishAborted {
            get {
                return ResourceManager.GetString("MessagePublishAborted", resourceCulture);
            }
        }
        
        public static string MessagePublishCompleted {
            get {
                return ResourceManager.GetString("MessagePublishCompleted", resourceCulture);
            }
        }
        
        /// <summary>
        /// MessageReplacingSucceeded and msgReplacementSucceeded are different keys with different
        /// prefixes and wording, so they resolve to separate entries.
        /// </summary>
        public static string MessageReplacingSucceeded {
            get {
                return ResourceManager.GetString("MessageReplacingSucceeded", resourceCulture);
            }
        }
        
        public static string MessageRevision {
            get {
                return ResourceManager.GetString("MessageRevision", resourceCulture);
            }
        }
        
        /// <summary>
        /// MessageRibbonNoNetwork and MessageNoNetwork are distinct keys. Editing one text does not
        /// affect the other.
        /// </summary>
        public static string MessageRibbonNoNetwork {
            get {
                return ResourceManager.GetString("MessageRibbonNoNetwork", resourceCulture);
            }
        }
        
        /// <summary>
        /// MessageRulesCheckAborted and MessageRulesCheckCompleted form an aborted-and-completed
        /// pair of independent entries, like the Publish and Upload pairs.
        /// </summary>
        public static string MessageRulesCheckAborted {
            get {
                return ResourceManager.GetString("MessageRulesCheckAborted", resourceCulture);
            }
        }
        
        public static string MessageRulesCheckCompleted {
            get {
                return ResourceManager.GetString("MessageRulesCheckCompleted", resourceCulture);
            }
        }
        
        public static string MessageSelectedFileCouldNotBeRead {
            get {
                return ResourceManager.GetString("MessageSelectedFileCouldNotBeRead", resourceCulture);
            }
        }
        
        /// <summary>
        /// The returned text is static. It is not built from the current standard or rule set.
        /// </summary>
        public static string MessageSelectStandardAndRuleSet {
            get {
                return ResourceManager.GetString("MessageSelectStandardAndRuleSet", resourceCulture);
            }
        }
        
        /// <summary>
        /// MessageSharedParameterDefinition and MessageSharedParameterGroup are separate keys that
        /// share a prefix.
        /// </summary>
        public static string MessageSharedParameterDefinition {
            get {
                return ResourceManager.GetString("MessageSharedParameterDefinition", resourceCulture);
            }
        }
        
        public static string MessageSharedParameterGroup {
            get {
                return ResourceManager.GetString("MessageSharedParameterGroup", resourceCulture);
            }
        }
        
        public static string MessageSolvingSolution {
            get {
                return ResourceManager.GetString("MessageSolvingSolution", resourceCulture);
            }
        }
        
        /// <summary>
        /// MessageSureAddParameters, MessageSureChangeParameterGroups and
        /// MessageSureReplaceParameters are three question-style keys. Reading them only returns
        /// text; nothing here asks for or records an answer.
        /// </summary>
        public static string MessageSureAddParameters {
            get {
                return ResourceManager.GetString("MessageSureAddParameters", resourceCulture);
            }
        }
        
        public static string MessageSureChangeParameterGroups {
            get {
                return ResourceManager.GetString("MessageSureChangeParameterGroups", resourceCulture);
            }
        }
        
        public static string MessageSureReplaceParameters {
            get {
                return ResourceManager.GetString("MessageSureReplaceParameters", resourceCulture);
            }
        }
        
        public static string MessageSyncCompleted {
            get {
                return ResourceManager.GetString("MessageSyncCompleted", resourceCulture);
            }
        }
        
        /// <summary>
        /// Keys starting with MessageTitle are looked up exactly like every other key. The prefix
        /// is just part of the literal and has no special handling.
        /// </summary>
        public static string MessageTitleActionAborted {
            get {
                return ResourceManager.GetString("MessageTitleActionAborted", resourceCulture);
            }
        }
        
        public static string MessageTitleDeleteCredentials {
            get {
                return ResourceManager.GetString("MessageTitleDeleteCredentials", resourceCulture);
            }
        }
        
        /// <summary>
        /// MessageTitleFamilyProject and MessageFamilyProject are a title and body pair by name,
        /// with independent lookups.
        /// </summary>
        public static string MessageTitleFamilyProject {
            get {
                return ResourceManager.GetString("MessageTitleFamilyProject", resourceCulture);
            }
        }
        
        public static string MessageTitleMissingData {
            get {
                return ResourceManager.GetString("MessageTitleMissingData", resourceCulture);
            }
        }
        
        /// <summary>
        /// MessageTitleOverwrite is one title key, while several overwrite body keys exist. Nothing
        /// here maps between them.
        /// </summary>
        public static string MessageTitleOverwrite {
            get {
                return ResourceManager.GetString("MessageTitleOverwrite", resourceCulture);
            }
        }
        
        /// <summary>
        /// MessageTitleUploadRFA and MessageUploadRFA both keep RFA in upper case. That casing has
        /// to match the entry names exactly.
        /// </summary>
        public static string MessageTitleUploadRFA {
            get {
                return ResourceManager.GetString("MessageTitleUploadRFA", resourceCulture);
            }
        }
        
        /// <summary>
        /// MessageUpdate, MessageNoUpdate and MessageUpToDate are three separate entries. These
        /// getters check no version and only return text.
        /// </summary>
        public static string MessageUpdate {
            get {
                return ResourceManager.GetString("MessageUpdate", resourceCulture);
            }
        }
        
        /// <summary>
        /// MessageUploadAborted and MessageUploadCompleted mirror the Publish pair as independent
        /// outcome texts.
        /// </summary>
        public static string MessageUploadAborted {
            get {
                return ResourceManager.GetString("MessageUploadAborted", resourceCulture);
            }
        }
        
        public static string MessageUploadCompleted {
            get {
                return ResourceManager.GetString("MessageUploadCompleted", resourceCulture);
            }
        }
        
        /// <summary>
        /// MessageUploadingIFC and MessageUploadingRVT differ only in their final segment, and each
        /// has its own entry.
        /// </summary>
        public static string MessageUploadingIFC {
            get {
                return ResourceManager.GetString("MessageUploadingIFC", resourceCulture);
            }
        }
        
        public static string MessageUploadingRVT {
            get {
                return ResourceManager.GetString("MessageUploadingRVT", resourceCulture);
            }
        }
        
        public static string MessageUploadRFA {
            get {
                return ResourceManager.GetString("MessageUploadRFA", resourceCulture);
            }
        }
        
        public static string MessageUpToDate {
            get {
                return ResourceManager.GetString("MessageUpToDate", resourceCulture);
            }
        }
        
        public static string MessageVaultFailed {
            get {
                return ResourceManager.GetString("MessageVaultFailed", resourceCulture);
            }
        }
        
        public static string MessageWrongFunction {
            get {
                return ResourceManager.GetString("MessageWrongFunction", resourceCulture);
            }
        }
        
        /// <summary>
        /// The getter returns only message text and handles no login data.
        /// </summary>
        public static string MessageWrongLoginData {
            get {
                return ResourceManager.GetString("MessageWrongLoginData", resourceCulture);
            }
        }
        
        public static string MessageWrongSelection {
            get {
                return ResourceManager.GetString("MessageWrongSelection", resourceCulture);
            }
        }
        
        /// <summary>
        /// Despite its name, this property's type is string, so it returns text and not a numeric
        /// length. Any number inside the entry would have to be parsed by whoever reads it.
        /// </summary>
        public static string MinimalLength {
            get {
                return ResourceManager.GetString("MinimalLength", resourceCulture);
            }
        }
        
        /// <summary>
        /// MinPoint is also a string property. It yields entry text, not coordinates.
        /// </summary>
        public static string MinPoint {
            get {
                return ResourceManager.GetString("MinPoint", resourceCulture);
            }
        }
        
        public static string Misc {
            get {
                return ResourceManager.GetString("Misc", resourceCulture);
            }
        }
        
        public static string MissingTypes {
            get {
                return ResourceManager.GetString("MissingTypes", resourceCulture);
            }
        }
        
        /// <summary>
        /// This key starts with a lowercase letter. Keys are matched case-sensitively by default,
        /// so capitalising the literal would miss the entry.
        /// </summary>
        public static string mnsMainMenu {
            get {
                return ResourceManager.GetString("mnsMainMenu", resourceCulture);
            }
        }
        
        public static string Model {
            get {
                return ResourceManager.GetString("Model", resourceCulture);
            }
        }
        
        public static string ModelExtents {
            get {
                return ResourceManager.GetString("ModelExtents", resourceCulture);
            }
        }
        
        public static string MoreInfoButton {
            get {
                return ResourceManager.GetString("MoreInfoButton", resourceCulture);
            }
        }
        
        public static string MoreInfoTooltip {
            get {
                return ResourceManager.GetString("MoreInfoTooltip", resourceCulture);
            }
        }
        
        public static string MoveDown {
            get {
                return ResourceManager.GetString("MoveDown", resourceCulture);
            }
        }
        
        public static string MoveUp {
            get {
                return ResourceManager.GetString("MoveUp", resourceCulture);
            }
        }
        
        public static string Moving {
            get {
                return ResourceManager.GetString("Moving", resourceCulture);
            }
        }
        
        /// <summary>
        /// The underscore is part of the key. msg_ElementsNotCounted and a key without the
        /// underscore would be two different entries.
        /// </summary>
        public static string msg_ElementsNotCounted {
            get {
                return ResourceManager.GetString("msg_ElementsNotCounted", resourceCulture);
            }
        }
        
        /// <summary>
        /// This is a second key using the msg_ prefix. The prefix has no meaning to the lookup
        /// beyond being part of the exact key text.
        /// </summary>
        public static string msg_PossibleIncorrectLoadDivision {
            get {
                return ResourceManager.GetString("msg_PossibleIncorrectLoadDivision", resourceCulture);
            }
        }
        
        public static string msgAddCircuitFailed {
            get {
                return ResourceManager.GetString("msgAddCircuitFailed", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key's wording is kept exactly as written. Renaming the entry in the resources
        /// without updating this literal makes the getter return null.
        /// </summary>
        public static string msgBlokschemaGeneratedOnDraftingView {
            get {
                return ResourceManager.GetString("msgBlokschemaGeneratedOnDraftingView", resourceCulture);
            }
        }
        
        public static string msgCheckSettings {
            get {
                return ResourceManager.GetString("msgCheckSettings", resourceCulture);
            }
        }
        
        public static string msgClipBoardEmpty {
            get {
                return ResourceManager.GetString("msgClipBoardEmpty", resourceCulture);
            }
        }
        
        /// <summary>
        /// msgCloseAndCancelSettings and msgCloseAndSaveSettings are sibling keys, each resolved
        /// separately.
        /// </summary>
        public static string msgCloseAndCancelSettings {
            get {
                return ResourceManager.GetString("msgCloseAndCancelSettings", resourceCulture);
            }
        }
        
        public static string msgCloseAndSaveSettings {
            get {
                return ResourceManager.GetString("msgCloseAndSaveSettings", resourceCulture);
            }
        }
        
        public static string msgCouldNotEraseESchemaGroup {
            get {
                return ResourceManager.GetString("msgCouldNotEraseESchemaGroup", resourceCulture);
            }
        }
        
        public static string msgDuplicatesOnNewDraftingView {
            get {
                return ResourceManager.GetString("msgDuplicatesOnNewDraftingView", resourceCulture);
            }
        }
        
        public static string msgDuplicatesReplacedOnDraftingView {
            get {
                return ResourceManager.GetString("msgDuplicatesReplacedOnDraftingView", resourceCulture);
            }
        }
        
        public static string msgEmptyTreeNodeLabel {
            get {
                return ResourceManager.GetString("msgEmptyTreeNodeLabel", resourceCulture);
            }
        }
        
        public static string msgGeneratingSelection {
            get {
                return ResourceManager.GetString("msgGeneratingSelection", resourceCulture);
            }
        }
        
        /// <summary>
        /// MsgHideElementsIsSlow starts with Msg while most neighbouring keys start with msg. Each
        /// literal must keep its own casing to match its entry.
        /// </summary>
        public static string MsgHideElementsIsSlow {
            get {
                return ResourceManager.GetString("MsgHideElementsIsSlow", resourceCulture);
            }
        }
        
        /// <summary>
        /// msgIncorrectNumberFormat only returns text. It does not validate any number.
        /// </summary>
        public static string msgIncorrectNumberFormat {
            get {
                return ResourceManager.GetString("msgIncorrectNumberFormat", resourceCulture);
            }
        }
        
        public static string msgInvalidTreeNodeLabel {
            get {
                return ResourceManager.GetString("msgInvalidTreeNodeLabel", resourceCulture);
            }
        }
        
        public static string msgInvalidValueEntered {
            get {
                return ResourceManager.GetString("msgInvalidValueEntered", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key is kept exactly as written, including the mixed-case segments.
        /// </summary>
        public static string msgIsFlexlineESchemaFile {
            get {
                return ResourceManager.GetString("msgIsFlexlineESchemaFile", resourceCulture);
            }
        }
        
        /// <summary>
        /// msgLoadTemplateFailed, msgTemplateFileNotOpened, msgTemplateOpened and
        /// msgTemplateSavedAs are four separate template-related keys.
        /// </summary>
        public static string msgLoadTemplateFailed {
            get {
                return ResourceManager.GetString("msgLoadTemplateFailed", resourceCulture);
            }
        }
        
        public static string msgMovePowerSupplyFailed {
            get {
                return ResourceManager.GetString("msgMovePowerSupplyFailed", resourceCulture);
            }
        }
        
        public static string msgMoveSubRailFailed {
            get {
                return ResourceManager.GetString("msgMoveSubRailFailed", resourceCulture);
            }
        }
        
        public static string msgNewDraftingViewCreated {
            get {
                return ResourceManager.GetString("msgNewDraftingViewCreated", resourceCulture);
            }
        }
        
        public static string msgNextSchemasAreGenerated {
            get {
                return ResourceManager.GetString("msgNextSchemasAreGenerated", resourceCulture);
            }
        }
        
        public static string msgNoESchemaGroupOnDraftingView {
            get {
                return ResourceManager.GetString("msgNoESchemaGroupOnDraftingView", resourceCulture);
            }
        }
        
        public static string msgNoInput {
            get {
                return ResourceManager.GetString("msgNoInput", resourceCulture);
            }
        }
        
        public static string msgNoSelection {
            get {
                return ResourceManager.GetString("msgNoSelection", resourceCulture);
            }
        }
        
        /// <summary>
        /// msgNote, msgNoteRemoveBuslines and msgNotAllFamiliesConverted share leading letters but
        /// are unrelated keys. Because matching is exact, no prefix matching occurs.
        /// </summary>
        public static string msgNotAllFamiliesConverted {
            get {
                return ResourceManager.GetString("msgNotAllFamiliesConverted", resourceCulture);
            }
        }
        
        public static string msgNote {
            get {
                return ResourceManager.GetString("msgNote", resourceCulture);
            }
        }
        
        /// <summary>
        /// msgNoTemplateCircuitProperties and msgNoTemplatePowerSupplyProperties differ only in
        /// their middle segment, and each maps to its own entry.
        /// </summary>
        public static string msgNoTemplateCircuitProperties {
            get {
                return ResourceManager.GetString("msgNoTemplateCircuitProperties", resourceCulture);
            }
        }
        
        public static string msgNoTemplatePowerSupplyProperties {
            get {
                return ResourceManager.GetString("msgNoTemplatePowerSupplyProperties", resourceCulture);
            }
        }
        
        public static string msgNoteRemoveBuslines {
            get {
                return ResourceManager.GetString("msgNoteRemoveBuslines", resourceCulture);
            }
        }
        
        public static string msgNumberExists {
            get {
                return ResourceManager.GetString("msgNumberExists", resourceCulture);
            }
        }
        
        public static string msgPanelDivisionReset {
            get {
                return ResourceManager.GetString("msgPanelDivisionReset", resourceCulture);
            }
        }
        
        public static string msgPanelMergeFailed {
            get {
                return ResourceManager.GetString("msgPanelMergeFailed", resourceCulture);
            }
        }
        
        public static string msgPanelNrOf {
            get {
                return ResourceManager.GetString("msgPanelNrOf", resourceCulture);
            }
        }
        
        public static string msgPanelOnDraftingView {
            get {
                return ResourceManager.GetString("msgPanelOnDraftingView", resourceCulture);
            }
        }
        
        public static string msgPanelScheduleFailed {
            get {
                return ResourceManager.GetString("msgPanelScheduleFailed", resourceCulture);
            }
        }
        
        public static string msgProjectOpened {
            get {
                return ResourceManager.GetString("msgProjectOpened", resourceCulture);
            }
        }
        
        public static string msgProjectSavedAs {
            get {
                return ResourceManager.GetString("msgProjectSavedAs", resourceCulture);
            }
        }
        
        /// <summary>
        /// The msgQuestion keys that follow are ordinary lookups. Each returns a prompt string and
        /// nothing more.
        /// </summary>
        public static string msgQuestionContinueAnyway {
            get {
                return ResourceManager.GetString("msgQuestionContinueAnyway", resourceCulture);
            }
        }
        
        public static string msgQuestionRemoveBusLine {
            get {
                return ResourceManager.GetString("msgQuestionRemoveBusLine", resourceCulture);
            }
        }
        
        public static string msgQuestionRemoveCircuit {
            get {
                return ResourceManager.GetString("msgQuestionRemoveCircuit", resourceCulture);
            }
        }
        
        public static string msgQuestionRemovePowerSupply {
            get {
                return ResourceManager.GetString("msgQuestionRemovePowerSupply", resourceCulture);
            }
        }
        
        public static string msgQuestionRemoveSubRail {
            get {
                return ResourceManager.GetString("msgQuestionRemoveSubRail", resourceCulture);
            }
        }
        
        public static string msgQuestionReplaceContent {
            get {
                return ResourceManager.GetString("msgQuestionReplaceContent", resourceCulture);
            }
        }
        
        /// <summary>
        /// This key extends msgQuestionReplaceContent with extra segments, yet it is looked up as a
        /// completely separate entry.
        /// </summary>
        public static string msgQuestionReplaceContentAllCheckedCircuits {
            get {
                return ResourceManager.GetString("msgQuestionReplaceContentAllCheckedCircuits", resourceCulture);
            }
        }
        
        public static string msgReplacementSucceeded {
            get {
                return ResourceManager.GetString("msgReplacementSucceeded", resourceCulture);
            }
        }
        
        public static string msgResetDefaultFamilySettings {
            get {
                return ResourceManager.GetString("msgResetDefaultFamilySettings", resourceCulture);
            }
        }
        
        public static string msgResetDefaultNodeFile {
            get {
                return ResourceManager.GetString("msgResetDefaultNodeFile", resourceCulture);
            }
        }
        
        /// <summary>
        /// MsgRevisionsFailed and MsgRevisionsProcessed use the capitalised Msg prefix. That casing
        /// must be preserved in both the literals and the resource entry names.
        /// </summary>
        public static string MsgRevisionsFailed {
            get {
                return ResourceManager.GetString("MsgRevisionsFailed", resourceCulture);
            }
        }
        
        public static string MsgRevisionsProcessed {
            get {
                return ResourceManager.GetString("MsgRevisionsProcessed", resourceCulture);
            }
        }
        
        /// <summary>
        /// msgSaveSettings, msgSaving and msgSettingsSaved are three distinct keys with similar
        /// wording.
        /// </summary>
        public static string msgSaveSettings {
            get {
                return ResourceManager.GetString("msgSaveSettings", resourceCulture);
            }
        }
        
        public static string msgSaving {
            get {
                return ResourceManager.GetString("msgSaving", resourceCulture);
            }
        }
        
        public static string msgSchemaAllPanelsGenerated {
            get {
                return ResourceManager.GetString("msgSchemaAllPanelsGenerated", resourceCulture);
            }
        }
        
        public static string msgSchemaCreatedOnNewView {
            get {
                return ResourceManager.GetString("msgSchemaCreatedOnNewView", resourceCulture);
            }
        }
        
        public static string msgSchemaGeneratedNow {
            get {
                return ResourceManager.GetString("msgSchemaGeneratedNow", resourceCulture);
            }
        }
        
        public static string msgSchemaGeneratedOnDraftingView {
            get {
                return ResourceManager.GetString("msgSchemaGeneratedOnDraftingView", resourceCulture);
            }
        }
        
        public static string msgSettingsFileError {
            get {
                return ResourceManager.GetString("msgSettingsFileError", resourceCulture);
            }
        }
        
        public static string msgSettingsReadOnly {
            get {
                return ResourceManager.GetString("msgSettingsReadOnly", resourceCulture);
            }
        }
        
        public static string msgSettingsSaved {
            get {
                return ResourceManager.GetString("msgSettingsSaved", resourceCulture);
            }
        }
        
        /// <summary>
        /// This is another key with the capitalised Msg prefix, matched with its exact casing.
        /// </summary>
        public static string MsgSpaceSourceOnlyWithin {
            get {
                return ResourceManager.GetString("MsgSpaceSourceOnlyWithin", resourceCulture);
            }
        }
        
        public static string msgSystemDefaultsUsed {
            get {
                return ResourceManager.GetString("msgSystemDefaultsUsed", resourceCulture);
            }
        }
        
        public static string msgTemplateFileNotOpened {
            get {
                return ResourceManager.GetString("msgTemplateFileNotOpened", resourceCulture);
            }
        }
        
        public static string msgTemplateOpened {
            get {
                return ResourceManager.GetString("msgTemplateOpened", resourceCulture);
            }
        }
        
        public static string msgTemplateSavedAs {
            get {
                return ResourceManager.GetString("msgTemplateSavedAs", resourceCulture);
            }
        }
        
        public static string msgUpdateCommand {
            get {
                return ResourceManager.GetString("msgUpdateCommand", resourceCulture);
            }
        }
        
        public static string msgUpdateFinished {
            get {
                return ResourceManager.GetString("msgUpdateFinished", resourceCulture);
            }
        }
        
        public static string msgViewAlreadyExists {
            get {
                return ResourceManager.GetString("msgViewAlreadyExists", resourceCulture);
            }
        }
        
        public static string msgWrongClipBoardType {
            get {
                return ResourceManager.GetString("msgWrongClipBoardType", resourceCulture);
            }
        }
        
        /// <summary>
        /// Multiple, MultipleItem, MultipleSection and MultipleTooltip are separate entries. A
        /// shared prefix never makes one lookup return another's text.
        /// </summary>
        public static string Multiple {
            get {
                return ResourceManager.GetString("Multiple", resourceCulture);
            }
        }
        
        public static string MultipleElementsOnSheet {
            get {
                return ResourceManager.GetString("MultipleElementsOnSheet", resourceCulture);
            }
        }
        
        public static string MultipleItem {
            get {
                return ResourceManager.GetString("MultipleItem", resourceCulture);
            }
        }
        
        public static string MultipleOpenConnectorsInSelectionError {
            get {
                return ResourceManager.GetString("MultipleOpenConnectorsInSelectionError", resourceCulture);
            }
        }
        
        public static string MultipleOriginsInView {
            get {
                return ResourceManager.GetString("MultipleOriginsInView", resourceCulture);
            }
        }
        
        public static string MultipleSection {
            get {
                return ResourceManager.GetString("MultipleSection", resourceCulture);
            }
        }
        
        public static string MultipleStartPointsInSelectionError {
            get {
                return ResourceManager.GetString("MultipleStartPointsInSelectionError", resourceCulture);
            }
        }
        
        public static string MultipleTooltip {
            get {
                return ResourceManager.GetString("MultipleTooltip", resourceCulture);
            }
        }
        
        public static string N {
            get {
                return ResourceManager.GetString("N", resourceCulture);
            }
        }
        
        /// <summary>
        /// Name and Name1 are two keys; the digit makes the second one distinct. Reading Name1
        /// never falls back to Name.
        /// </summary>
        public static string Name {
            get {
                return ResourceManager.GetString("Name", resourceCulture);
            }
        }
        
        public static string Name1 {
            get {
                return ResourceManager.GetString("Name1", resourceCulture);
            }
        }
        
        public static string NameForMarker {
            get {
                return ResourceManager.GetString("NameForMarker", resourceCulture);
            }
        }
        
        /// <summary>
        /// Nee and No are separate keys, so each resolves to its own entry independently.
        /// </summary>
        public static string Nee {
            get {
                return ResourceManager.GetString("Nee", resourceCulture);
            }
        }
        
        /// <summary>
        /// NegativeSlope, NegativeSlopeInMm and NegativeSlopeInMMPerMFromRotationPoint are three
        /// keys whose Mm and MM casing differs. Each literal must match its entry exactly.
        /// </summary>
        public static string NegativeSlope {
            get {
                return ResourceManager.GetString("NegativeSlope", resourceCulture);
            }
        }
        
        public static string NegativeSlopeInMm {
            get {
                return ResourceManager.GetString("NegativeSlopeInMm", resourceCulture);
            }
        }
        
        public static string NegativeSlopeInMMPerMFromRotationPoint {
            get {
                return ResourceManager.GetString("NegativeSlopeInMMPerMFromRotationPoint", resourceCulture);
            }
        }
        
        /// <summary>
        /// New, NewItem, NewSheet and Nieuw are unrelated keys, each fetched on its own.
        /// </summary>
        public static string New {
            get {
                return ResourceManager.GetString("New", resourceCulture);
            }
        }
        
        public static string Newer {
            get {
                return ResourceManager.GetString("Newer", resourceCulture);
            }
        }
        
        public static string NewItem {
            get {
                return ResourceManager.GetString("NewItem", resourceCulture);
            }
        }
        
        public static string NewSheet {
            get {
                return ResourceManager.GetString("NewSheet", resourceCulture);
            }
        }
        
        public static string NietGegenereerd {
            get {
                return ResourceManager.GetString("NietGegenereerd", resourceCulture);
            }
        }
        
        public static string NietsSelecteren {
            get {
                return ResourceManager.GetString("NietsSelecteren", resourceCulture);
            }
        }
        
        public static string Nieuw {
            get {
                return ResourceManager.GetString("Nieuw", resourceCulture);
            }
        }
        
        public static string NieuweSparing {
            get {
                return ResourceManager.GetString("NieuweSparing", resourceCulture);
            }
        }
        
        public static string No {
            get {
                return ResourceManager.GetString("No", resourceCulture);
            }
        }
        
        public static string No2UnconnectedInSelection {
            get {
                return ResourceManager.GetString("No2UnconnectedInSelection", resourceCulture);
            }
        }
        
        public static string NoAction {
            get {
                return ResourceManager.GetString("NoAction", resourceCulture);
            }
        }
        
        public static string NoConfigurationForFamily {
            get {
                return ResourceManager.GetString("NoConfigurationForFamily", resourceCulture);
            }
        }
        
        public static string NoCreateFamilyDocument {
            get {
                return ResourceManager.GetString("NoCreateFamilyDocument", resourceCulture);
            }
        }
        
        public static string NoDataInSelectedNode {
            get {
                return ResourceManager.GetString("NoDataInSelectedNode", resourceCulture);
            }
        }
        
        public static string NoElementsDistributed {
            get {
                return ResourceManager.GetString("NoElementsDistributed", resourceCulture);
            }
        }
        
        public static string NoEmptyValue {
            get {
                return ResourceManager.GetString("NoEmptyValue", resourceCulture);
            }
        }
        
        /// <summary>
        /// The underscore inside this key is literal. The entry name must contain it at the same
        /// position.
        /// </summary>
        public static string NoExistingLayoutFileFoundForName_Item {
            get {
                return ResourceManager.GetString("NoExistingLayoutFileFoundForName_Item", resourceCulture);
            }
        }
        
        public static string NoFamilyFoundFor {
            get {
                return ResourceManager.GetString("NoFamilyFoundFor", resourceCulture);
            }
        }
        
        public static string NoForNext {
            get {
                return ResourceManager.GetString("NoForNext", resourceCulture);
            }
        }
        
        public static string NoFoundationBeamSelected {
            get {
                return ResourceManager.GetString("NoFoundationBeamSelected", resourceCulture);
            }
        }
        
        public static string NoGridsInViewError {
            get {
                return ResourceManager.GetString("NoGridsInViewError", resourceCulture);
            }
        }
        
        public static string NoHorizontalConnector {
            get {
                return ResourceManager.GetString("NoHorizontalConnector", resourceCulture);
            }
        }
        
        public static string NoItemSelected {
            get {
                return ResourceManager.GetString("NoItemSelected", resourceCulture);
            }
        }
        
        public static string NoLayoutSelection {
            get {
                return ResourceManager.GetString("NoLayoutSelection", resourceCulture);
            }
        }
        
        /// <summary>
        /// Every property in this class follows the same pattern. A new property needs a matching
        /// entry in the resources, or it returns null.
        /// </summary>
        public static string NoMatchingConnectionMethods {
            get {
                return ResourceManager.GetString("NoMatchingConnectionMethods", resourceCulture);
            }
        }
    }
}
