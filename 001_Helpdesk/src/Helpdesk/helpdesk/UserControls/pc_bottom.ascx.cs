/*
 * Shows previous and next links between helpdesk_pc records, plus the current position and the
 * total count. Page_Load runs only on the first request: it reads a positive id from the query
 * string and hands it to SetPreNext. SetPreNext numbers all rows by descending id, finds the
 * current row's number and looks up its neighbours. Links point back to the same page path,
 * carrying only the id parameter.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace helpdesk.helpdesk.UserControls
{
    public partial class pc_bottom : System.Web.UI.UserControl
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Page.IsPostBack == false)
            {
                int currentpcid = 0;
                if (Request.QueryString["id"] != null)
                {
                    // A non-numeric id makes int.Parse throw. A zero or negative id skips the
                    // lookup and leaves the links as set in markup.
                    currentpcid = int.Parse(Request.QueryString["id"]);
                    if (currentpcid > 0)
                    {
                        SetPreNext(currentpcid);
                    }
                }

            }

        }
        public void SetPreNext(int pcid)
        {
            string current_url = Request.Url.AbsolutePath;


            string sql = "";
           
                // Indexs is 1 for the highest id; for example, ids 9, 7 and 4 get Indexs 1, 2 and
                // 3.
                sql = @" select ROW_NUMBER()OVER(ORDER BY id desc ) AS Indexs,  id , pcname from helpdesk_pc   order by id desc     ";
           
            DataSet ds = DBHelper.Instance.ExeDataSet(sql);

            int currentIndex = 0;
            int dispre = 0;
            int disnext = 0;
            int total = 0;
            string sname = "";
            string surl = "0";
            string pname = "";
            string purl = "0";


            total = ds.Tables[0].Rows.Count;
            // An empty table, or an id that is not in the table, hides the whole navigation panel.
            if (total == 0)
            {
                pl_nextprev.Visible = false;
                return;

            }



            DataView dv = new DataView(ds.Tables[0]);
            // RowFilter is reassigned below, and each assignment replaces the previous filter on
            // the same view.
            dv.RowFilter = "id=" + pcid;
            if (dv.Count == 0)
            {
                pl_nextprev.Visible = false;
                return;
            }

            // disnext is the current row's position; for id 7 in the example above it is 2.
            disnext = int.Parse(dv[0]["Indexs"].ToString());
            // The next link uses position+1, which is the row with the next smaller id: 3, i.e. id
            // 4. Past the last row there is no next link.
            currentIndex = disnext + 1;
            if (currentIndex > total)
            {
                pname = "";
                purl = "0";
            }
            else
            {
                dv.RowFilter = "indexs=" + currentIndex;
                pname = dv[0]["pcname"].ToString();
                purl = dv[0]["id"].ToString();

            }



            // The previous link uses position-1, which is the row with the next larger id: 1, i.e.
            // id 9. At position 1 there is no previous link.
            dispre = disnext - 1;
            if (dispre <= 0)
            {
                sname = "";
                surl = "0";
            }
            else
            {
                dv.RowFilter = "indexs=" + dispre;
                sname = dv[0]["pcname"].ToString();
                surl = dv[0]["id"].ToString();

            }




            hl_prev.Text = sname;
            // An empty neighbour name disables the link and shows the fixed placeholder text
            // instead.
            if (sname == "")
            {
                hl_prev.Text = "没有了";
                hl_prev.Enabled = false;
            }
            else
            {
                hl_prev.Enabled = true;

                hl_prev.NavigateUrl = current_url + "?id=" + surl;
            }


            hl_next.Text = pname;
            if (pname == "")
            {
                hl_next.Text = "没有了";
                hl_next.Enabled = false;
            }
            else
            {
                hl_next.Enabled = true;
                hl_next.NavigateUrl = current_url + "?id=" + purl;
            }

            // Shows the 1-based position and the total, for example 2 of 3.
            lt_current.Text = disnext.ToString();
            lt_total.Text = total.ToString();
        }
    }
}
