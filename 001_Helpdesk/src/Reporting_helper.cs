/*
 * Helpers for Web Forms report pages: filling a year list, highlighting the selected month button,
 * and building a month calendar table of per-item daily counts. CountWeekAndDay takes a summary
 * table (name, count per item) and a detail table (name, createdate per record). It renders one
 * header row, then one row per summary item, into the given HtmlTable. Each day cell counts the
 * item's detail rows for that day through a DataView filter. Weekend header cells get an extra CSS
 * class.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data;

public class ReportingHelper
{
    #region 初始化年
    /// <summary>
    /// Appends eight years, from five before the current year through two after. Items are added,
    /// not replaced, so a second call duplicates them.
    /// </summary>
    public static void InitYear(ListControl ddl_year)
    {
        int iYear = DateTime.Now.Year;
        for (int i = iYear - 5; i <= iYear + 2; i++)
        {
            ddl_year.Items.Add(i.ToString());
        }
    }
    #endregion


    /// <summary>
    /// Gives the green class to each LinkButton whose CommandArgument text equals month and resets
    /// the class on all the others. Controls that are not LinkButtons are ignored. The comparison
    /// is textual, so an argument of "03" does not match 3.
    /// </summary>
    public static void setCurrentMonth(int month,PlaceHolder ph_month)
    {
        foreach (Control c in ph_month.Controls)
        {
            if (c is LinkButton)
            {
                LinkButton btn_month = (LinkButton)c;
                if (btn_month.CommandArgument.ToString() == month.ToString())
                {
                    btn_month.CssClass = "btn btn-flat btn-xs bg-green";
                }
                else
                {
                    btn_month.CssClass = "btn btn-flat btn-xs";
                }
            }
        } 
    }


    //to count day
    public static void CountWeekAndDay(DateTime dt, DataTable dtSum, DataTable dtDetail, HtmlTable tbl_cal)
    {
        string sMonth = "";

        int dtmonth = dt.Month; 
        // Zero-pads the month to two digits for the header caption, e.g. 3 becomes "03".
        if (dtmonth <= 9)
        {
            sMonth = "0" + dtmonth;
        }
        else
        {
            sMonth = dtmonth.ToString();
        }

        string sFilterItem = "";
        string sFilter = "";
        string tdHtml = "";
        int len = dtSum.Rows.Count;
        // Columns are one label column, one per day and one total column, hence days + 2. A 30-day
        // month gives 32 columns, with days at indexes 1..30.
        int monthDays = DateTime.DaysInMonth(dt.Year, dt.Month) + 2;
     
        DateTime dtBegin;
        // The first of the month at midnight: column j maps to dtBegin + (j−1) days.
        dtBegin = DateTime.Parse(dt.Year + "-" + dt.Month + "-01");


        // i runs up to len inclusive. Row 0 is the header, and rows 1..len map to dtSum rows i−1.
        for (var i = 0; i <= len; i++)
        {
            HtmlTableRow tr = new HtmlTableRow();
            if (i == 0)
            {

                for (var j = 0; j < monthDays; j++)
                {
                    if (j == 0)
                    {
                        HtmlTableCell tdHeader1 = new HtmlTableCell();
                        tdHeader1.Attributes.Add("class", "tbheader");
                        tdHeader1.Controls.Add(new LiteralControl("<div class=bioheader>" + dt.Year + "年" + sMonth + "月<br>问题数</div>"));
                        tr.Cells.Add(tdHeader1);
                    }
                    else if (j == monthDays - 1)
                    {
                        HtmlTableCell tdHeader1 = new HtmlTableCell();
                        tdHeader1.Attributes.Add("class", "tbheader");
                        tdHeader1.Controls.Add(new LiteralControl("<div class=tbtotal>合计</div>"));
                        tr.Cells.Add(tdHeader1);
                    }
                    else
                    {
                        // DayOfWeek.ToString gives the English enum name, which is compared to
                        // pick out Saturday and Sunday columns.
                        string dtDayOfWeek = dtBegin.AddDays(j - 1).DayOfWeek.ToString();
                        if (dtDayOfWeek !="Saturday" && dtDayOfWeek !="Sunday" ) 
                        {
                            HtmlTableCell tdHeader1 = new HtmlTableCell();
                            tdHeader1.Attributes.Add("class", "tbheader");
                            // Day numbers below 10 are zero-padded, e.g. 7 becomes "07".
                            if (j <= 9)
                            {
                                tdHeader1.Controls.Add(new LiteralControl("0" + j.ToString()));
                            }
                            else
                            {
                                tdHeader1.Controls.Add(new LiteralControl(j.ToString()));
                            }
                            tr.Cells.Add(tdHeader1);
                        }
                        else
                        {
                             
                            HtmlTableCell tdHeader1 = new HtmlTableCell();
                            tdHeader1.Attributes.Add("class", "tbheader weekday");
                            if (j <= 9)
                            {
                                tdHeader1.Controls.Add(new LiteralControl("0" + j.ToString()));
                            }
                            else
                            {
                                tdHeader1.Controls.Add(new LiteralControl(j.ToString()));
                            }
                            tr.Cells.Add(tdHeader1);
                            
                        }
                    }

                }
            }
            else
            {
                


                for (var j = 0; j < monthDays; j++)
                {
                    if (j == 0)
                    {


                        HtmlTableCell tdCell0 = new HtmlTableCell();
                        tdCell0.Attributes.Add("class", "tbheader hd");
                        // The item name is HTML-encoded before it goes into a literal. The total
                        // column shows dtSum's "count" value as stored.
                        tdCell0.Controls.Add(new LiteralControl(HttpUtility.HtmlEncode(dtSum.Rows[i - 1]["name"].ToString())));
                        tr.Cells.Add(tdCell0);

                    }
                    else if (j == monthDays - 1)
                    {
                        HtmlTableCell tdCell0 = new HtmlTableCell();
                        tdCell0.Attributes.Add("class", "tbcell");
                        tdCell0.Controls.Add(new LiteralControl(dtSum.Rows[i - 1]["count"].ToString()));
                        tr.Cells.Add(tdCell0);

                    }
                    else
                    {
                        // Single quotes in the name are doubled because RowFilter takes the name
                        // as a quoted string literal.
                        sFilterItem = dtSum.Rows[i - 1]["name"].ToString().Replace("'", "''");
                        // RowFilter expressions delimit dates with #. Each cell covers the
                        // half-open range from that day's midnight to the next day's midnight.
                        sFilter = " ( createdate >= #" + dtBegin.AddDays(j - 1) + "#  and  createdate < #" + dtBegin.AddDays(j) + "# ) ";
                        // A new DataView per cell rescans dtDetail, so work grows with items ×
                        // days × detail rows.
                        DataView dv = new DataView(dtDetail);
                        dv.RowFilter = "   name='" + sFilterItem + "' and " + sFilter;
                        // Non-zero counts go inside a div with class cellred. Days with no records
                        // get &nbsp; so the cell still renders.
                        if (dv.Count > 0)
                        {
                            HtmlTableCell tdCell0 = new HtmlTableCell();
                            tdCell0.Attributes.Add("class", "tbcell");
                            tdHtml = "";
                            tdHtml = "<div class=cellred>" + dv.Count + "</div>";
                            tdCell0.Controls.Add(new LiteralControl(tdHtml));

                            tr.Cells.Add(tdCell0);
                        }
                        else
                        {
                            HtmlTableCell tdCell0 = new HtmlTableCell();
                            tdCell0.Attributes.Add("class", "tbcell");
                            tdCell0.Controls.Add(new LiteralControl("&nbsp;"));

                            tr.Cells.Add(tdCell0);
                        }
                    }

                }
            }
            // Every row is added to the table in order, the header first and then one row per
            // summary item.
            tbl_cal.Rows.Add(tr);
        }
    }
    
}
