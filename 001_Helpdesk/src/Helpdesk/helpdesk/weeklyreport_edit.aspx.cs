/*
 * Edits an existing weekly report chosen by the id query-string value. On the first load, Restore
 * reads the report header and its worklog and plan detail rows in one batch. It fills the form
 * controls and renders each detail row as HTML from template files. On submit, btnSubmit_Click
 * first checks that the report belongs to the current user. It then updates the header, deletes
 * every detail row of the report and reinserts the posted rows. Page_Load must run before either
 * path, because it sets the id field that both use.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.IO;
using System.Web;
using System.Web.UI.WebControls;

namespace helpdesk.helpdesk
{
    public partial class WeeklyReport_Edit : System.Web.UI.Page
    {
        /// <summary>
        /// Set on every request, postbacks included, so btnSubmit_Click can use it as well as
        /// Restore.
        /// </summary>
        public int id;
        protected void Page_Load(object sender, EventArgs e)
        {
            // The placeholder sits in the outer master page, two levels up, which is why
            // Master.Master is used.
            ContentPlaceHolder cph = (ContentPlaceHolder)Master.Master.FindControl("ContentPlaceHolder1");
            WeeklyReportNav menu = cph.FindControl("WeeklyReportNav1") as WeeklyReportNav;
            //写入当前菜单激活状态
            menu.CurrentIndex = 1;
            // int.Parse throws if id is absent or not an integer; the method has no fallback.
            id = int.Parse(Request.QueryString["id"]);
            // On a postback the controls already hold the user's edits, and restoring them would
            // overwrite those edits with the stored values.
            if (!Page.IsPostBack)
            {
                Restore(id);
            }


        }
        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            int uid = UserHelper.GetUserId;
            string username = UserHelper.GetUserName;
            string subject = txt_subject.Text;
            // GetValues returns every value posted under one name, one for each repeated row
            // input; report[i] and per[i] are treated as the same row.
            string[] report = Request.Params.GetValues("report");
            string[] per = Request.Params.GetValues("per");
            string[] _plan = Request.Params.GetValues("plan");
            string planstart = txt_planstart.Text;
            string planend = txt_planend.Text;
            string reportstart = txt_reportstart.Text;
            string reportend = txt_reportend.Text;
            string types = ddl_types.SelectedItem.Value;
            // Ownership check: the update goes ahead only when a row with this id and the current
            // uid exists; otherwise the user is sent to the deny page.
            if (DBHelper.Instance.ExeScalar(" select id from helpdesk_report where id=" + id + " and uid=" + uid) == null)
            {
                Response.Redirect("../deny.aspx");
                return;
            }
            string sql = @" update  helpdesk_report set  subject=@subject,contents=@contents, reportstart=@reportstart, reportend=@reportend, planstart=@planstart,planend=@planend,types=@types where id=@id ; 
       
      select scope_identity(); ";
            SqlParameter[] parameters = {
                                          new SqlParameter("@contents",txt_contents.Text),
                                          new SqlParameter("@id",id),
                                          new SqlParameter("@username",username),
                                          new SqlParameter("@subject",subject),
                                          new SqlParameter("@types",types),
                                          new SqlParameter("@reportstart",reportstart),
                                          new SqlParameter("@reportend",reportend),
                                          new SqlParameter("@planstart",planstart),
                                          new SqlParameter("@planend",planend)
                                      };
            DBHelper.Instance.ExeNonquery(sql, parameters);
            // Detail rows are replaced as a whole: the old ones are deleted before the reinsert,
            // so rows the user removed from the form disappear.
            DBHelper.Instance.ExeNonquery(" delete from helpdesk_reportdetail where rid=" + id);
            object rid = id;

            // Collects one insert per non-empty row, each with its own numbered parameters and a
            // shared @rid, so all of them run as a single batch.
            string sql2 = "";
            List<SqlParameter> detailParameters = new List<SqlParameter>();
            detailParameters.Add(new SqlParameter("@rid", rid));
            int count = report.Length;
            int count2 = _plan.Length;
            // Example: report ["A","","C"] with per ["50","0","100"] inserts @report0/@per0 and
            // @report2/@per2 and skips index 1; the gap in the numbering does no harm, because
            // each statement names its own parameters.
            for (int i = 0; i < count; i++)
            {
                // Straight apostrophes are stored as the typographic right quote.
                string _report = report[i].Replace("'", "’");
                string _per = per[i];
                if (!string.IsNullOrEmpty(_report))
                {
                    sql2 += @" insert into helpdesk_reportdetail(contents,rid,types,per) values (@report" + i + ", @rid, 'worklog', @per" + i + ")";
                    detailParameters.Add(new SqlParameter("@report" + i, _report));
                    // A missing progress value is stored as an empty string, which GetProcess
                    // later reads as "0".
                    detailParameters.Add(new SqlParameter("@per" + i, _per ?? ""));
                }
            }
            for (int i = 0; i < count2; i++)
            {
                string _report = _plan[i].Replace("'", "’");
                if (!string.IsNullOrEmpty(_report))
                {
                    // Plan rows have no progress, so per is written as an empty literal.
                    sql2 += @" insert into helpdesk_reportdetail(contents,rid,types,per) values (@plan" + i + ", @rid, 'plan','')";
                    detailParameters.Add(new SqlParameter("@plan" + i, _report));
                }
            }
            // When every posted row was empty, no insert runs and the report keeps no detail rows.
            if (sql2 != "")
            {
                DBHelper.Instance.ExeNonquery(sql2, detailParameters.ToArray());
            }
            Helper.Result(Page, "更新成功", "WeeklyReport_My.aspx");
        }
        public void Restore(int id)
        {
            // The three result sets are read by position: Tables[0] is the header, Tables[1] the
            // worklog rows and Tables[2] the plan rows, so this order must stay.
            string sSQL = @"
 select * from helpdesk_report where id=" + id + @"; 
 select * from helpdesk_reportdetail where rid=" + id + @" and types='worklog';  
 select * from helpdesk_reportdetail where rid=" + id + @" and types='plan'

";
            DataSet DSTemp = DBHelper.Instance.ExeDataSet(sSQL);
            DataTable DTTemp = DSTemp.Tables[0];
            if (DTTemp.Rows.Count > 0)
            {
                DataRow drTemp = DTTemp.Rows[0];

                

                try
                {
                    // Setting Text to a value that is not in the list throws; the empty catch then
                    // leaves the default selection in place.
                    this.ddl_types.Text = drTemp["types"].ToString();
                }
                catch
                {

                }
                this.txt_contents.Text = drTemp["contents"].ToString();
                this.txt_subject.Text = drTemp["subject"].ToString();
                // Each date is reparsed and shown as yyyy-MM-dd. The parse runs on the value's
                // string form, so it depends on the current culture.
                this.txt_reportend.Text = DateTime.Parse(drTemp["reportend"].ToString()).ToString("yyyy-MM-dd");
                this.txt_reportstart.Text = DateTime.Parse(drTemp["reportstart"].ToString()).ToString("yyyy-MM-dd");
                this.txt_planend.Text = DateTime.Parse(drTemp["planend"].ToString()).ToString("yyyy-MM-dd");
                this.txt_planstart.Text = DateTime.Parse(drTemp["planstart"].ToString()).ToString("yyyy-MM-dd");
            }
            
            // The detail lists render even when no header row was found; empty tables give empty
            // strings.
            this._lt_worklog.Text = ProcessTable(DSTemp.Tables[1]);
            this._lt_plan.Text = ProcessTable2(DSTemp.Tables[2]);
        }
        public string ProcessTable(DataTable dt)
        {
            string StrBack = "";
            foreach (DataRow item in dt.Rows)
            {
                // The template is read again for each row, and each copy has its placeholders
                // filled. The content is HTML-encoded before it goes into $Value$.
                string str = File.ReadAllText(Server.MapPath("../template/table1.txt"));
                str = str.Replace("$Value$", HttpUtility.HtmlEncode(item["contents"].ToString()));
                // $Process$ gets the markup of the progress template chosen by this row's per
                // value.
                str = str.Replace("$Process$", GetProcess(item["per"].ToString()));
                StrBack += str;
            }
            return StrBack;
        }
        public string ProcessTable2(DataTable dt)
        {
            string StrBack = "";
            foreach (DataRow item in dt.Rows)
            {
                // Plan rows use a second template with only the $Value$ placeholder.
                string str = File.ReadAllText(Server.MapPath("../template/table2.txt"));
                str = str.Replace("$Value$", HttpUtility.HtmlEncode(item["contents"].ToString()));

                StrBack += str;
            }
            return StrBack;
        }
        /// <summary>
        /// Maps a progress value to a template file; for example, "50" reads ../template/p50.txt
        /// and an empty value reads p0.txt.
        /// </summary>
        public string GetProcess(string per)
        {
            string str = "";
            if (per == "")
            {
                per = "0";
            }
            // Path.GetFileName keeps only the last path segment of "p" + per + ".txt", so the file
            // is always looked up in the template folder.
            str = File.ReadAllText(Server.MapPath("../template/" + Path.GetFileName("p" + per + ".txt")));
            return str;
        }
    }
}
