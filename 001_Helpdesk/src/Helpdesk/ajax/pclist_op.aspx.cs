/*
 * Changes one PC field in bulk for the PCs listed in the query string. On first load the query
 * value "t" picks which list fills the dropdown: departments, user display names, or PC parameter
 * values for that field. On submit, the chosen item's text is written to column t for each id in
 * "ids". If t is listed in pcfield.txt, one log row per PC is inserted first, recording the old
 * and new value. The parent window is then refreshed through parent.rf().
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace Helpdesk.ajax
{
    public partial class pclist_op : System.Web.UI.Page
    {
        /// <summary>
        /// Set on every request, postbacks included, because Page_Load assigns it before the
        /// IsPostBack check; the click handler relies on this.
        /// </summary>
        private string t = "";

        protected void Page_Load(object sender, EventArgs e)
        {
            t = Request.QueryString["t"];
            // Values longer than 21 characters are cut to their first 20; a 21-character value
            // passes unchanged.
            if (t.Length > 21)
            {
                t = t.Substring(0, 20);
            }
            if (!IsPostBack && !string.IsNullOrEmpty(t))
            {

                if (t == "dept")
                {
                    UsersHelper.BindDept(ddl_oplist);
                    return;
                }
                if (t == "enduser")
                {
                    ddl_oplist.DataSource = DBHelper.Instance.ExeDataSet(" select displayname from users_users order by displayname asc ");
                    ddl_oplist.DataTextField = "displayname";
                    ddl_oplist.DataValueField = "displayname";
                    ddl_oplist.DataBind();
                    return;
                }
                global::Helpdesk.BLL.PCHelper.BindPcParam(ddl_oplist, t);



            }
        }

        protected void btnsubmit_Click(object sender, EventArgs e)
        {
            int uid = UserHelper.GetUserId;
            string username = UserHelper.GetUserName;
            string ids = Server.UrlDecode(Request.QueryString["ids"]);
            ids = Helper.FormatIds(ids);
            string strsql = "";
            // Uses the item's display text, not its value, as the new field value.
            string newvalue = ddl_oplist.SelectedItem.Text;


            string pcfieldtext = System.IO.File.ReadAllText(Server.MapPath("~/app_data/pcfield.txt"));
            string sqllog = "";
            // Column t is concatenated into SQL, so anything other than letters, digits and
            // underscores ends the handler with no log and no update.
            if (!System.Text.RegularExpressions.Regex.IsMatch(t ?? "", "^[A-Za-z0-9_]+$"))
            {
                return;
            }
            // Only fields named in the file, followed by ";", get logged; other valid fields are
            // still updated below.
            if (pcfieldtext.Contains(t + ";"))
            {
                strsql = " select id,pcname, " + t + " from  helpdesk_pc where  id in (" + ids + ")";
                DataSet dspc = DBHelper.Instance.ExeDataSet(strsql);
                List<SqlParameter> logpars = new List<SqlParameter>();
                logpars.Add(new SqlParameter("@opuser", username ?? ""));
                // n keeps parameter names unique per row: two rows give @pcname0, @contents0,
                // @pcname1 and @contents1, while all rows share @opuser.
                int n = 0;
                foreach (DataRow row in dspc.Tables[0].Rows)
                {
                    strsql = "";
                    strsql = " 更新PC " + t + " 由" + row[t].ToString() + "  变更为 " + newvalue + ",备注" + this.txt_comm.Text.Replace("'", " ");
                    sqllog += @"   insert into helpdesk_pc_logs (pcid,pcname,optype,opdate,contents,opuser) values " +
                        " ( " + row["id"] + ", @pcname" + n + ", 'update', getdate(), @contents" + n + ",@opuser ); ";
                    logpars.Add(new SqlParameter("@pcname" + n, row["pcname"].ToString()));
                    logpars.Add(new SqlParameter("@contents" + n, strsql));
                    n++;
                }
                // No matching PCs means no log batch is sent.
                if (sqllog != "")
                {
                    DBHelper.Instance.ExeNonquery(sqllog, logpars.ToArray());
                }
            }

            {
                // Runs for every t that passed the pattern check, logged or not, and passes the
                // new value as a parameter.
                strsql = " update helpdesk_pc set " + t + " =@newvalue where  id in (" + ids + ")";
                DBHelper.Instance.ExeNonquery(strsql, new SqlParameter[] { new SqlParameter("@newvalue", newvalue) });
                this.Page.RegisterClientScriptBlock("closes", "<script>  parent.rf();    </script>");
            }
        }
    }


}
