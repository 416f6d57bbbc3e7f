/*
 * Shows the survey results for the activity named by the activeid query value, and can download
 * them as an Excel file. Bind reads the activity's subjects to build the header cells in lt and to
 * set how many ctrl answer columns it selects. It then fills GridView2 from survery_lists. The
 * export button binds again, swaps the grid's interactive controls for plain Literals, writes only
 * GridView2 into the response and ends it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;


namespace Helpdesk.Helpdesk 
{
    public partial class Voteresult : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Binding runs only on the first request; the export handler binds again itself.
            if (!this.Page.IsPostBack)
            {
                Bind();
            }
        }
        protected void Button2_Click(object sender, EventArgs e)
        {
            Bind();
            // The controls must be swapped before rendering, or the exported sheet would carry
            // link and input markup instead of their text.
            PrepareGridViewForExport(GridView2);
            ExportGridView();



        }
        private void ExportGridView()
        {
            string attachment = "attachment; filename=voteresult.xls";
            Response.ClearContent();
            Response.AddHeader("content-disposition", attachment);
            Response.ContentType = "application/ms-excel";
            StringWriter stringWrite = new StringWriter();
            HtmlTextWriter htmlWrite = new HtmlTextWriter(stringWrite);
            // The grid's HTML table is sent as the file body, under an Excel content type and an
            // .xls file name.
            GridView2.RenderControl(htmlWrite);
            Response.Write(stringWrite.ToString());
            // Ending the response keeps the rest of the page out of the downloaded file.
            Response.End();
        }
        /// <summary>
        /// Left empty so that rendering GridView2 outside the page's form does not throw.
        /// </summary>
        public override void VerifyRenderingInServerForm(Control control)
        {
        }

        /// <summary>
        /// Each replaced control gets a Literal at the same index, so the loop index stays valid.
        /// Literals have no children, so the recursion only descends into controls that were kept.
        /// </summary>
        private void PrepareGridViewForExport(Control gv)
        {
            for (int i = 0; i < gv.Controls.Count; i++)
            {
                Literal l = new Literal();
                if (gv.Controls[i].GetType() == typeof(LinkButton))
                {
                    l.Text = (gv.Controls[i] as LinkButton).Text;
                    gv.Controls.Remove(gv.Controls[i]);
                    gv.Controls.AddAt(i, l);
                }
                else if (gv.Controls[i].GetType() == typeof(DropDownList))
                {
                    l.Text = (gv.Controls[i] as DropDownList).SelectedItem.Text;
                    gv.Controls.Remove(gv.Controls[i]);
                    gv.Controls.AddAt(i, l);
                }
                else if (gv.Controls[i].GetType() == typeof(CheckBox))
                {
                    l.Text = (gv.Controls[i] as CheckBox).Checked ? "True" : "False";
                    gv.Controls.Remove(gv.Controls[i]);
                    gv.Controls.AddAt(i, l);
                }
                else if (gv.Controls[i].GetType() == typeof(ImageButton))
                {
                    l.Text =  (gv.Controls[i] as ImageButton).ImageUrl;
                    gv.Controls.Remove(gv.Controls[i]);
                    gv.Controls.AddAt(i, l);
                }
                if (gv.Controls[i].HasControls())
                {
                    PrepareGridViewForExport(gv.Controls[i]);
                }
            }
        }

        protected void Bind()
        {
            int activeid;
            // A missing or non-numeric activeid leaves activeid at 0.
            int.TryParse(Request.QueryString["activeid"], out activeid);

            DataSet ds = DBHelper.Instance.ExeDataSet(" select * from survery_subjects where activeid=" + activeid);
            int j = ds.Tables[0].Rows.Count;
            foreach (DataRow dw in ds.Tables[0].Rows)
            {
                lt.Text += "<th scope=col>" + HttpUtility.HtmlEncode(dw["subject"].ToString()) + "</th>";
            }

            string sql = "select username,dept,email,mobile, ";
            // There is one answer column per subject. With 3 subjects the list becomes
            // username,dept,email,mobile, ctrl1, ctrl2, ctrl3 once the trailing comma is cut.
            for (int i = 1; i <= j; i++)
            {
                sql += " ctrl" + i + ", ";

            }
            // This also covers zero subjects, where the comma after mobile is the one removed.
            if (sql.EndsWith(", "))
            {
                sql = sql.Substring(0, sql.Length - 2);
            }
            sql += " from survery_lists where activeid=" + activeid + " order by id desc ";
            GridView2.DataSource = DBHelper.Instance.ExeDataSet(sql);
            GridView2.DataBind();

             
        }

    }
}
