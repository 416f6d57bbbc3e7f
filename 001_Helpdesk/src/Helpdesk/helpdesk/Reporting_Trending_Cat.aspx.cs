/*
 * Lists top-level ticket categories (parentid 0) in gv_cat, and GetSub returns the children of any
 * category id from the same table. The categories are loaded into the ds field only on the first
 * request. GetSub reads that field, so it depends on Page_Load having filled it in the same
 * request.
 */
using NPOI.XSSF.UserModel;
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace helpdesk.helpdesk
{
    public partial class Reporting_Trending_Cat : System.Web.UI.Page
    {
        private DataSet ds=new DataSet();
        protected void Page_Load(object sender, EventArgs e)
        {
            var c = (ContentPlaceHolder)Master.Master.FindControl("ContentPlaceHolder1");
            var nav = (ReportingNav)c.FindControl("Reporting1");
            nav.CurrentIndex = 5;
            if (!this.Page.IsPostBack)
            {

                string sql = "  select id,catname,parentid from helphesk_categories ";
                ds=DBHelper.Instance.ExeDataSet(sql);
                DataView dv = new DataView(ds.Tables[0]);
                // Rows whose parentid is 0 are the top level.
                dv.RowFilter = "parentid=0";
                gv_cat.DataSource = dv;
                gv_cat.DataBind();
            }
        }

        public DataView GetSub(object pid)
        {
            DataView dv = new DataView(ds.Tables[0]);
            dv.RowFilter = "parentid=" + pid;
            return dv;
        }
    }
}
