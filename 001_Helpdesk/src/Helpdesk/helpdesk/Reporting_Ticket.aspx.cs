/*
 * Builds a monthly ticket report page from the helpdesk_lists table for a year picked in a
 * dropdown and a month picked from twelve link buttons. Page_Load, the month buttons and the year
 * dropdown all end in Bind, which works out the month's date range and then runs three reports.
 * GetSolvedRate gives the solved-or-closed percentage, GetTotal compares the month with the one
 * before it, and GetLastest3MonthTotal splits the three preceding months by status. The chosen
 * month is kept in ViewState so that changing the year keeps the same month.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using Helpdesk.BLL;

namespace helpdesk.helpdesk
{
public class Reporting_Ticket : System.Web.UI.Page
{public string sql="";

    protected UpdatePanel UpdatePanel1;
    protected HiddenField hf_dtfrom;
    protected HiddenField hf_dtto;
    protected PlaceHolder ph_month;
    protected DropDownList ddl_year;
    protected LinkButton lb_m1;
    protected LinkButton lb_m2;
    protected LinkButton lb_m3;
    protected LinkButton lb_m4;
    protected LinkButton lb_m5;
    protected LinkButton lb_m6;
    protected LinkButton lb_m7;
    protected LinkButton lb_m8;
    protected LinkButton lb_m9;
    protected LinkButton lb_m10;
    protected LinkButton lb_m11;
    protected LinkButton lb_m12;
    protected Label lbl_solvedclosed;
    protected Label lbl_totalticket;
    protected Label lbl_fs1;
    protected Label month1;
    protected Label total1;
    protected Label spend1;
    protected Label workday1;
    protected Label avgcount1;
    protected Label avgtime1;
    protected Label month2;
    protected Label total2;
    protected Label spend2;
    protected Label workday2;
    protected Label avgcount2;
    protected Label avgtime2;
    protected System.Web.UI.HtmlControls.HtmlGenericControl div_last3month;
    protected Literal lm1;
    protected Literal lm2;
    protected Literal lm3;
    protected Literal ls1;
    protected Literal ls2;
    protected Literal ls3;
    protected Literal lus1;
    protected Literal lus2;
    protected Literal lus3;
    protected Literal lpd1;
    protected Literal lpd2;
    protected Literal lpd3;
    protected Literal lt1;
    protected Literal lt2;
    protected Literal lt3;

    protected void Page_Load(object sender, EventArgs e)
    {
        
        // Finds the reporting navigation control two master pages up and marks the first entry as
        // current on every request, postbacks included.
        ReportingNav Reporting1 = Master.Master.FindControl("ContentPlaceHolder1").FindControl("Reporting1") as ReportingNav;
        Reporting1.CurrentIndex = 0;

        if (!Page.IsPostBack)
        {
            // On first load the report shows the current month of the current year; the dropdown
            // must be set before Bind, because Bind reads the year from it.
            DateTime dt = DateTime.Now;
            int month = dt.Month;
            ViewState["month"] = month;
            ReportingHelper.InitYear(ddl_year);
            ddl_year.SelectedValue = DateTime.Today.Year.ToString();
            setCurrentMonth(month);
            Bind(DateTime.Now);
           
        }
    }

    public void lbm_click(object sender, EventArgs e)
    {
        LinkButton lbt = (LinkButton)sender;
        // CommandArgument holds the month number, and setCurrentMonth matches buttons against it
        // by string.
        string m = lbt.CommandArgument.ToString();

        // Stored as a string here but as an int in Page_Load; the year handler calls ToString on
        // it, so either form works.
        ViewState["month"] = m;

        DateTime dt =DateTime.Parse( ddl_year.SelectedItem.Value+"-"+m+"-1");
        setCurrentMonth(int.Parse(m));

        Bind(dt);

        // Runs the client Comp() function again after the partial postback has replaced the panel
        // content.
        ScriptManager.RegisterStartupScript((LinkButton)sender, typeof(LinkButton), "init", "Comp();", true);
    }

    public void Bind(DateTime dt)
    {
        // Takes the year from the dropdown and only the month from dt, so any day or year in dt is
        // ignored.
        DateTime dt1 = DateTime.Parse(ddl_year.SelectedItem.Value + "-" +dt.Month + "-1");//本月的第一天
        DateTime dt2 = dt1.AddMonths(1);//下一个月
        // For the current month the end is capped to tomorrow, so the range runs up to and
        // includes today rather than into future days.
        if (dt2 > DateTime.Now)
        {
            dt2= DateTime.Now.AddDays(1);
        }
        // The range is also written to hidden fields in yyyy-MM-dd form so the client side can
        // read it.
        hf_dtfrom.Value = dt1.ToString("yyyy-MM-dd");
        hf_dtto.Value = dt2.ToString("yyyy-MM-dd");
        GetSolvedRate(dt1);
    
        GetTotal(dt1, dt2);
        GetLastest3MonthTotal(dt1);
    }


    public void GetSolvedRate(DateTime dt)
    {
        // Two result sets in one batch. DATEDIFF in months equal to zero keeps tickets created in
        // the same calendar month as dt. The first set counts those solved or closed, the second
        // counts all of them.
        sql = " select count(*) from helpdesk_lists where datediff(m,createdate,'" + dt + "')=0 and (status='solved' or isclose=1);  select count(*) from helpdesk_lists where datediff(m,createdate,'" + dt + "' )=0 ";
        DataSet ds = DBHelper.Instance.ExeDataSet(sql);
        lbl_solvedclosed.Text = ds.Tables[0].Rows[0][0].ToString();
        lbl_totalticket.Text = ds.Tables[1].Rows[0][0].ToString();
        // A month with no tickets shows 100 percent and skips the division by zero.
        if (lbl_totalticket.Text == "0")
        {
            lbl_fs1.Text = "100";
            return;
        }
        // Integer division truncates: 7 solved out of 9 gives 700 / 9 = 77.
        int result = 100 * int.Parse(lbl_solvedclosed.Text) / int.Parse(lbl_totalticket.Text);
        lbl_fs1.Text = result + "";
    }

    /// <summary>
    /// Puts the range dt1 to dt2 (suffix 1) beside the whole previous calendar month (suffix 2),
    /// showing ticket count, summed time, workdays, tickets per workday and time per ticket.
    /// </summary>
    public void GetTotal(DateTime dt1, DateTime dt2)
    {
        int totalValue1 = 0;
        int totalValue2 = 0;
        float spendValue1 = 0;
        float spendValue2 = 0;
        int workdayValue1 = 0;
        int workdayValue2 = 0;
        float avgcountValue1 = 0;
        float avgcountValue2 = 0;
        float avgtimeValue1 = 0;
        float avgtimeValue2 = 0;
        

        DateTime dt = DateTime.Parse(dt1.Year + "-" + dt1.Month +"-1");
        // The day before the first of the month falls in the previous month, so taking its year
        // and month gives that month's first day. For a March range, dt7_d is the last day of
        // February and dt7_1 is 1 February, and the range ends at dt1 (exclusive). This also
        // crosses years, so January goes back to December.
        DateTime dt7_d = dt.AddDays(-1);
        DateTime dt7_1 = DateTime.Parse(dt7_d.Year + "-" + dt7_d.Month + "-1");
        DateTime dt7_2 = dt1;

        workdayValue1 = HelpdeskHelper.GetWorkDate(dt1,dt2);
        workdayValue2 = HelpdeskHelper.GetWorkDate(dt7_1, dt7_2);
        sql = "";
        string sql2="";
        sql = " select   COUNT(*) as count from helpdesk_lists where createdate>='" + dt1 + "' and createdate<'" + dt2 + "' " + " select   COUNT(*) as count from helpdesk_lists where createdate>='" + dt7_1 + "' and createdate<'" + dt7_2 + "'  ";      
        // Converts the hour column to int, sums it and divides by 60.0 to give the spend figure.
        sql2 = " select   sum(convert(int,hour))/60.0 as totalhour from helpdesk_lists where createdate>='" + dt1 + "' and createdate<'" + dt2 + "'  " + " select   sum(convert(int,hour))/60.0 as totalhour from helpdesk_lists where createdate>='" + dt7_1 + "' and createdate<'" + dt7_2 + "'  ";

        try
        {
            DataSet ds = DBHelper.Instance.ExeDataSet(sql);
            totalValue1 = int.Parse(ds.Tables[0].Rows[0][0].ToString());
            totalValue2 = int.Parse(ds.Tables[1].Rows[0][0].ToString());
        }
        catch { }

        try
        {
            DataSet ds2 = DBHelper.Instance.ExeDataSet(sql2);
            // When no rows match, SUM returns NULL, whose text is empty, so float.Parse throws and
            // the spend stays 0.
            spendValue1 = float.Parse(ds2.Tables[0].Rows[0][0].ToString());
            spendValue2 = float.Parse(ds2.Tables[1].Rows[0][0].ToString());
        }
        catch { }

        // Tickets per workday: 20 tickets over 10 workdays gives 2.00. With no workdays it stays
        // 0.
        if (workdayValue1 > 0)
        {
            avgcountValue1 = (float)totalValue1 / (float)workdayValue1;
        }
        if (workdayValue2 > 0)
        {
            avgcountValue2 = (float)totalValue2 / (float)workdayValue2;
        }

        // Average time per ticket. It is only computed when there are tickets, otherwise it stays
        // 0.
        if (totalValue1 > 0)
        {
            avgtimeValue1 = spendValue1 / totalValue1;
        }

        if (totalValue2 > 0)
        {
            avgtimeValue2 = spendValue2 / totalValue2;
        }

        month1.Text = dt1.Month.ToString();
        month2.Text = dt7_1.Month.ToString();

        total1.Text = totalValue1.ToString();
        total2.Text = totalValue2.ToString();

        spend1.Text = spendValue1.ToString("0.00");
        spend2.Text = spendValue2.ToString("0.00");

        workday1.Text = workdayValue1.ToString();
        workday2.Text = workdayValue2.ToString();

        avgcount1.Text = avgcountValue1.ToString("0.00");
        avgcount2.Text = avgcountValue2.ToString("0.00");

        avgtime1.Text = avgtimeValue1.ToString("0.00");
        avgtime2.Text = avgtimeValue2.ToString("0.00");
    }

    /// <summary>
    /// basedate is the first of the selected month, so the three windows are the three whole months
    /// before it, oldest first; the selected month itself is not included.
    /// </summary>
    public void GetLastest3MonthTotal(DateTime basedate)
    {
        sql = "";
        sql = sql + @" 
select   COUNT(*) as count, status from helpdesk_lists where createdate>='" + basedate.AddMonths(-3) + "' and " +
@"
createdate<'" + basedate.AddMonths(-2) + @"'  group by status
 
 
 select   COUNT(*) as count, status from helpdesk_lists where createdate>='" + basedate.AddMonths(-2) + "' and " +
@"
createdate<'" + basedate.AddMonths(-1) + @"'  group by status
 
 
 select   COUNT(*) as count, status from helpdesk_lists where createdate>='" + basedate.AddMonths(-1) + "' and " +
@"
createdate<'" + basedate + @"'  group by status";

        // Three result sets, one per month, each holding a count for every status value found.
        DataSet ds = DBHelper.Instance.ExeDataSet(sql);

        int solved1 = 0;
        int unsolved1 = 0;
        int pending1 = 0;

        int solved2 = 0;
        int unsolved2 = 0;
        int pending2 = 0;

        int solved3 = 0;
        int unsolved3 = 0;
        int pending3 = 0;

        string m1 = "";
        string m2 = "";
        string m3 = "";

        // Labels for the three months, oldest to newest, matching the order of the tables.
        m1 = basedate.AddMonths(-3).ToString("yyyy年MM月");
        m2 = basedate.AddMonths(-2).ToString("yyyy年MM月");
        m3 = basedate.AddMonths(-1).ToString("yyyy年MM月");

        foreach (DataRow r in ds.Tables[0].Rows)
        {
            // Rows are matched against the names of TicketProcessStatus members. Any status other
            // than solved, unsolved or pending is left out, including from the totals below.
            if (r["status"].ToString() == TicketProcessStatus.solved.ToString())
            {
                solved1 = solved1 + int.Parse(r["count"].ToString());
            }
            if (r["status"].ToString() == TicketProcessStatus.unsolved.ToString())
            {
                unsolved1 = unsolved1 + int.Parse(r["count"].ToString());
            }
            if (r["status"].ToString() == TicketProcessStatus.pending.ToString())
            {
                pending1 = pending1 + int.Parse(r["count"].ToString());
            }
        }

        foreach (DataRow r in ds.Tables[1].Rows)
        {
            if (r["status"].ToString() == TicketProcessStatus.solved.ToString())
            {
                solved2 = solved2 + int.Parse(r["count"].ToString());
            }
            if (r["status"].ToString() == TicketProcessStatus.unsolved.ToString())
            {
                unsolved2 = unsolved2 + int.Parse(r["count"].ToString());
            }
            if (r["status"].ToString() == TicketProcessStatus.pending.ToString())
            {
                pending2 = pending2 + int.Parse(r["count"].ToString());
            }
        }

        foreach (DataRow r in ds.Tables[2].Rows)
        {
            if (r["status"].ToString() == TicketProcessStatus.solved.ToString())
            {
                solved3 = solved3 + int.Parse(r["count"].ToString());
            }
            if (r["status"].ToString() == TicketProcessStatus.unsolved.ToString())
            {
                unsolved3 = unsolved3 + int.Parse(r["count"].ToString());
            }
            if (r["status"].ToString() == TicketProcessStatus.pending.ToString())
            {
                pending3 = pending3 + int.Parse(r["count"].ToString());
            }
        }


        lm1.Text = m1;
        lm2.Text = m2;
        lm3.Text = m3;

        ls1.Text = solved1.ToString();
        ls2.Text = solved2.ToString();
        ls3.Text = solved3.ToString();

        lus1.Text = unsolved1.ToString();
        lus2.Text = unsolved2.ToString();
        lus3.Text = unsolved3.ToString();

        lpd1.Text = pending1.ToString();
        lpd2.Text = pending2.ToString();
        lpd3.Text = pending3.ToString();

        // Each month's total is the sum of the three counted statuses only, not every ticket
        // created in that month.
        lt1.Text = (solved1 + unsolved1 + pending1).ToString();
        lt2.Text = (solved2 + unsolved2 + pending2).ToString();
        lt3.Text = (solved3 + unsolved3 + pending3).ToString();

    }

    /// <summary>
    /// Highlights the button whose CommandArgument equals the month written without padding, so "3"
    /// matches and "03" would not. It resets every other button to the plain style.
    /// </summary>
    public void setCurrentMonth(int month)
    {
        foreach (Control c in ph_month.Controls)
        {
            if (c is LinkButton)
            {
                LinkButton b = (LinkButton)c;
                if (b.CommandArgument.ToString() == month.ToString())
                {
                    b.CssClass = "btn btn-flat btn-xs bg-green";
                }
                else
                {
                    b.CssClass = "btn btn-flat btn-xs";
                }
            }
        }
    }
    protected void ddl_year_SelectedIndexChanged(object sender, EventArgs e)
    {
        // Rebuilds the first day of the newly selected year using the month remembered in
        // ViewState, then refreshes the report and the client script the same way the month
        // buttons do.
        DateTime dt = DateTime.Parse(ddl_year.SelectedItem.Value + "-" + (ViewState["month"]).ToString() + "-1");
        Bind(dt);
        ScriptManager.RegisterStartupScript((DropDownList)sender,typeof(DropDownList), "init", "Comp();", true);
    }
}
}
