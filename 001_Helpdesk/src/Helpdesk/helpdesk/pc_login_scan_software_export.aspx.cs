/*
 * Renders the grid as an Excel download named pc_scan_software_list.xls when Button1 is clicked.
 * Paging and sorting are turned off and the grid is rebound first, so every row is included. Data
 * rows get a mouse-over highlight.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.IO;

namespace Helpdesk.Helpdesk
{
    public partial class pc_login_scan_software_export : System.Web.UI.Page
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
            gv_list.AllowPaging = false;
            gv_list.AllowSorting = false;
            gv_list.DataBind();

            Response.Clear();
            // The charset is set to gb2312 and an attachment header is added, so the browser saves
            // the HTML table as an .xls file.
            Response.Charset = "gb2312";
            Response.AddHeader("content-disposition", "attachment;filename=pc_scan_software_list.xls");
            Response.ContentType = "application/ms-excel";
            StringWriter tw = new StringWriter();
            HtmlTextWriter hw = new HtmlTextWriter(tw);
            gv_list.RenderControl(hw);
            Response.Write(tw.ToString());
            Response.End();
        }
        /// <summary>
        /// This empty override lets RenderControl render the grid outside the page's form.
        /// </summary>
        public override void VerifyRenderingInServerForm(System.Web.UI.Control control)
        {
        }
    }
}
