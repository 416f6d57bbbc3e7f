/*
 * Builds the PC summary report on the first request only, reading helpdesk_pc through DBHelper.
 * GetGuobao counts PCs whose status is not '报废' into two hidden fields: those whose expiry date
 * has passed and those whose expiry date has not. GetPcTotal then binds a per-department table of
 * PC counts by use status to the rpt_pc repeater. Nothing is queried again on postback.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using NPOI.HSSF.UserModel;
using NPOI.HPSF;
using NPOI.POIFS.FileSystem;
using NPOI.SS.UserModel;
using System.Data.SqlClient;

namespace helpdesk.helpdesk
{
    public partial class Report_PC_Intro : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Master.Master reaches the outer master page, which holds ContentPlaceHolder1. If
            // either control is missing, FindControl returns null and the next member access
            // throws.
            var c = (ContentPlaceHolder)Master.Master.FindControl("ContentPlaceHolder1");
            var nav = (ReportingNav)c.FindControl("Reporting1");
            nav.CurrentIndex = 7;
            if (!this.Page.IsPostBack)
            {
                GetGuobao();

                GetPcTotal();

            }
        }

        public void GetPcTotal()
        {
            string sql = "select  Dept, UseStatus, COUNT(*) as count from helpdesk_pc group by  UseStatus , Dept order by  usestatus desc, dept ";

            // PIVOT turns each listed UseStatus value into its own column holding that
            // department's row count. Statuses outside the list are dropped, and a department with
            // no PCs in a status gets 0. The SELECT list, not the IN list, sets the output column
            // order.
            sql = @"
   
 SELECT Dept as 部门    , 在用,  在库,  维护,报废 
 From
 (  select  Dept, UseStatus  from helpdesk_pc    ) as TB
  
  PIVOT(Count(UseStatus)  FOR UseStatus IN  (在用, 在库,报废,维护))  T2
  
";
            var ds = DBHelper.Instance.ExeDataSet(sql);
            rpt_pc.DataSource = ds;
            rpt_pc.DataBind();

        }

        public void GetGuobao()
        {
            // Each branch is a COUNT without GROUP BY, so each returns exactly one row, giving two
            // rows in all. Rows with a NULL expiredate satisfy neither comparison and fall in
            // neither count.
            string sql_gb = @"
select   '过保' as name,  count(*) count  from helpdesk_pc where expiredate<=GETDATE() and usestatus!='报废' 
union 
select   '正常' as name,  count(*) count  from helpdesk_pc where expiredate>GETDATE() and usestatus!='报废' 
";
            var ds_gb=DBHelper.Instance.ExeDataSet(sql_gb);

            // Column 1 is the count. Row 0 is read as the overdue count and row 1 as the normal
            // count.
            hf_gb.Value = ds_gb.Tables[0].Rows[0][1].ToString();
            hf_normal.Value = ds_gb.Tables[0].Rows[1][1].ToString();



        }
    }
}
