/*
 * Manages the questions of one survey, which is picked by the activeid query-string value. Rows
 * bound into GridView1 get popup links for setting up options on list-type questions. Edit rows
 * have their two checkboxes set from stored 0/1 values, and SqlDataSource1_Updating reads those
 * checkboxes back into the update command. InsertButton_Click runs one SQL batch that numbers the
 * new question one past the survey's highest id and refuses the insert once that id is above 29.
 * On success it rebinds the grid.
 */
using System;
using System.Data;
using System.Web.UI.WebControls;
using System.Web;
using System.Data.SqlClient;

namespace helpdesk.helpdesk
{
public partial class Step_Survey_1 : System.Web.UI.Page
{
    /// <summary>
    /// Filled from the query string on every request, postbacks included; null when the parameter
    /// is absent.
    /// </summary>
    public string activeid = "";
    protected void Page_Load(object sender, EventArgs e)
    {
        activeid = Request.QueryString["activeid"];
        // The next-step panel is hidden only on the first request, and only when op=edit.
        if (this.Page.IsPostBack == false && Request.QueryString["op"]=="edit") // 支持用户修改
        {
            pnl_next.Visible = false;
        }
    }

    protected void GridView1_SelectedIndexChanged(object sender, EventArgs e)
    {

    }
    /// <summary>
    /// For data rows, adds popup links based on the row's question type; for rows in edit mode,
    /// sets the checkboxes from the bound values.
    /// </summary>
    protected void GridView1_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            GridViewRow gvr = e.Row;
            Label lbl_types = gvr.FindControl("lbl_types") as Label;
            Label popup = (Label)(gvr.FindControl("popup"));
            Label types = (Label)(gvr.FindControl("types"));
            Label id = (Label)(gvr.FindControl("id"));
            Label aid = (Label)(gvr.FindControl("activeid"));

