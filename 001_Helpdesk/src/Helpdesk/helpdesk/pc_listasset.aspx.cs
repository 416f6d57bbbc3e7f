/*
 * Lists asset records in gv_list and deletes the checked ones. Each load marks entry 5 of the PC
 * navigation, and the first load binds the asset-type list. Delete collects the checked ids,
 * removes those helpdesk_pc_asset rows, writes a log entry and rebinds the grid.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Helpdesk.BLL;

namespace helpdesk.helpdesk
{
    public partial class Pc_listasset : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            ContentPlaceHolder ph = (ContentPlaceHolder)Master.Master.FindControl("ContentPlaceHolder1");
            PCNav pcnav = ph.FindControl("Pc1") as PCNav;
            pcnav.CurrentIndex = 5;
            if (!this.Page.IsPostBack)
            {
                Helpdesk.BLL.PCHelper.BindPcParam(ddl_types, "assettype");
            }
        }

        protected void btndelete_Click(object sender, EventArgs e)
        {
            // An empty id list means nothing valid was checked, so a prompt goes to Helper.Result
            // and no delete runs.
            string strids = GetIds();
            if (strids == "")
            {
                Helper.Result(this, "请先选择记录");
                return;
            }
            // strids holds only integers parsed in GetIds, joined by commas, such as "3,7,12".
            string sql = "delete from helpdesk_pc_asset   where id in(" + strids + ")";
            DBHelper.Instance.ExeNonquery(sql);
            Helpdesk.BLL.HelpdeskHelper.InsertLog("Asset Deleted ", UserHelper.GetUserName + "删除了ID为" + strids + " 的外设 ", "");
            gv_list.DataBind();
        }

        /// <summary>
        /// 获取选定记录IDs
        /// </summary>
        /// <returns></returns>
        public string GetIds()
        {
            string strCheckedIDs = "";
            for (int i = 0; i < gv_list.Rows.Count; i++)
            {
                GridViewRow gr = gv_list.Rows[i];
                HtmlInputCheckBox cb1 = (HtmlInputCheckBox)gr.FindControl("CheckBox1");
                int idval;
                // Rows that are unchecked or whose value is not an integer are skipped. Each kept
                // id gets a trailing comma, and the last one is trimmed below.
                if (cb1.Checked == true && int.TryParse(cb1.Value, out idval)) { strCheckedIDs += idval + ","; }
            }
            if (strCheckedIDs.StartsWith(",")) { strCheckedIDs = strCheckedIDs.Substring(1, strCheckedIDs.Length - 1); }
            if (strCheckedIDs.EndsWith(",")) { strCheckedIDs = strCheckedIDs.Substring(0, strCheckedIDs.Length - 1); }
            return strCheckedIDs;
        }

        protected void gv_list_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                var dr = e.Row.DataItem as DataRowView; ;
                // Cell 4 is replaced with the row's types column, so this depends on the grid's
                // column order.
                e.Row.Cells[4].Text = dr["types"].ToString(); ;
            }
        }

        protected void Button1_Click(object sender, EventArgs e)
        {
        }


        protected void btn_status_Click(object sender, EventArgs e)
        {
        }
    }
}
