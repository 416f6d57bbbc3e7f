/*
 * Creates a weekly report. On submit, it inserts the header row and takes the new id from
 * scope_identity. It then inserts the posted worklog and plan detail rows that point to that id,
 * all in one batch. Page_Load only marks weekly-report menu entry 1 active in the nested master
 * page.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Web.UI.WebControls;

namespace helpdesk.helpdesk
{
    public partial class WeeklyReport_New : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // The placeholder sits in the outer master page, hence Master.Master.
            ContentPlaceHolder cph = (ContentPlaceHolder)Master.Master.FindControl("ContentPlaceHolder1");
            WeeklyReportNav menu = cph.FindControl("WeeklyReportNav1") as WeeklyReportNav;
            //写入当前菜单激活状态
            menu.CurrentIndex = 1;
            
        }
        public void InitLog(string ids)
        {
        }
        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            int uid = UserHelper.GetUserId;
            string username = UserHelper.GetUserName;
            string subject = txt_subject.Text;
            // Each name is posted once per repeated row; report[i] and per[i] describe the same
            // worklog row.
            string[] report = Request.Params.GetValues("report");
            string[] per = Request.Params.GetValues("per");
            string[] _plan = Request.Params.GetValues("plan");
            string planstart = txt_planstart.Text;
            string planend = txt_planend.Text;
            string reportstart = txt_reportstart.Text;
            string reportend = txt_reportend.Text;
            string types = ddl_types.SelectedItem.Value;
            // The insert and scope_identity run in one batch, so the id returned belongs to this
            // insert; ExeScalar hands it back as rid.
            string sql = @" insert into helpdesk_report (subject,contents,uid,username, reportstart, reportend, planstart,planend,types) 
                               values (@subject, @contents,@uid,@username,@reportstart, @reportend, @planstart,@planend,@types);
      select scope_identity(); ";
            SqlParameter[] parameters = {
                                          new SqlParameter("@contents",txt_contents.Text),
                                          new SqlParameter("@uid",uid),
                                          new SqlParameter("@username",username),
                                          new SqlParameter("@subject",subject),
                                          new SqlParameter("@types",types),
                                          new SqlParameter("@reportstart",reportstart),
                                          new SqlParameter("@reportend",reportend),
                                          new SqlParameter("@planstart",planstart),
                                          new SqlParameter("@planend",planend)
                                      };
            object rid = DBHelper.Instance.ExeScalar(sql, parameters);
            string sql2 = "";
            List<SqlParameter> detailParameters = new List<SqlParameter>();
            // rid is passed on just as ExeScalar returned it, and all detail inserts share it.
            detailParameters.Add(new SqlParameter("@rid", rid));
            int count = report.Length;
            int count2 = _plan.Length;
            // Example: report ["A",""] with per ["30","0"] adds one insert using @report0 and
            // @per0; the empty second row is skipped.
            for (int i = 0; i < count; i++)
            {
                // Straight apostrophes are stored as the typographic right quote, the same as on
                // the edit page.
                string _report = report[i].Replace("'", "’");
                string _per = per[i];
                if (!string.IsNullOrEmpty(_report))
                {
                    sql2 += @" insert into helpdesk_reportdetail(contents,rid,types,per) values (@report" + i + ", @rid, 'worklog', @per" + i + ")";
                    detailParameters.Add(new SqlParameter("@report" + i, _report));
                    detailParameters.Add(new SqlParameter("@per" + i, _per ?? ""));
                }
            }
            for (int i = 0; i < count2; i++)
            {
                string _report = _plan[i].Replace("'", "’");
                // Plan rows carry no progress value, so per is written as an empty literal.
                if  (!string.IsNullOrEmpty(_report))
                {
                    sql2 += @" insert into helpdesk_reportdetail(contents,rid,types,per) values (@plan" + i + ", @rid, 'plan','')";
                    detailParameters.Add(new SqlParameter("@plan" + i, _report));
                }
            }
            // When every row is empty, only the header row is stored.
            if (sql2!="")
            {
                DBHelper.Instance.ExeNonquery(sql2, detailParameters.ToArray());
            }
            Helper.Result(Page, "添加成功", "WeeklyReport_My.aspx");
        }
    }
}
