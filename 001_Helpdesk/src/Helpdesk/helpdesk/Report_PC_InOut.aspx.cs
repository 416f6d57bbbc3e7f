/*
 * Sets the reporting navigation index to 9 and keeps the public year field in step with the
 * txt_year box. On first load the box is seeded with the current year.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using NPOI.XSSF.UserModel;
using NPOI.HSSF.UserModel;
using NPOI.HPSF;
using NPOI.POIFS.FileSystem;
using NPOI.SS.UserModel;
namespace helpdesk.helpdesk
{
    public partial class Report_PC_InOut : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            var c = (ContentPlaceHolder)Master.Master.FindControl("ContentPlaceHolder1");
            var nav = (ReportingNav)c.FindControl("Reporting1");
            nav.CurrentIndex = 9;

            year = DateTime.Now.Year;
            if (!this.Page.IsPostBack)
            {
                txt_year.Text = year.ToString();
            }
            // This runs on postbacks too, so a year typed by the user replaces the default. Text
            // that is not an integer makes TryParse set year to 0.
            int.TryParse(txt_year.Text, out year);
        }
        /// <summary>
        /// The initializer runs before Page_Load, which overwrites this value on every request.
        /// </summary>
        public int year = 2015;

        protected void Button1_Click(object sender, EventArgs e)
        {
        }
    }
}
