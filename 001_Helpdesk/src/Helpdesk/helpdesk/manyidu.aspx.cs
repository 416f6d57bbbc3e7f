/*
 * Reports, per period, the percentage of rated helpdesk tickets whose ispoint is 3, 4 or 5,
 * optionally limited to one top-level category from ddl_cat. ViewState["types"] selects the month,
 * quarter or year view. The three link buttons set it and, like the two drop-down handlers, call
 * Bind, which highlights the active button and runs BindMonth, BindQuarter or BindYear. Each of
 * these builds one SQL batch with a grouped count per period, runs it once, turns each result
 * table into a percentage with getManyiDu, and writes an HTML table to lbl_month and a JSON array
 * of ChartItem objects to lbl_data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using Helpdesk;
using Helpdesk.BLL;

namespace helpdesk.helpdesk
{
    public partial class manyidu : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            var contentPlaceHolder1 = (ContentPlaceHolder)this.Master.Master.FindControl("ContentPlaceHolder1");
            var index1 = contentPlaceHolder1.FindControl("Reporting1") as ReportingNav;
            index1.CurrentIndex = 16;


            if (!Page.IsPostBack)
            {
                InitYear();
                try
                {

                    // InitYear always adds the current year, so this selection normally succeeds;
                    // a failure is swallowed.
                    ddl_year.SelectedValue = DateTime.Today.Year.ToString();

                }
                catch
                {

                }
                DataSet ds = CategoryHelper.GetTopCategory();
                ddl_cat.DataSource = ds;
                ddl_cat.DataTextField = "catname";
                ddl_cat.DataValueField = "id";
                ddl_cat.DataBind();

                // Bind reads this key without a null check, so it must be set before the first
                // call; month view is the default.
                ViewState["types"] = "month";
                Bind();

            }
        }

        public void Bind()
        {
            // A value other than the three names matches no branch, and then no Bind method runs.
            string types = ViewState["types"].ToString();

            if (types == "month")
            {
                lb_year.CssClass = "btn";
                lb_quarter.CssClass = "btn";
                lb_month.CssClass = "btn  bg-green";
                BindMonth();
            }


            if (types == "quarter")
            {
                lb_year.CssClass = "btn";
                lb_quarter.CssClass = "btn  bg-green";
                lb_month.CssClass = "btn ";
                BindQuarter();
            }

            if (types == "year")
            {
                lb_year.CssClass = "btn  bg-green";
                lb_quarter.CssClass = "btn ";
                lb_month.CssClass = "btn ";
                BindYear();
            }


        }

        /// <summary>
        /// Covers six calendar years ending at the selected one: for a selected year Y the columns
        /// are Y-5 through Y, and the batch holds one statement per year in that order.
        /// </summary>
        public void BindYear()
        {
            string t1 = "";
            string t2 = "";



            string sql = "";
            string tb = "<table class=table><tr>";
            // An empty value leaves out the category filter; otherwise category1id is compared
            // with the parsed id, which is 0 when the value isn't an integer.
            string cat = ddl_cat.SelectedItem.Value;
            int catId;
            int.TryParse(cat, out catId);
         
            int startyear = 2000;
            for (int i =-5; i <= 0; i ++)
            {
                
                startyear =int.Parse( ddl_year.SelectedItem.Value )+ i;
                t1 = startyear + "-1-1";

                tb += "<th>" + startyear + "年 </th>";
                DateTime dt = DateTime.Parse(t1);
                // The upper bound is exclusive and, unlike t1, is written with
                // DateTime.ToString(), so its text follows that method's default format.
                t2 = dt.AddYears(1).ToString();
                if (cat == "")
                {
                    sql += "  select ispoint, COUNT(*) count from helpdesk_lists  where createdate>='" + t1 + "' and createdate <'" + t2 + "' and ispoint!=0 group by ispoint ; ";
                }
                else
                {
                    sql += "  select ispoint, COUNT(*) count from helpdesk_lists  where  category1id=" + catId + " and  createdate>='" + t1 + "' and createdate <'" + t2 + "' and ispoint!=0 group by ispoint ; ";
                }

            }
            tb = tb + "</tr>";

            DataSet ds = DBHelper.Instance.ExeDataSet(sql);
            List<object> values = new List<object>();
            string cur_bl = "0";
            for (int i = -5; i <= 0; i++)
            {
                startyear = int.Parse(ddl_year.SelectedItem.Value) + i;
                // Offsets map the loop onto result tables: i = -5 reads table 0 and i = 0 reads
                // table 5. This relies on the batch returning one table per statement, even when a
                // period has no rows.
                DataTable dt = ds.Tables[i + 5];
                cur_bl = getManyiDu(dt);
                tb =tb+ "<td>"+cur_bl + "</td>";
                ChartItem<string, string, string> item = new ChartItem<string, string, string>(startyear + "年", cur_bl, "年");
                values.Add(item);
            }
            tb += "</tr><tr><td colspan=20></td></tr></table>";
            System.Web.Script.Serialization.JavaScriptSerializer json = new System.Web.Script.Serialization.JavaScriptSerializer();
            // JavaScriptSerializer writes the public fields of each ChartItem, producing an array
            // of objects with name, value and group members, all strings, assigned to a script
            // variable named data.
            lbl_data.Text  = "<script>data=" + json.Serialize(values) + "</script>";
            lbl_month.Text = tb;
        }
        /// <summary>
        /// Splits the selected year into quarters: i takes 1, 4, 7 and 10, each start month spans
        /// three months through AddMonths(3), and count numbers the header columns 1 to 4.
        /// </summary>
        public void BindQuarter()
        {
            string t1 = "";
            string t2 = "";



            string sql = "";
            string tb="<table class=table><tr>";
            string cat = ddl_cat.SelectedItem.Value;
            int catId;
            int.TryParse(cat, out catId);
          
            int count = 1;
            for (int i = 1; i < 13; i+=3)
            {
               
                tb += "<th>第" + count + "季度 </th>";
                t1 = (ddl_year.SelectedItem.Value +"-" +i+"-1");
                DateTime dt = DateTime.Parse(t1);
                t2 = dt.AddMonths(3).ToString();
                if (cat == "")
                {
                    sql += "  select ispoint, COUNT(*) count from helpdesk_lists  where createdate>='" + t1 + "' and createdate <'" + t2 + "' and ispoint!=0 group by ispoint ; ";
                }
                else
                {
                    sql += "  select ispoint, COUNT(*) count from helpdesk_lists  where  category1id=" + catId + " and  createdate>='" + t1 + "' and createdate <'" + t2 + "' and ispoint!=0 group by ispoint ; ";
                }

                count ++;
            }
            tb = tb + "</tr>";

            DataSet ds = DBHelper.Instance.ExeDataSet(sql);
            List<object> values = new List<object>();
            string cur_bl = "0";
            for (int i = 1; i < 5; i++)
            {

                // Quarter i (1 to 4) reads table i - 1, matching the order in which the four
                // statements were appended.
                DataTable dt = ds.Tables[i - 1];
                cur_bl = getManyiDu(dt);
                tb = tb + "<td>" + cur_bl + "</td>";
                ChartItem<string, string, string> item = new ChartItem<string, string, string>(i + "季", cur_bl, "季");
                values.Add(item);
            }
            tb += "</tr><tr><td colspan=20></td></tr></table>";
            System.Web.Script.Serialization.JavaScriptSerializer json = new System.Web.Script.Serialization.JavaScriptSerializer();
            lbl_data.Text = "<script>data=" + json.Serialize(values) + "</script>";
            lbl_month.Text = tb;
      
        }
        /// <summary>
        /// Builds one statement per month of the selected year, each bounded by the 1st of that
        /// month and the 1st of the next, so the batch yields twelve tables read back as table i -
        /// 1 for month i.
        /// </summary>
        public void BindMonth()
        {
            string t1 = "";
            string t2 = "";



            string sql = "";
            string tb="<table class=table><tr>";
            string cat = ddl_cat.SelectedItem.Value;
            int catId;
            int.TryParse(cat, out catId);
         
            for (int i = 1; i < 13; i++)
            {
               
                tb += "<th>" + i + "月 </th>";
                t1 = (ddl_year.SelectedItem.Value +"-" +i+"-1");
                DateTime dt = DateTime.Parse(t1);
                t2 = dt.AddMonths(1).ToString();
                if (cat == "")
                {
                    sql += "  select ispoint, COUNT(*) count from helpdesk_lists  where createdate>='" + t1 + "' and createdate <'" + t2 + "' and ispoint!=0 group by ispoint ; ";
                }
                else
                {
                    sql += "  select ispoint, COUNT(*) count from helpdesk_lists  where  category1id=" + catId + " and  createdate>='" + t1 + "' and createdate <'" + t2 + "' and ispoint!=0 group by ispoint ; ";
                }

            }
        tb = tb + "</tr>";

            DataSet ds = DBHelper.Instance.ExeDataSet(sql);
            List<object> values = new List<object>();
              string cur_bl ="0";
            for (int i = 1; i <13; i++)
            {
               
                DataTable dt = ds.Tables[i - 1];
                cur_bl = getManyiDu(dt);
              tb =tb+ "<td>"+cur_bl + "</td>";
                ChartItem<string, string, string> item = new ChartItem<string, string, string>(i + "月", cur_bl, "月");
                values.Add(item);
            }
        tb += "</tr><tr><td colspan=20></td></tr></table>";
        System.Web.Script.Serialization.JavaScriptSerializer json = new System.Web.Script.Serialization.JavaScriptSerializer();
        lbl_data.Text = "<script>data=" + json.Serialize(values) + "</script>";
        lbl_month.Text = tb;

        }

        /// <summary>
        /// Fills ddl_year with eight years, from five before the current year to two after it.
        /// </summary>
        public void InitYear()
        {
            int nowyear = DateTime.Now.Year;
            for (int i = nowyear - 5; i <= nowyear + 2; i++)
            {
                ddl_year.Items.Add(i.ToString());
            }
        }

        /// <summary>
        /// 获取满意度
        /// </summary>
        public string getManyiDu(DataTable dt)
        {
            // Sums count over all rows, then over the rows whose ispoint is 3, 4 or 5, and returns
            // the integer percentage of the second over the first. Example: rows (5, 6), (4, 2),
            // (1, 2) give 8 of 10, so "80"; 2 of 3 gives "66" because the division truncates.
            int allcount = 0;
            int lowcount = 0;
            string ispoint = "0";
            foreach (DataRow r in dt.Rows)
            {

                allcount += int.Parse(r["count"].ToString());

            }

            foreach (DataRow r in dt.Rows)
            {
                ispoint = r["ispoint"].ToString();
                if (ispoint == "3" || ispoint == "4" || ispoint == "5")
                {
                    lowcount += int.Parse(r["count"].ToString());
                }


            }

            // A period with no rated tickets reports "100" instead of dividing by zero.
            if (allcount == 0)
            {
                return "100";
            }
            else
            {
                return (100 * lowcount / allcount).ToString();
            }
        }
        protected void ddl_year_SelectedIndexChanged(object sender, EventArgs e)
        {
            Bind();
        }
        protected void ddl_cat_SelectedIndexChanged(object sender, EventArgs e)
        {
            Bind();
        }

        protected void lb_month_Click(object sender, EventArgs e)
        {

            // The stored type lets later postbacks from the drop-downs redraw the same view.
            ViewState["types"] = "month";
            Bind();
        }
        protected void lb_quarter_Click(object sender, EventArgs e)
        {
            ViewState["types"] = "quarter";
            Bind();
        }
        protected void lb_year_Click(object sender, EventArgs e)
        {
            ViewState["types"] = "year";
            Bind();
        }
    }

    /// <summary>
    /// 图表数据项 {name, value, group}
    /// </summary>
    public class ChartItem<T1, T2, T3>
    {
        /// <summary>
        /// These are public fields, which JavaScriptSerializer includes, so these three names
        /// become the keys of each serialized chart entry.
        /// </summary>
        public T1 name;
        public T2 value;
        public T3 group;
        public ChartItem(T1 name, T2 value, T3 group)
        {
            this.name = name;
            this.value = value;
            this.group = group;
        }
    }
}
