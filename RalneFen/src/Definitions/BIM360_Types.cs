/*
 * Plain data classes describe BIM360 equipment, issues, projects, documents and the records
 * attached to them. Every value sits in a public auto-property, and the classes have no logic
 * beyond their constructors. The types nest: equipment and issues carry lists of document
 * references, attachments, comments, signatures and custom field values, an issue may carry a
 * pushpin that in turn carries a viewpoint, and a project carries filters whose conditions sit in
 * a further list. Property names are lowercase with underscores, so any name-based mapping of
 * outside data onto these classes sees exactly those names. Dates, sizes and counts are kept as
 * strings and are never parsed here. Only BIM360_Equipment, BIM360_IssueObject and BIM360_Projects
 * create their lists up front; every other list property starts as null.
 */
using System;
using System.Collections.Generic;

namespace RalneFen.Definitions
{
    /// <summary>
    /// Equipment record whose constructor creates its ten list properties empty, while its strings
    /// start as null and its two flags as false.
    /// </summary>
    public class BIM360_Equipment
    {
        public List<BIM360_Document_Reference> document_references { get; set; }
        /// <summary>
        /// Dates such as this one stay strings, so comparing or sorting them by time means parsing
        /// them first.
        /// </summary>
        public string waranty_start_date { get; set; }
        public string equipment_id { get; set; }
        public List<BIM360_Uri_Reference> uri_references { get; set; }
        public bool deleted { get; set; }
        public string bim_file_id { get; set; }
        public string parent_id { get; set; }
        public string equipment_status_id { get; set; }
        public string created_by { get; set; }
        public List<BIM360_Attachment> attachments { get; set; }
        public List<BIM360_Comment> comments { get; set; }
        public string source { get; set; }
        public string bim_object_identifier { get; set; }
        public string area_id { get; set; }
        public string expected_life { get; set; }
        public List<BIM360_Checklist> checklists { get; set; }
        public List<BIM360_Audit> audits { get; set; }
        public List<BIM360_Signature> signatures { get; set; }
        public string equipment_type_id { get; set; }
        public string purchase_order { get; set; }
        /// <summary>
        /// The same BIM360_Checklist type serves both checklists and completed_checklists, so the
        /// list an item sits in is the only thing here that tells the two kinds apart.
        /// </summary>
        public List<BIM360_Checklist> completed_checklists { get; set; }
        public string submittal { get; set; }
        public string serial_number { get; set; }
        public List<BIM360_CustomFieldValue> custom_field_values { get; set; }
        public string barcode { get; set; }
        public string tag_number { get; set; }
        public List<BIM360_Document_Folder_Reference> document_folder_references { get; set; }
        public string updated_at { get; set; }
        public string description { get; set; }
        public string purchase_date { get; set; }
        public string asset_identifier { get; set; }
        public string name { get; set; }
        public bool downloaded { get; set; }
        public string created_at { get; set; }
        public string warranty_end_date { get; set; }
        public string install_date { get; set; }

        /// <summary>
        /// Because every list is created here, code can call Add on a fresh instance or iterate it
        /// without a null check; a setter can still replace any list with null afterwards.
        /// </summary>
        public BIM360_Equipment()
        {
            document_references = new List<BIM360_Document_Reference>();
            uri_references = new List<BIM360_Uri_Reference>();
            attachments = new List<BIM360_Attachment>();
            comments = new List<BIM360_Comment>();
            checklists = new List<BIM360_Checklist>();
            audits = new List<BIM360_Audit>();
            signatures = new List<BIM360_Signature>();
            completed_checklists = new List<BIM360_Checklist>();
            custom_field_values = new List<BIM360_CustomFieldValue>();
            document_folder_references = new List<BIM360_Document_Folder_Reference>();
        }
    }

    /// <summary>
    /// Wrapper around a list of issues, created empty so a fresh wrapper reports zero issues rather
    /// than null.
    /// </summary>
    public class BIM360_IssueObject
    {
        public List<BIM360_Issue> issues { get; set; }
        public BIM360_IssueObject()
        {
            issues = new List<BIM360_Issue>();
        }
    }

    /// <summary>
    /// Viewpoint attached to a pushpin; its double properties read 0 until set, so an unset value
    /// and a real zero look the same.
    /// </summary>
    public class BIM360_FbiViewpoint
    {
        public double lz { get; set; }
        public string fbi_pushpin_id { get; set; }
        public double ey { get; set; }
        public string document_id { get; set; }
        public double ez { get; set; }
        public string updated_at { get; set; }
        public string project_id { get; set; }
        public double lx { get; set; }
        public string name { get; set; }
        public string path { get; set; }
        public string id { get; set; }
        public string created_at { get; set; }
        public double ly { get; set; }
        public double ex { get; set; }
        public BIM360_FbiViewpoint() { }
    }

