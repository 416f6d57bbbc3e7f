/*
 * Computes two consecutive reporting periods for a given date and writes them as an object with
 * keys d1 to d4. d1..d2 is the period containing "dt" and d3..d4 is the period after it. "types"
 * chooses weekly, monthly, quarterly or yearly. The Get* helpers snap the date to the period
 * start, and the end days are derived from that start. Keys and values use single quotes, so the
 * text is not strict JSON. An unknown type writes "{}".
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace Worklog.Worklog.ajax
{
    public partial class weeklyreport_getdt : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // DateTime.Parse throws on a missing or unreadable "dt", so every branch relies on a
            // valid date.
            DateTime dt = DateTime.Parse(Request["dt"]);
            string result = "";
             

            if (Request["types"] == "weekly")
            {
                // Passing 1 starts weeks on Monday. d2 is Monday+4 (Friday), and d3/d4 are the
                // next Monday and Friday (+7, +11), so only working days are covered.
                dt = GetWeekStart(dt, 1);
                 result = "{ 'd1':'" + dt.ToString("yyyy-MM-dd") + "', 'd2':'" + dt.AddDays(4).ToString("yyyy-MM-dd") + "' ,";
                 result = result + "  'd3':'" + dt.AddDays(7).ToString("yyyy-MM-dd") + "', 'd4':'" + dt.AddDays(11).ToString("yyyy-MM-dd") + "' } ";
                Response.Write(result);
                return;

            }

             
            if (Request["types"] == "monthly")
            {

                dt = GetMonthStart(dt);
                int dayslen = DateTime.DaysInMonth(dt.Year, dt.Month);
                // The month end is built as year-month-lastday without zero padding. For example,
                // February of a non-leap year gives "...-2-28", unlike the padded d1.
                string dt2 = dt.Year + "-" + dt.Month + "-" + dayslen;

                // Adding one month to the first of a month always lands on the next month's first,
                // and December rolls into January of the following year.
                DateTime nextmonth = dt.AddMonths(1);
                int nextdayslen = DateTime.DaysInMonth(nextmonth.Year, nextmonth.Month);
                string dt3 = nextmonth.Year + "-" + nextmonth.Month + "-" + nextdayslen;

                result = "{ 'd1':'" + dt.ToString("yyyy-MM-dd") + "', 'd2':'" + dt2 + "' ,";
                result = result + "  'd3':'" + nextmonth.ToString("yyyy-MM-dd") + "', 'd4':'" + dt3 + "' } ";
                Response.Write(result);
                return;

                
            }
            if (Request["types"] == "quarterly")
            {

                // The date snaps to its quarter start; each end is the next start minus one day.
                // For example, a May date gives d1 April 1, d2 June 30, d3 July 1 and d4 September
                // 30.
                dt = GetQuarterDay(dt);
                DateTime dt2 = dt.AddMonths(3);
                DateTime enddate1 = dt2.AddDays(-1);
                DateTime dt3 = dt2.AddMonths(3);
                DateTime enddate = dt3.AddDays(-1);

                result = "{ 'd1':'" + dt.ToString("yyyy-MM-dd") + "', 'd2':'" + enddate1.ToString("yyyy-MM-dd") + "' ,";
                result = result + "  'd3':'" + dt2.ToString("yyyy-MM-dd") + "', 'd4':'" + enddate.ToString("yyyy-MM-dd") + "' } ";
                Response.Write(result);
                return;


            }
            
            if (Request["types"] == "yearly")
            {
                // The date snaps to January 1 of its year. d2 is December 31 of that year, and
                // d3..d4 span the whole next year.
                dt = GetYearDay(dt);
                DateTime dt2 = dt.AddYears(1);
                DateTime enddate1 = dt2.AddDays(-1);
                DateTime dt3 = dt2.AddYears(1);
                DateTime enddate = dt3.AddDays(-1);

                result = "{ 'd1':'" + dt.ToString("yyyy-MM-dd") + "', 'd2':'" + enddate1.ToString("yyyy-MM-dd") + "' ,";
                result = result + "  'd3':'" + dt2.ToString("yyyy-MM-dd") + "', 'd4':'" + enddate.ToString("yyyy-MM-dd") + "' } ";
                Response.Write(result);
                return;
            }
            Response.Write("{}");
           
        }


        /// <summary>

        /// 获得本周的开始或者结束日期

        /// </summary>

        /// <param name="startDate">日期</param>

        /// <param name="weekStart">0表示周日至周六为一周, 1表示周一至周日为一周</param>

        /// <returns></returns> 
        public DateTime GetWeekStart(DateTime startDate, int weekStart) {
            // DayOfWeek numbers Sunday as 0 through Saturday as 6.
            int weekday = (int)startDate.DayOfWeek;

            // With weekStart 1 and a Wednesday (3), 1−3 moves back 2 days to Monday. A Sunday (0)
            // falls below 1 and moves 1−0−7 = −6 days to the previous Monday, so Sunday ends the
            // week.
            if (weekday > weekStart) {
                return startDate.AddDays(weekStart - weekday);
            } else if (weekday < weekStart) {
                return startDate.AddDays(weekStart - weekday - 7);
            }


            // The date already falls on the week's first day, so it is returned unchanged.
            return startDate;
        }

        public DateTime GetMonthStart(DateTime startDate) {
            // Builds the first day of the same month; the time of day is dropped.
            return Convert.ToDateTime(startDate.Year + "-" + startDate.Month + "-01");
        }

        public DateTime GetQuarterDay(DateTime startDate) {
            int month = startDate.Month;
            DateTime dt = DateTime.Now;

            switch (month)
            {
                case 1:
                case 2:
                case 3:
                    dt = DateTime.Parse(startDate.Year + "-01-01");

                    break;
                case 4:
                case 5:
                case 6:
                    dt = DateTime.Parse(startDate.Year + "-04-01");
                    break;
                case 7:
                case 8:
                case 9:
                    dt = DateTime.Parse(startDate.Year + "-07-01");
                    break;
                // Months 10 to 12 fall to the default branch, the fourth quarter.
                default:
                    dt = DateTime.Parse(startDate.Year + "-10-01");
                    break;
            }

            return dt;
        }

        public DateTime GetYearDay(DateTime startDate) {
            return DateTime.Parse(startDate.Year + "-1-1");
        }
    }
}
