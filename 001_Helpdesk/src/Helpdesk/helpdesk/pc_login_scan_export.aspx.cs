/*
 * Shows a grid and, when Button1 is clicked, sends it to the browser as an Excel download named
 * pc_scan_hardware_list.xls by writing out the grid's rendered HTML. Data rows get a mouse-over
 * highlight. getdate formats compact timestamp text for display.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.IO;

namespace Helpdesk.Helpdesk
{
    public partial class pc_login_scan_hardware_export : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
        }
        protected void gv_list_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {                
                e.Row.Attributes.Add("onmouseover", "this.style.backgroundColor='#66ccff'; ");
                e.Row.Attributes.Add("onmouseout", "this.style.backgroundColor='#ffffff'");
            }
        }
        protected void Button1_Click(object sender, EventArgs e)
        {
            // Paging and sorting are switched off and the grid is rebound, so the file holds every
            // row and not just the current page.
            gv_list.AllowPaging = false;
            gv_list.AllowSorting = false;
            gv_list.DataBind();

            // The response is cleared so only the grid markup is sent, and Response.End stops the
            // rest of the page from being written.
            Response.Clear();
            Response.Charset = "gb2312";
            Response.AddHeader("content-disposition", "attachment;filename=pc_scan_hardware_list.xls");
            Response.ContentType = "application/ms-excel";
            StringWriter tw = new StringWriter();
            HtmlTextWriter hw = new HtmlTextWriter(tw);
            gv_list.RenderControl(hw);
            Response.Write(tw.ToString());
            Response.End();
        }
        /// <summary>
        /// Left empty so RenderControl can render the grid outside the form without raising an
        /// error.
        /// </summary>
        public override void VerifyRenderingInServerForm(System.Web.UI.Control control)
        {
        }

        public string getdate(object i)
        {
            string dts;
            string yearstr;

            string monstr;

            string daystr;

            string hourstr;

            string minstr;

            string secstr;
            try
            {
                // Takes the first 14 characters as a 4-digit year and then month, day, hour,
                // minute and second at 2 digits each, joined with - and :. Shorter text or null
                // returns an empty string, and the digits are not validated.
                dts = i.ToString();

                yearstr = dts.Substring(0, 4);

                monstr = dts.Substring(4, 2);

                daystr = dts.Substring(6, 2);

                hourstr = dts.Substring(8, 2);

                minstr = dts.Substring(10, 2);

                secstr = dts.Substring(12, 2);

                dts = yearstr + "-" + monstr + "-" + daystr + " " + hourstr + ":" + minstr + ":" + secstr;
            }
            catch
            {
                dts = "";
            }
            return dts;


        }
    }
}