    /// <summary>
    /// Pushpin tied to an issue and a document; it holds both the viewpoint object and a separate
    /// fbi_viewpoint_id string, and nothing here keeps the two in agreement.
    /// </summary>
    public class BIM360_FbiPushpin
    {
        public double nx { get; set; }
        public string user_id { get; set; }
        public double y { get; set; }
        public string issue_id { get; set; }
        
        public double nz { get; set; }
        public double z { get; set; }
        public double x { get; set; }
        public string document_id { get; set; }
        public BIM360_FbiViewpoint fbi_viewpoint { get; set; }
        public string updated_at { get; set; }
        public string project_id { get; set; }
        public double ny { get; set; }
        public string id { get; set; }
        public string created_at { get; set; }
        public string fbi_viewpoint_id { get; set; }
        public BIM360_FbiPushpin()
        {

        }
    }

    /// <summary>
    /// Issue record whose constructor, unlike BIM360_Equipment's, creates no lists:
    /// document_references, comments, attachments and the other list properties stay null until
    /// assigned and need a null check before use.
    /// </summary>
    public class BIM360_Issue
    {
        public string root_cause_id { get; set; }
        public string commented_at { get; set; }
        public List<BIM360_Document_Reference> document_references { get; set; }
        public string master_format_id { get; set; }
        /// <summary>
        /// The @ prefix lets the C# keyword void serve as a property name; through reflection the
        /// property's name is plain void.
        /// </summary>
        public bool @void { get; set; }
        public string spec_ref { get; set; }
        public string status { get; set; }
        public BIM360_FbiPushpin fbi_pushpin { get; set; }
        public List<BIM360_Uri_Reference> uri_references { get; set; }
        public List<BIM360_Signature> signatures { get; set; }
        public string issue_type_id { get; set; }
        public string method { get; set; }
        public string creator_role_name { get; set; }
        public string currency { get; set; }
        /// <summary>
        /// Costs, quantities and similar values are typed object, so they hold whatever is
        /// assigned, boxed numbers and strings alike, and a reader must check the runtime type
        /// before converting.
        /// </summary>
        public object total_cost { get; set; }
        public object bare_equipment_cost { get; set; }
        public string created_by { get; set; }
        public string issue_type { get; set; }
        public List<BIM360_Comment> comments { get; set; }
        public List<BIM360_Attachment> attachments { get; set; }
        public string release { get; set; }
        public bool backcharge { get; set; }
        public string area_id { get; set; }
        public string source_id { get; set; }
        public string issue_id { get; set; }
        public object daily_output { get; set; }
        public string company_id { get; set; }
        public string full_description { get; set; }
        public string cost_type { get; set; }
        public string parent_source_type { get; set; }
        public string tags { get; set; }
        public string status_changed_at { get; set; }
        /// <summary>
        /// has_pushpin is a separate flag; nothing here sets it from whether fbi_pushpin or pushpin
        /// is null.
        /// </summary>
        public bool has_pushpin { get; set; }
        public string crew { get; set; }
        public string unit { get; set; }
        public object quantity { get; set; }
        public string creator_company_id { get; set; }
        public string source_type { get; set; }
        public List<BIM360_CustomFieldValue> custom_field_values { get; set; }
        public object bare_labor_cost { get; set; }
        public List<BIM360_Document_Folder_Reference> document_folder_references { get; set; }
        public object group_id { get; set; }
        public string postal_prefix { get; set; }
        public bool clarification_needed { get; set; }
        public string updated_at { get; set; }
        public string description { get; set; }
        /// <summary>
        /// Typed object and distinct from the typed fbi_pushpin property above; the two are never
        /// linked here.
        /// </summary>
        public object pushpin { get; set; }
        public object backcharge_cost { get; set; }
        public string due_date { get; set; }
        public string identifier { get; set; }
        public object labor_hours { get; set; }
        public string parent_source_id { get; set; }
        public string location_detail { get; set; }
        public string closed_at { get; set; }
        public string created_from { get; set; }
        public object cost_with_op { get; set; }
        public object bare_material_cost { get; set; }
        public string created_at { get; set; }
        public string priority { get; set; }

        /// <summary>
        /// Every property starts at its default: null for strings, objects and lists, false for
        /// flags.
        /// </summary>
        public BIM360_Issue() { }
    }

    /// <summary>
    /// Login result with a title, message and ticket; String and string name the same type, so
    /// these behave like every other string property here.
    /// </summary>
    public class BIM360_Login
    {
        public String title { get; set; }
        public String message { get; set; }
        public String ticket { get; set; }

