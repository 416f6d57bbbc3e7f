/*
 * Reports tickets created per month for one year, picked from a row of year link buttons in
 * ph_year. The chosen year lives in ViewState["year"]. setCurrentYear relabels the buttons on
 * first load and highlights the one matching that year, and GetData queries helpdesk_lists for it.
 * The monthly counts are output twice: as a JSON array assigned to a script variable in lbl_data,
 * and as a twelve-column HTML table in lbl_month.
 */
using NPOI.XSSF.UserModel;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace helpdesk.helpdesk
{
    public partial class Reporting_Trending : System.Web.UI.Page
    {
        
        protected void Page_Load(object sender, EventArgs e)
        {
            var c = (ContentPlaceHolder)Master.Master.FindControl("ContentPlaceHolder1");
            var nav = (ReportingNav)c.FindControl("Reporting1");
            nav.CurrentIndex = 4;
            if (!this.Page.IsPostBack)
            {

                int year = DateTime.Today.Year;
                
                ViewState["year"] = year;

                setCurrentYear(year,true);                 
                GetData();
            }
        }


        public void setCurrentYear(int year,bool init)
        {

            foreach (Control c in ph_year.Controls)
            {
                if (c is LinkButton)
                {
                    var lb_year = (LinkButton)c;

                    if (init)
                    {
                        // On first load, each button's CommandArgument is an offset from the
                        // current year, e.g. 2015 with offset -2 labels it 2013. Later calls keep
                        // the existing labels.
                        lb_year.Text= (year+int.Parse(lb_year.CommandArgument.ToString())).ToString();
                    }

                    // Compares button text, so only buttons labelled with the given year turn
                    // green.
                    if (lb_year.Text == year.ToString())
                    {
                        lb_year.CssClass = "btn btn-flat btn-xs bg-green";
                    }
                    else
                    {
                        lb_year.CssClass = "btn btn-flat btn-xs";

                    }

                }
            }


        }

        protected void lby_click(object sender, EventArgs e)
        {
            LinkButton lby = (LinkButton)sender;
            // The button's label is the year. Storing it as a string works because GetData reads
            // it through ToString.
            ViewState["year"] = lby.Text;
            setCurrentYear(int.Parse(lby.Text),false);
            GetData();
        }
        
        public void GetData()
        {
            string firstdate = ViewState["year"].ToString();
            // Covers the whole year as a half-open range, e.g. 2015-1-1 up to but not including
            // 2016-01-01.
            string str_startdate = firstdate+"-1-1";
            DateTime dt_start = DateTime.Parse(str_startdate);
            DateTime dt_end = dt_start.AddYears(1);
            string str_enddate = dt_end.ToString("yyyy-MM-dd");

            // CONVERT style 1 yields mm/dd/yy, and varchar(2) keeps only the month, e.g. "03".
            // Grouping on it counts tickets per month, and [group] is the same constant label on
            // every row.
            string sql = @" select   CONVERT(varchar(2), createdate , 1) as name, COUNT(*) value ,'月份' as [group]  from   helpdesk_lists where createdate>='" + str_startdate + @"' and createdate<'" + str_enddate + @"'   group by  CONVERT(varchar(2), createdate , 1) ";

            var source1 = DBHelper.Instance.ExeDataSet(sql).Tables[0];

            var data = new List<object>();
            foreach (DataRow row in source1.Rows)
            {
                var x = new{

                    name = row["name"],
                    value = row["value"],
                    group= row["group"] 
                
                };
                data.Add(x);
            }

            var javaScriptSerializer = new System.Web.Script.Serialization.JavaScriptSerializer();

            // The serialized list is assigned to a global data variable inside a script tag. Each
            // element has name, value and group.
            lbl_data.Text = "<script>data=" + javaScriptSerializer.Serialize(data) + "</script>";



            string str = "<table class=table><tr>";

            for (int i = 1; i < 13; i++)
            {

                str += "<th>" + i + "月 </th>";
            }

            str += "</tr>";


            DataView dv = new DataView();

            string value = "0";
            // Fills one cell per month from 1 to 12. A month with no tickets has no row in source1
            // and shows 0.
            for (int i = 1; i < 13; i++)
            {
                value = "0";
                dv = new DataView(source1);
                dv.RowFilter = "name=" + i;
                if (dv.Count > 0)
                {
                    value = dv[0]["value"].ToString();
                }

                str = str + "<td>" + value + "</td>";


            }

            str += "</tr><tr><td colspan=20></td></tr></table>";

            lbl_month.Text = str;



        }
    }
}
