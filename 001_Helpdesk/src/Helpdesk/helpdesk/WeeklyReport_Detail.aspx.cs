/*
 * Shows one weekly report, chosen by the id request value, with its work log and plan entries. One
 * batched query returns three tables: the report row, its worklog details and its plan details.
 * The first table fills the labels and the other two feed the repeaters, which are bound even when
 * no report row is found.
 */
using System;

using System.Web;
using System.Web.UI;

namespace helpdesk.helpdesk
{
    public partial class WeeklyReport_Detail : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // int.Parse throws when id is missing or not a number.
            int id = int.Parse( Request["id"]);
            string sql = @"
 select * from helpdesk_report where id=" + id + @"; 
 select * from helpdesk_reportdetail where rid=" + id + @" and types='worklog';  
 select * from helpdesk_reportdetail where rid=" + id + @" and types='plan'

";

            System.Data.DataSet ds = DBHelper.Instance.ExeDataSet(sql);
            var dt = ds.Tables[0];
            if (dt.Rows.Count > 0)
            {
                var row = dt.Rows[0];
                lbl_types.Text = HttpUtility.HtmlEncode(row["types"].ToString());
                lbl_contents.Text = HttpUtility.HtmlEncode(row["contents"].ToString());
                lbl_subject.Text = HttpUtility.HtmlEncode(row["subject"].ToString());
                // DateTime.Parse throws if a date column is empty or null.
                lbl_reportend.Text = DateTime.Parse( row["reportend"].ToString()).ToString("yyyy-MM-dd");
                lbl_reportstart.Text = DateTime.Parse(row["reportstart"].ToString()).ToString("yyyy-MM-dd"); 
                lbl_planend.Text = DateTime.Parse(row["planend"].ToString()).ToString("yyyy-MM-dd");
                lbl_planstart.Text = DateTime.Parse(row["planstart"].ToString()).ToString("yyyy-MM-dd"); 
                
            }

            rpt_report.DataSource = ds.Tables[1];
            rpt_report.DataBind();

            rpt_plan.DataSource = ds.Tables[2];
            rpt_plan.DataBind();
        }

        /// <summary>
        /// Builds a progress bar from a percentage. An empty value or 0 gives an empty bar and 100
        /// a full one; 45 gives a full-style bar 45% wide inside an empty one. A null argument
        /// throws on ToString.
        /// </summary>
        public string GetProcess(object i)
        {
            if (i.ToString() == "" || i.ToString() == "0")
            {
                return "<div class=process0></div>";
            }
            else if (i.ToString() == "100")
            {
                return "<div class=process100></div>";
            }
            else
            {
                return "<div class='process0'><div class='process100' style='width:" + i + "%'></div> </div>";
            }
        }
        
    }
}