        public BIM360_Login() { }
    }

    /// <summary>
    /// Project collection whose property is named Projects, with a capital letter unlike the names
    /// elsewhere; the constructor creates its list empty.
    /// </summary>
    public class BIM360_Projects
    {
        public List<BIM360_Project> Projects { get; set; }
        public BIM360_Projects()
        {
            Projects = new List<BIM360_Project>();
        }
    }

    /// <summary>
    /// Project settings record whose four list properties, filters, permissions, issue_filters and
    /// document_paths, are left null by the constructor.
    /// </summary>
    public class BIM360_Project
    {
        /// <summary>
        /// A single string rather than a list, like roles on BIM360_Filter.
        /// </summary>
        public string user_roles { get; set; }
        public string issue_workflow_rule { get; set; }
        public bool is_trial { get; set; }
        public bool always_allow_attachments { get; set; }
        public List<BIM360_Filter> filters { get; set; }
        public string user_company_id { get; set; }
        public List<BIM360_Permission> permissions { get; set; }
        public bool is_active { get; set; }
        public string brand_color { get; set; }
        public bool lock_closed_checklists { get; set; }
        public List<BIM360_Issue_Filter> issue_filters { get; set; }
        public bool is_sub { get; set; }
        public bool lock_closed_tasks { get; set; }
        public List<BIM360_Document_Path> document_paths { get; set; }
        public string default_issue_due_date { get; set; }
        public string name { get; set; }
        public string project_id { get; set; }
        public bool task_edit_by_assignee_only { get; set; }
        public string brand { get; set; }
        public bool needs_duns { get; set; }

        public BIM360_Project() { }
    }

    /// <summary>
    /// Saved filter whose conditions list stays null until assigned. position is held as text, so
    /// any numeric ordering needs parsing first; compared as strings, "10" comes before "9".
    /// </summary>
    public class BIM360_Filter
    {
        public string container { get; set; }
        public string roles { get; set; }
        public string position { get; set; }
        public string created_by { get; set; }
        public List<BIM360_Filter_Condition> conditions { get; set; }
        public string updated_at { get; set; }
        public string name { get; set; }
        public string created_at { get; set; }

        public BIM360_Filter() { }
    }

    /// <summary>
    /// Pairs a permission with a realm, both as plain strings.
    /// </summary>
    public class BIM360_Permission
    {
        public string permission { get; set; }
        public string realm { get; set; }

        public BIM360_Permission() { }
    }

    public class BIM360_Issue_Filter
    {
        public string issue_filter_id { get; set; }
        public string updated_at { get; set; }
        public string name { get; set; }

        public BIM360_Issue_Filter() { }
    }

    /// <summary>
    /// count and dir_size are strings, so totals need parsing first: "3" + "4" with the + operator
    /// gives "34", not 7.
    /// </summary>
    public class BIM360_Document_Path
    {
        public string count { get; set; }
        public string dir_size { get; set; }
        public string path { get; set; }

        public BIM360_Document_Path() { }
    }

    /// <summary>
    /// One condition of a filter, with its sort settings, operation and target; values is a single
    /// string, not a collection.
    /// </summary>
    public class BIM360_Filter_Condition
    {
        public string sort_direction { get; set; }
        public string sort_field { get; set; }
        public string operation { get; set; }
        public string identifier { get; set; }
        public string values { get; set; }

        public BIM360_Filter_Condition() { }

    }

    /// <summary>
    /// Value of a custom field, stored as text whatever the field's kind and linked to its
    /// definition and its container only through the id and container_type strings.
    /// </summary>
    public class BIM360_CustomFieldValue
    {
        public string container_id { get; set; }
        public string value { get; set; }
        public string custom_field_definition_id { get; set; }
        public string custom_field_value_id { get; set; }
        public string updated_at { get; set; }
        public string created_at { get; set; }
        public string container_type { get; set; }

        public BIM360_CustomFieldValue() { }

    }

    /// <summary>
    /// Document reference used for areas; unlike BIM360_Document_Reference it embeds the full
    /// BIM360_Document under document, which stays null until set.
    /// </summary>
    public class BIM360_Area_Document_Reference
    {
        public string vv_img_timestamp { get; set; }
        public string user_id { get; set; }
        public string container_id { get; set; }
        public string user_email { get; set; }
        public string num_pages { get; set; }
        public string tags { get; set; }
        public string document_id { get; set; }
        public string thumb_image_name { get; set; }
        public string caption { get; set; }
        public string markup { get; set; }
        public string composite_image_names { get; set; }
        public string updated_at { get; set; }
        public string reporting_img_timestamp { get; set; }
        public string path { get; set; }
        public string id { get; set; }
        public string vela_viewer_image_names { get; set; }
        public string created_at { get; set; }
        public string container_type { get; set; }
        public BIM360_Document document { get; set; }
        public BIM360_Area_Document_Reference() { }
    }

