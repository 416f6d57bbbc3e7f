/*
 * Lists PCs in a grid, adding hardware and software columns from dbo.GetPcDetail for each row. The
 * p query value sets the filter: a "year-" prefix picks an age band by purchase date, a "dept-"
 * prefix picks one department, and anything else, or no p at all, lists every PC newest first.
 * Bind runs again on each page change and before the Excel export, which writes the grid's HTML to
 * the response as an .xls attachment.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.IO;

using Helpdesk.BLL;

namespace Helpdesk.Helpdesk
{
    public partial class PC_dataman : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Binds only on first load. Paging and export call Bind themselves.
            if (!this.Page.IsPostBack)
            {
                this.Bind();
            }
        }

        public void Bind()
        {
            string s = "";
            string p = "";
            if (Request.QueryString["p"] != null)
            {
                p = Request.QueryString["p"];
                p = Server.UrlDecode(p); //解码
                if (p.StartsWith("year-"))
                {
                    p = p.Replace("year-", "");
                    // The band comes from the text after "year-". Two exact labels select under 3
                    // years or over 5 years; any other text falls to the default 3–5 band.
                    // datediff(year, ...) counts calendar-year boundaries crossed, not whole
                    // elapsed years.
                    switch (p)
                    {
                        case "3年以下":
                            s = " SELECT * ,\r\ndbo.GetPcDetail(id,'hardware') as hardwarelist,\r\ndbo.GetPcDetail(id,'software') as softwarelist from helpdesk_pc  where ( datediff(year,buydate,getdate()) <3 ) ";
                            break;



                        case "5年以上":
                            s = " SELECT * ,\r\ndbo.GetPcDetail(id,'hardware') as hardwarelist,\r\ndbo.GetPcDetail(id,'software') as softwarelist  from helpdesk_pc  where ( datediff(year,buydate,getdate()) >5  ) ";
                            break;



                        default:
                            s = " SELECT * ,\r\ndbo.GetPcDetail(id,'hardware') as hardwarelist,\r\ndbo.GetPcDetail(id,'software') as softwarelist  from helpdesk_pc  where ( datediff(year,buydate,getdate()) <=5 and  datediff(year,buydate,getdate())>=3 ) ";
                            break;

                    }
                }
                else if (p.StartsWith("dept-"))
                {
                    p = p.Replace("dept-", "");
                    // Quotes are doubled so the department name fits inside the SQL literal.
                    s = " SELECT * ,\r\ndbo.GetPcDetail(id,'hardware') as hardwarelist,\r\ndbo.GetPcDetail(id,'software') as softwarelist  from helpdesk_pc  where dept='" + p.Replace("'", "''") + "' ";
                }
                else
                {
                    s = "\r\nSELECT * ,\r\ndbo.GetPcDetail(id,'hardware') as hardwarelist,\r\ndbo.GetPcDetail(id,'software') as softwarelist \r\nFROM   helpdesk_pc order by id desc \r\n\r\n";
                }
            }
            else
            {
                s = "\r\nSELECT * ,\r\ndbo.GetPcDetail(id,'hardware') as hardwarelist,\r\ndbo.GetPcDetail(id,'software') as softwarelist \r\nFROM   helpdesk_pc order by id desc \r\n\r\n";
            }

            this.gv_list.DataSource = DBHelper.Instance.ExeDataSet(s);
            this.gv_list.DataBind();
        }

        #region gridview
        protected void gv_list_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                e.Row.Attributes.Add("onmouseover", "this.style.backgroundColor='#66ccff'; ");
                e.Row.Attributes.Add("onmouseout", "this.style.backgroundColor='#ffffff'");
                // The first cell's text is taken as the PC id. Double-clicking a row opens that
                // PC's detail page in a new window.
                e.Row.Attributes.Add("ondblclick", "window.open('pc_detail.aspx?id=" + e.Row.Cells[0].Text + "')");
            }
        }
        #endregion

        #region gridview.excel
        protected void Button1_Click(object sender, EventArgs e)
        {
            // Paging and sorting are turned off so the export holds every row. Bind then reloads
            // the grid with the same p filter.
            this.gv_list.AllowPaging = false; //关掉分页
            this.gv_list.AllowSorting = false;//关掉排序
            Bind();
            Response.Clear();
            Response.Charset = "gb2312";
            Response.AddHeader("content-disposition", "attachment;filename=pclist.xls");
            Response.ContentType = "application/ms-excel";
            StringWriter oStringWriter = new StringWriter();
            HtmlTextWriter oHtmlTextWriter = new HtmlTextWriter(oStringWriter);
            // Rendering a control outside a server form would normally throw. The
            // VerifyRenderingInServerForm override below turns that check off.
            gv_list.RenderControl(oHtmlTextWriter);
            Response.Write(oStringWriter.ToString());
            // Response.End stops page processing so no other page markup is added to the file.
            Response.End();
        }
        public override void VerifyRenderingInServerForm(Control control)
        {
            /* Tell ASP.NET that we don't really care if the control is rendered
            * in a form tag at runtime. . */
            return;
        }
        #endregion

        protected void gv_list_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            // The grid's data isn't kept across postbacks, so the new page index is set and Bind
            // runs again.
            this.gv_list.PageIndex = e.NewPageIndex;
            this.Bind();
        }

        protected void btn_inport_Click(object sender, EventArgs e)
        {
            Response.Redirect("pc_dataman_inport.aspx");
        }
    }
}