            // The type test ignores case and surrounding spaces, so " CheckBoxList " matches; only
            // these four types get the options link.
            if (types.Text.ToUpper().Trim() == "RADIOBUTTONLIST" || types.Text.ToUpper().Trim() == "CHECKBOXLIST"
                || types.Text.ToUpper().Trim() == "DROPDOWNLIST"
                || types.Text.ToUpper().Trim() == "GROUPOPTION"
                )
            {
                // The question id and survey id come from labels inside the row and are placed in
                // the popup URL.
                popup.Text = "   <a href=\"#\" onclick=\"openPop('items.aspx?id=" + id.Text + "&activeid=" + aid.Text + "', '设定问题选项'); return false; \" style='color:Maroon'>设定问题选项</a>";

                // 设定分值
                if (types.Text.ToUpper().Trim() == "GROUPOPTION")
                {
                    // GroupOption rows also get a score link, keyed by autoid read from the bound
                    // DataRowView rather than from a label.
                    popup.Text += " <a href=\"#\" onclick=\"openPop('CoinAndText.aspx?autoid=" + ((DataRowView)e.Row.DataItem)["autoid"] + "','设定分值与文本'); return false; \" style='color:Maroon'>分值与范围</a>";
                }
            }

        }
        // RowState is a flag set, so an alternating row being edited also matches this test.
        if ((e.Row.RowState & DataControlRowState.Edit) != 0)
        {
            DataRowView drvw = e.Row.DataItem as DataRowView;
           CheckBox cb_mustfilled= (CheckBox)(e.Row.FindControl("cb2_mustfilled"));

           CheckBox cb_issinglerow = (CheckBox)(e.Row.FindControl("cb2_issinglerow"));

           // Only the exact string "1" checks the box; 0, empty or DBNull leave it unchecked.
           cb_mustfilled.Checked = (drvw["mustfilled"].ToString() == "1" ? true : false);
           cb_issinglerow.Checked= (drvw["IsSingleRow"].ToString() == "1" ? true : false);


        }
    }

    /// <summary>
    /// Copies the edit row's checkbox and type-list values into the update command just before it
    /// runs; if the checkbox isn't found, the parameters keep their bound values.
    /// </summary>
    protected void SqlDataSource1_Updating(object sender, SqlDataSourceCommandEventArgs e)
    {

        GridViewRow gvr = GridView1.Rows[GridView1.EditIndex];
        CheckBox cb_mustfilled = (CheckBox)(gvr.FindControl("cb2_mustfilled"));

        CheckBox cb_issinglerow = (CheckBox)(gvr.FindControl("cb2_issinglerow"));
        DropDownList ddl_typesname = (DropDownList)(gvr.FindControl("itemtype"));
        if (cb_mustfilled != null)
        {
            e.Command.Parameters["@mustfilled"].Value = (cb_mustfilled.Checked == true ? 1 : 0);
            e.Command.Parameters["@issinglerow"].Value = (cb_issinglerow.Checked == true ? 1 : 0);
            // The type list's display text, not its value, is stored as typesname.
            e.Command.Parameters["@typesname"].Value = ddl_typesname.SelectedItem.Text;
        }
    }
    protected void InsertButton_Click(object sender, EventArgs e)
    {




        // SelectedIndex -1 means no question type was chosen.
        if (itemtype.SelectedIndex == -1)
        {
            Helper.Result(this, "请选择问题类型"); return;
        }

        // @cid starts at the highest id for the survey, or 0 when none exist, so the first
        // question gets id 1. If it is above 29 the batch returns -1 and inserts nothing;
        // otherwise, for example, a maximum of 7 gives id 8. GroupOption forces mustfilled and
        // issinglerow to 1, whatever the checkboxes say.
        string sql = @"
        declare @cid int  
        select @cid=max(id) from Survery_subjects where activeid=@activeid   
         if(@cid is null)
          set @cid=0

         if(@cid>29)
         begin
           select -1
           return
         end 
   
        begin 
        if(@types='GroupOption')
        begin
         INSERT INTO [Survery_subjects] ([subject], [types], [id],activeid,mustfilled,typesname,col, issinglerow,bad,[mid],good,coin) 
        VALUES (@subject, @types, @cid+1,@activeid,1,@typesname,@col,1,@bad,@mid,@good,@coin ) 
        end
        else
        begin
        INSERT INTO [Survery_subjects] ([subject], [types], [id],activeid,mustfilled,typesname,col, issinglerow,bad,[mid],good,coin) 
        VALUES (@subject, @types, @cid+1,@activeid,@mustfilled,@typesname,@col,@issinglerow,@bad,@mid,@good,@coin ) 
        end

        end
       select 1
  ";

        // Checkboxes map to 1/0; @types takes the selected item's value while @typesname and @coin
        // take item text.
        SqlParameter[] paras = new SqlParameter[]
            {
                new SqlParameter("@issinglerow",this.cb_issinglerow.Checked?1:0),
                new SqlParameter("@mustfilled",this.cb_mustfilled.Checked?1:0),
                new SqlParameter("@typesname",itemtype.SelectedItem.Text),
                new SqlParameter("@col",txt_col.Text),
                new SqlParameter("@bad",bad.Text),
                new SqlParameter("@mid",mid.Text),
                new SqlParameter("@good",good.Text),
                new SqlParameter("@types",itemtype.SelectedItem.Value),
                new SqlParameter("@coin",coin.SelectedItem.Text),
                new SqlParameter("@activeid",Request.QueryString["activeid"]),
                new SqlParameter("@subject",subjectTextBox.Text)};

        object result = DBHelper.Instance.ExeScalar(sql, paras);

        // The batch returns 1 after inserting and -1 when the id limit was reached.
        if (int.Parse(result.ToString()) == -1)
        { Helper.Result(this, "ID不能够超过30"); return; }

        // Rebinding shows the newly inserted row.
        this.GridView1.DataBind();
    }
    protected void InsertCancelButton_Click(object sender, EventArgs e)
    {

    }
}
}