    /// <summary>
    /// Document metadata; height, width, size, num_pages and revision_count are all strings, so
    /// numeric checks on them need parsing.
    /// </summary>
    public class BIM360_Document
    {
        public string parent_id { get; set; }
        public string fcreate_date { get; set; }
        public string fmod_date { get; set; }
        public string revision_count { get; set; }
        public string num_pages { get; set; }
        public string tags { get; set; }
        public string document_id { get; set; }
        public string thumb_image_name { get; set; }
        public string caption { get; set; }
        public string height { get; set; }
        public string composite_image_names { get; set; }
        public string updated_at { get; set; }
        public string width { get; set; }
        public string size { get; set; }
        public string content_type { get; set; }
        public string filename { get; set; }
        public string base_revision_id { get; set; }
        public string revision_position { get; set; }
        public string path { get; set; }
        public string vela_viewer_image_names { get; set; }
        public string created_at { get; set; }

        public BIM360_Document() { }

    }

    /// <summary>
    /// Reference to a document from an equipment or issue record; markup is typed object here but
    /// string on BIM360_Attachment, so code handling both needs a conversion.
    /// </summary>
    public class BIM360_Document_Reference
    {
        public string id { get; set; }
        public string document_id { get; set; }
        public bool deleted { get; set; }
        public string num_pages { get; set; }
        public string container_type { get; set; }
        public string container_id { get; set; }
        public string content_type { get; set; }
        public object markup { get; set; }
        public string caption { get; set; }
        public string tags { get; set; }

        public BIM360_Document_Reference() { }

    }

    /// <summary>
    /// Has no properties, so an instance carries no data; from a uri_references list only the
    /// number of entries can be read.
    /// </summary>
    public class BIM360_Uri_Reference
    {
        public BIM360_Uri_Reference() { }
    }

    /// <summary>
    /// Attachment metadata in which sizes and file dates are strings; deleted defaults to false, so
    /// a fresh instance counts as present.
    /// </summary>
    public class BIM360_Attachment
    {
        public string id { get; set; }
        public bool deleted { get; set; }
        public string width { get; set; }
        public string height { get; set; }
        public string num_pages { get; set; }
        public string size { get; set; }
        public string filename { get; set; }
        public string container_type { get; set; }
        public string container_id { get; set; }
        public string content_type { get; set; }
        public string fcreate_date { get; set; }
        public string fmod_date { get; set; }
        public string markup { get; set; }
        public string caption { get; set; }
        public string tags { get; set; }

        public BIM360_Attachment() { }
    }

    /// <summary>
    /// Comment linked to the object it belongs to through the object_id string.
    /// </summary>
    public class BIM360_Comment
    {
        public string id { get; set; }
        public string comment_text { get; set; }
        public string object_id { get; set; }
        public string created_at { get; set; }

        public BIM360_Comment() { }
    }

    /// <summary>
    /// Checklist entry; deleted defaults to false, so a checklist counts as present unless the flag
    /// is set.
    /// </summary>
    public class BIM360_Checklist
    {
        public string completed_checklist_id { get; set; }
        public string checklist_template_id { get; set; }
        public string checklist_type { get; set; }
        public string identifier { get; set; }
        public string name { get; set; }
        public string description { get; set; }
        public string created_by { get; set; }
        public string phase { get; set; }
        public string priority { get; set; }
        public string status { get; set; }
        public string tags { get; set; }
        public string created_at { get; set; }
        public string updated_at { get; set; }
        public bool deleted { get; set; }

        public BIM360_Checklist() { }
    }

    /// <summary>
    /// No properties; an audits list can only record how many entries it holds.
    /// </summary>
    public class BIM360_Audit
    {
        public BIM360_Audit() { }
    }

    /// <summary>
    /// Signature stored like a file, with name, content type, size and dimensions as strings, and
    /// tied to a custom field definition through custom_field_definition_id.
    /// </summary>
    public class BIM360_Signature
    {
        public string id { get; set; }
        public bool deleted { get; set; }
        public string custom_field_definition_id { get; set; }
        public string container_id { get; set; }
        public string container_type { get; set; }
        public string filename { get; set; }
        public string content_type { get; set; }
        public string size { get; set; }
        public string width { get; set; }
        public string height { get; set; }

        public BIM360_Signature() { }
    }

    /// <summary>
    /// No properties, so entries in document_folder_references carry no data of their own.
    /// </summary>
    public class BIM360_Document_Folder_Reference
    {
        public BIM360_Document_Folder_Reference() { }
    }
}
