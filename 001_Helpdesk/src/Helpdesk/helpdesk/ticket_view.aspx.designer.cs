namespace helpdesk.helpdesk
{
    public partial class Ticket_view
    {
        protected global::System.Web.UI.ScriptManager ScriptManager1;
        protected global::System.Web.UI.WebControls.Label lbl_note;
        protected global::System.Web.UI.WebControls.HiddenField hf_isclose;
        protected global::System.Web.UI.WebControls.Button btnclose;
        protected global::System.Web.UI.WebControls.Button btndelete;
        protected global::System.Web.UI.WebControls.Button btnsolvedclose;
        protected global::System.Web.UI.WebControls.Button btnedit;
        protected global::System.Web.UI.WebControls.Label lbl_title;
        protected global::System.Web.UI.WebControls.Label lbl_contactname;
        protected global::System.Web.UI.WebControls.Label lbl_contactdept;
        protected global::System.Web.UI.WebControls.Label lbl_contactemail;
        protected global::System.Web.UI.WebControls.Label lbl_contacttel;
        protected global::System.Web.UI.WebControls.Label lbl_contents;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl txtNewComment;
        protected global::System.Web.UI.WebControls.Button btnreply;
        protected global::System.Web.UI.WebControls.Repeater rpt_reply;
        protected global::System.Web.UI.UpdatePanel UpdatePanel1;
        protected global::System.Web.UI.WebControls.Panel pnl_normal;
        protected global::System.Web.UI.WebControls.Label lbl_category1;
        protected global::System.Web.UI.WebControls.Label lbl_category2;
        protected global::System.Web.UI.WebControls.Label lbl_category3;
        protected global::System.Web.UI.WebControls.Button btnchangecat;
        protected global::System.Web.UI.WebControls.Panel pnl_edit;
        protected global::System.Web.UI.WebControls.DropDownList ddl_category1;
        protected global::System.Web.UI.WebControls.DropDownList ddl_category2;
        protected global::System.Web.UI.WebControls.DropDownList ddl_category3;
        protected global::System.Web.UI.WebControls.Button btn_save;
        protected global::System.Web.UI.WebControls.HyperLink hl_username;
        protected global::System.Web.UI.UpdatePanel UpdatePanel2;
        protected global::System.Web.UI.WebControls.DropDownList ddl_priority;
        protected global::System.Web.UI.WebControls.Label lbl_createdate;
        protected global::System.Web.UI.UpdatePanel UpdatePanel3;
        protected global::System.Web.UI.WebControls.DropDownList ddl_status;
        protected global::System.Web.UI.WebControls.Label lbl_id;
        protected global::System.Web.UI.UpdatePanel UpdatePanel4;
        protected global::System.Web.UI.WebControls.DropDownList ddl_method;
        protected global::System.Web.UI.HtmlControls.HtmlTableRow tr_count1;
        protected global::System.Web.UI.WebControls.PlaceHolder pl_1;
        protected global::System.Web.UI.WebControls.PlaceHolder pl_2;
        protected global::System.Web.UI.WebControls.TextBox txt_hour;
        protected global::System.Web.UI.WebControls.PlaceHolder pl_3;
        protected global::System.Web.UI.WebControls.TextBox txt_hours3;
        protected global::System.Web.UI.WebControls.Button btnok3;
        protected global::System.Web.UI.WebControls.Label lb_lastreply;
        protected global::System.Web.UI.WebControls.Label lbl_close;
        protected global::System.Web.UI.WebControls.Label lbl_pcname;
        protected global::System.Web.UI.WebControls.Label lbl_mainboardserialno;
        protected global::System.Web.UI.WebControls.Label lbl_mainboardmanufacturer;
        protected global::System.Web.UI.WebControls.Label lbl_assettag;
        protected global::System.Web.UI.WebControls.Label lbl_serial;
        protected global::System.Web.UI.WebControls.Label lbl_ip;
        protected global::System.Web.UI.WebControls.Label lbl_os;
        protected global::System.Web.UI.WebControls.Label lbl_ie;
        protected global::System.Web.UI.WebControls.Label lbl_bit32;
    }
}
