/*
 * Shows one PC record read-only. The id query string selects a helpdesk_pc row, whose columns fill
 * the labels in pnl_contents. The PC's helpdesk_pc_details rows fill the hardware and software
 * tables, with two name/value pairs per table row. The tables are rebuilt on every request,
 * including postbacks, because controls added in code do not persist between requests. The labels
 * are filled only on first load.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace helpdesk.helpdesk
{
    public partial class pc_detail : System.Web.UI.Page
    {
        public int id;
        protected void Page_Load(object sender, EventArgs e)
        {
            InitTable(tb_hardware,"hardware");
            InitTable(tb_software,"software");

            if (!this.Page.IsPostBack)
            {
                // int.Parse throws on a missing or non-numeric id, while InitTable's TryParse
                // falls back to pcid 0.
                id = int.Parse(Request.QueryString["id"]);
                RestorePC(id);
            }
        }

        public void RestorePC(int id)
        {
            string sql = @" 
declare @id int
set @id=" + id + @" 
select * from helpdesk_pc where id=@id;
  select * from helpdesk_pc_details where pcid=@id and types='hardware';
  select * from helpdesk_pc_details where pcid=@id and types='software';
";
            DataSet dschange = DBHelper.Instance.ExeDataSet(sql);
            if (dschange.Tables[0].Rows.Count > 0)
            {
                DataRow dr = dschange.Tables[0].Rows[0];
                foreach (System.Web.UI.Control ctl in this.pnl_contents.Controls)
                {
                    if (ctl is Label)
                    {
                        System.Web.UI.WebControls.Label lbl = ctl as Label;
                        // A label's ID names its column by the segment after the first underscore:
                        // lbl_cpu reads cpu and dt_buydate reads buydate.
                        if (lbl.ID.StartsWith("dt_"))
                        {
                            try
                            {
                                // Date labels show yyyy-MM-dd. A null or unparsable value leaves
                                // the label as it was, because the exception is swallowed.
                                lbl.Text = DateTime.Parse(dr[lbl.ID.Split('_')[1]].ToString()).ToString("yyyy-MM-dd");
                            }
                            catch { }
                        }
                        else
                        {
                            // Labels without the dt_ prefix get the column's raw text, and DBNull
                            // becomes an empty string.
                            lbl.Text = dr[lbl.ID.Split('_')[1]].ToString();
                        }
                    }
                }
            }
        }
        public void InitTable(Table dt, string templatetype)
        {
            int pcid;
            int.TryParse(Request.QueryString["id"], out pcid);
            // The template type has its single quotes doubled before it goes into the SQL text,
            // and pcid is the parsed query string id.
            DataView dv = DBHelper.Instance.ExeDataSet("select * from helpdesk_pc_details where pcid=" + pcid + " and types='" + templatetype.Replace("'", "''") + "'").Tables[0].DefaultView;
            int count = dv.Count;
            // Steps two details at a time so each row holds two pairs of cells, a 15% name and a
            // 35% value. With 5 details, i takes 0, 2 and 4, and the last row gets only one pair.
            for (int i = 0; i < count; i += 2)
            {
                TableRow tablerow = new TableRow();
                TableCell col = new TableCell();
                col.Width = new Unit("15%");
                string val = "";


                col.HorizontalAlign = HorizontalAlign.Right;
                col.CssClass = "ys1";
                val = dv[i]["pname"].ToString();
                col.Text = val;
                tablerow.Cells.Add(col);



                col = new TableCell();
                col.CssClass = "ys2";
                col.Width = new Unit("35%");
                Label lblname = new Label();

                lblname.Text = dv[i]["pvalue"].ToString();
                col.Controls.Add(lblname);

                tablerow.Cells.Add(col);

                // Skips the second pair when the detail count is odd and this is the last item.
                if (i + 1 < count)
                {
                    col = new TableCell();
                    col.Width = new Unit("15%");

                    col.CssClass = "ys1";

                    col.HorizontalAlign = HorizontalAlign.Right;
                    val = dv[i + 1]["pname"].ToString();
                    col.Text = val;
                    tablerow.Cells.Add(col);

                    col = new TableCell();
                    col.CssClass = "ys2";
                    col.Width = new Unit("35%");
                    Label lblname2 = new Label();

                    lblname2.Text = dv[i + 1]["pvalue"].ToString();
                    col.Controls.Add(lblname2);

                    tablerow.Cells.Add(col);
                }
                dt.Rows.Add(tablerow);
            }



        }
    }
}
