/*
 * Edits one report per user per period, where a period is a week, month, quarter, mid-year (年中) or
 * year-end (年末) label. Page_Load stores the current week and month labels in ViewState on the
 * first request and builds lbl_title as year + "年 " + label. That title, together with uid, is the
 * key that Initdata, btnSave_Click and btnDel_Click use on helpdesk_report. BindMonth feeds the
 * repeater a fixed list of period labels, and rpt_momth_ItemDataBound renders each one and marks
 * the one matching ViewState. rpt_momth_ItemCommand stores the label that was clicked, rebuilds
 * the title and reloads the tree and the report.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using System.Collections;
using System.Web.UI.HtmlControls;

namespace helpdesk.helpdesk
{
    public partial class Weekly_Report : System.Web.UI.Page
    {
        /// <summary>
        /// Set from UserHelper.GetUserId in every Page_Load, because fields do not survive
        /// postbacks. The save and delete handlers rely on Page_Load having run first in the page
        /// lifecycle.
        /// </summary>
        public int uid = 0;
        /// <summary>
        /// Week label of the form 第N周. It is reloaded from ViewState before each repeater item is
        /// bound, because its field value is lost between requests.
        /// </summary>
        public string currentWeek = ""; 
        /// <summary>
        /// Selected month, quarter, 年中 or 年末 label. Each repeater item is compared against it to
        /// decide which one is marked active.
        /// </summary>
        public string currentMonth = ""; 
        /// <summary>
        /// Scratch week label, rebuilt on each pass of the week loop in rpt_momth_ItemDataBound.
        /// </summary>
        public string temp = "";
        /// <summary>
        /// Written to the username column only when btnSave_Click inserts a new row.
        /// </summary>
        public string username = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            // These assignments run on postbacks too, so the click handlers always see the current
            // user.
            this.uid = UserHelper.GetUserId;
            username = UserHelper.GetUserName;
            if (!this.Page.IsPostBack)
            {
                // The week label uses weekofyear. For example, in a year whose 1 January is a
                // Monday, day 10 gives days = 9 + 1 = 10, so 10 / 7 + 1 = week 2 and the label is
                // 第2周.
                this.ViewState["week"] = currentWeek = "第" + weekofyear(DateTime.Today) + "周";
                this.ViewState["month"] = currentMonth = DateTime.Today.Month + "月";
                int curYear = DateTime.Now.Year;
                // Offers six years: three before the current year through two after it.
                for (int i = curYear - 3; i <= curYear + 2; i++)
                {
                    this.ddl_year.Items.Add(i.ToString());
                }
                // SelectedValue throws when no item has the given value. That exception is ignored
                // here.
                try
                {
                    this.ddl_year.SelectedValue = DateTime.Today.Year.ToString();
                }
                catch
                {
                }
                this.lbl_tip1.Text = currentWeek;
                this.lbl_tip2.Text = currentWeek;
                this.lbl_tip3.Text = "下周";
                // The title format must match the one rpt_momth_ItemCommand builds, because saved
                // reports are looked up by exact title text.
                this.lbl_title.Text = ddl_year.SelectedValue + "年 " + currentWeek;
                // BindMonth must run after ViewState is filled, because rpt_momth_ItemDataBound
                // reads the week and month from ViewState. Initdata then loads the report for the
                // title set above.
                this.BindMonth();
                this.Initdata();
            }
        }

        /// <summary>
        /// Lists the 18 period labels in display order: each quarter's three months followed by the
        /// quarter label, 年中 after the second quarter and 年末 last. Labels ending in 月 become
        /// months, 年中 and 年末 get their own branches, and every other label is rendered as a
        /// quarter.
        /// </summary>
        public void BindMonth()
        {            
            ArrayList arr = new ArrayList();
             
            arr.Add("1月");
            arr.Add("2月");
            arr.Add("3月");
            arr.Add("第一季度");

            arr.Add("4月");
            arr.Add("5月");
            arr.Add("6月");
            arr.Add("第二季度");
            arr.Add("年中");

            arr.Add("7月");
            arr.Add("8月");
            arr.Add("9月");
            arr.Add("第三季度");
           
            arr.Add("10月");
            arr.Add("11月");
            arr.Add("12月");
            arr.Add("第四季度");

            arr.Add("年末"); 

            this.rpt_momth.DataSource = arr;
            this.rpt_momth.DataBind();
        }
        /// <summary>
        /// Clears the three text boxes first, so an unsaved period shows empty fields. It then
        /// copies the saved report for this uid and title, if one exists.
        /// </summary>
        public void Initdata()
        {
            this.txt_keypoint.Text = ""; 
            this.txt_summary.Text = "";
            this.txt_plan.Text = "";
            // Single quotes in the title are doubled so the title stays a single T-SQL string
            // literal.
            string sql = " select * from helpdesk_report where uid=" + uid + " and title='" + lbl_title.Text.Replace("'", "''") + "'";
            SqlDataReader dr = DBHelper.Instance.ExeDataReader(sql);
            dr.Read();
            // HasRows is true when the query returned rows, and in that case Read has already
            // moved to the first row, so only that row is copied.
            if (dr.HasRows)
            {
                this.txt_keypoint.Text = dr["keypoint"].ToString();
                this.txt_summary.Text = dr["summary"].ToString();
                this.txt_plan.Text = dr["nextplan"].ToString();
            }
            dr.Close();
        }

        protected void rpt_momth_ItemDataBound(object sender, RepeaterItemEventArgs e)
        {
            // ViewState must already hold both keys: Page_Load sets them on the first request and
            // rpt_momth_ItemCommand updates them on clicks.
            currentMonth = this.ViewState["month"].ToString();
            currentWeek = this.ViewState["week"].ToString();

            // Header, footer and separator items carry no data item, so only Item and
            // AlternatingItem are processed.
            if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
            {
                string monthStr = e.Item.DataItem as string;

                // Every item template holds all four placeholders. Each branch below makes exactly
                // one of them visible.
                PlaceHolder placeHold_Month = (PlaceHolder)e.Item.FindControl("ph_month"); //月份
                PlaceHolder placeHold_Season = (PlaceHolder)e.Item.FindControl("ph_season"); //季度
                PlaceHolder placeHold_HalfYear = (PlaceHolder)e.Item.FindControl("ph_halfyear"); // 半年/年中
                PlaceHolder placeHold_EndYear = (PlaceHolder)e.Item.FindControl("ph_endyear");// 年末

                HtmlGenericControl div_month = (HtmlGenericControl)placeHold_Month.FindControl("div_month");
                HtmlGenericControl div_season = (HtmlGenericControl)placeHold_Season.FindControl("div_season");
                HtmlGenericControl div_halfyear = (HtmlGenericControl)placeHold_HalfYear.FindControl("div_halfyear");
                HtmlGenericControl div_endyear = (HtmlGenericControl)placeHold_EndYear.FindControl("div_endyear");

                // Default classes are set first. The matching branch may later overwrite a class
                // with its active variant, because Add with an existing key replaces the value.
                div_month.Attributes.Add("class", "timetree-head month");
                div_season.Attributes.Add("class", "timetree-head season");
                div_halfyear.Attributes.Add("class", "timetree-head halfyear");
                div_endyear.Attributes.Add("class", "timetree-head endyear");


                // Only labels ending in 月 are months. Quarter labels such as 第一季度 end in 度 and
                // fall through to the final else.
                if (monthStr.EndsWith("月"))
                {
                    placeHold_Month.Visible = true;
                    placeHold_Season.Visible = false;
                    placeHold_HalfYear.Visible = false;
                    placeHold_EndYear.Visible = false;

                    LinkButton lb_Month = (LinkButton)div_month.FindControl("lb_month"); // 月

                    HtmlGenericControl ul_Week = (HtmlGenericControl)placeHold_Month.FindControl("ul_week"); //周

                    HtmlGenericControl li_Week1 = (HtmlGenericControl)ul_Week.FindControl("li_week1");
                    HtmlGenericControl li_Week2 = (HtmlGenericControl)ul_Week.FindControl("li_week2");
                    HtmlGenericControl li_Week3 = (HtmlGenericControl)ul_Week.FindControl("li_week3");
                    HtmlGenericControl li_Week4 = (HtmlGenericControl)ul_Week.FindControl("li_week4");
                    HtmlGenericControl li_Week5 = (HtmlGenericControl)ul_Week.FindControl("li_week5");
                    HtmlGenericControl li_Week6 = (HtmlGenericControl)ul_Week.FindControl("li_week6");

                    LinkButton lb_week1 = (LinkButton)li_Week1.FindControl("lb_week1");
                    LinkButton lb_week2 = (LinkButton)li_Week2.FindControl("lb_week2");
                    LinkButton lb_week3 = (LinkButton)li_Week3.FindControl("lb_week3");
                    LinkButton lb_week4 = (LinkButton)li_Week4.FindControl("lb_week4");
                    LinkButton lb_week5 = (LinkButton)li_Week5.FindControl("lb_week5");
                    LinkButton lb_week6 = (LinkButton)li_Week6.FindControl("lb_week6");

                    lb_Month.CommandName = "col";
                    lb_Month.Text = monthStr;
                    lb_Month.CommandArgument = monthStr;
                    // Only the selected month is expanded: it gets the active classes, its week
                    // list is shown, and its six week slots are filled. Other months get no week
                    // links set.
                    if (currentMonth == monthStr)
                    {
                        div_month.Attributes.Add("class", "timetree-head month active");
                        lb_Month.Attributes.Add("class", "active");
                        ul_Week.Attributes.Add("style", "display:block");

                        // The first day of the month is built by joining the selected year, the
                        // month number (with 月 removed) and day 1 with dashes, then parsing the
                        // result.
                        DateTime startday = DateTime.Parse(this.ddl_year.SelectedItem.Value + "-" + currentMonth.Replace("月", "") + "-1");

                        // The last day of the month is found by going one month ahead and one day
                        // back.
                        DateTime lastday = startday.AddMonths(1).AddDays(-1);
                        // Weeks from weekofyear start on Sunday, so a month spans 4 to 6 of them.
                        // For example, a 31-day month that starts on a Saturday covers week
                        // numbers k through k+5, which fills all six slots.
                        var cvarFirstWeek = weekofyear(startday);
                        var cvarLastWeek = weekofyear(lastday);

                        // i picks one of the six fixed week slots, while k is the week-of-year
                        // number. Both advance together.
                        for (int i = 0, k = cvarFirstWeek; k <= cvarLastWeek; i++, k++)
                        {
                            // The label has the same unspaced 第N周 form that Page_Load stores, so
                            // the active check compares like with like.
                            temp = "第" + k + "周";
                            switch (i)
                            {
                                case 0:
                                    li_Week1.Visible = true;
                                    if (currentWeek == temp)
                                    {
                                        li_Week1.Attributes.Add("class", "active");
                                    }
                                    lb_week1.CommandArgument = temp;
                                    // The display text adds spaces and two em elements for the
                                    // arrows. CommandArgument keeps the unspaced label that
                                    // becomes part of the title key.
                                    lb_week1.Text = "第 " + k + " 周<em class='arrow-s'></em><em class='arrow-b'></em>";
                                    break;
                                case 1:
                                    li_Week2.Visible = true;
                                    if (currentWeek == temp)
                                    {
                                        li_Week2.Attributes.Add("class", "active");
                                    }
                                    lb_week2.CommandArgument = temp;
                                    lb_week2.Text = "第 " + k + " 周<em class='arrow-s'></em><em class='arrow-b'></em>";
                                    break;
                                case 2:
                                    li_Week3.Visible = true;
                                    if (currentWeek == temp)
                                    {
                                        li_Week3.Attributes.Add("class", "active");
                                    }

                                    lb_week3.CommandArgument = temp;
                                    lb_week3.Text = "第 " + k + " 周<em class='arrow-s'></em><em class='arrow-b'></em>";
                                    break;
                                case 3:
                                    li_Week4.Visible = true;
                                    if (currentWeek == temp)
                                    {
                                        li_Week4.Attributes.Add("class", "active");
                                    }

                                    lb_week4.CommandArgument = temp;
                                    lb_week4.Text = "第 " + k + " 周<em class='arrow-s'></em><em class='arrow-b'></em>";
                                    break;
                                case 4:
                                    li_Week5.Visible = true;
                                    if (currentWeek == temp)
                                    {
                                        li_Week5.Attributes.Add("class", "active");
                                    }

                                    lb_week5.CommandArgument = temp;
                                    lb_week5.Text = "第 " + k + " 周<em class='arrow-s'></em><em class='arrow-b'></em>";
                                    break;
                                case 5:
                                    li_Week6.Visible = true;
                                    if (currentWeek == temp)
                                    {
                                        li_Week6.Attributes.Add("class", "active");
                                    }

                                    lb_week6.CommandArgument = temp;
                                    lb_week6.Text = "第 " + k + " 周<em class='arrow-s'></em><em class='arrow-b'></em>";
                                    break;
                                default:
                                    break;
                            }
                        }
                    }

                }
                else if (monthStr == "年中")
                {
                    placeHold_Month.Visible = false;
                    placeHold_Season.Visible = false;
                    placeHold_HalfYear.Visible = true;
                    placeHold_EndYear.Visible = false;
                    // The label is active when it equals the month value in ViewState, which
                    // rpt_momth_ItemCommand sets on click.
                    if (currentMonth == monthStr)
                    {
                        div_halfyear.Attributes.Add("class", "timetree-head halfyear active");
                    }

                    LinkButton lb_halfyear = (LinkButton)div_halfyear.FindControl("lb_halfyear");
                    lb_halfyear.CommandArgument = monthStr;
                    lb_halfyear.Text = monthStr;
                }
                else if (monthStr == "年末")
                {
                    placeHold_Month.Visible = false;
                    placeHold_Season.Visible = false;
                    placeHold_HalfYear.Visible = false;
                    placeHold_EndYear.Visible = true;
                    if (currentMonth == monthStr)
                    {
                        div_endyear.Attributes.Add("class", "timetree-head endyear active");
                    }

                    LinkButton lb_endyear = (LinkButton)div_endyear.FindControl("lb_endyear");
                    lb_endyear.CommandArgument = monthStr;
                    lb_endyear.Text = monthStr;
                }
                else
                {
                    // All remaining labels in BindMonth's list are quarter labels.
                    placeHold_Month.Visible = false;
                    placeHold_Season.Visible = true;
                    placeHold_HalfYear.Visible = false;
                    placeHold_EndYear.Visible = false;
                    if (currentMonth == monthStr)
                    {
                        div_season.Attributes.Add("class", "timetree-head season active");
                    }

                    LinkButton lb_season = (LinkButton)div_season.FindControl("lb_season");
                    lb_season.CommandArgument = monthStr;
                    lb_season.Text = monthStr;
                }

            }
        }

        /// <summary>
        /// Handles a click on any link in the tree. The branch is chosen by the text of
        /// CommandArgument, and each branch stores the label in ViewState, sets the three tip
        /// labels and rebuilds lbl_title from the year currently selected.
        /// </summary>
        protected void rpt_momth_ItemCommand(object source, RepeaterCommandEventArgs e)
        {
            LinkButton lb = (LinkButton)e.CommandSource;
            string cvarArg = lb.CommandArgument.ToString();
            // Quarter labels also start with 第, so for them both this branch and the 季度 branch
            // run. The later branch sets the tips and the title, while ViewState["week"] keeps the
            // quarter label.
            if (cvarArg.StartsWith("第"))
            {
                this.ViewState["week"] = cvarArg;
                this.lbl_tip1.Text = cvarArg;
                this.lbl_tip2.Text = cvarArg;
                this.lbl_tip3.Text = "下周"; 
                this.lbl_title.Text = ddl_year.SelectedValue +"年 "+ cvarArg;
            }
            // Clicking a week does not change ViewState["month"], so the same month stays expanded
            // after the rebind.
            if (cvarArg.EndsWith("月"))
            {
                this.ViewState["month"] = cvarArg;
                this.lbl_tip1.Text = cvarArg;
                this.lbl_tip2.Text = cvarArg;
                this.lbl_tip3.Text = "下月"; 
                this.lbl_title.Text = ddl_year.SelectedValue + "年 " + cvarArg;
            }
            if (cvarArg.EndsWith("季度"))
            {
                this.ViewState["month"] = cvarArg;
                this.lbl_tip1.Text = cvarArg;
                this.lbl_tip2.Text = cvarArg;
                this.lbl_tip3.Text = "下季";
                this.lbl_title.Text = ddl_year.SelectedValue + "年 " + cvarArg;
            }
            if (cvarArg == "年中")
            {
                this.ViewState["month"] = cvarArg;
                this.lbl_tip1.Text = cvarArg;
                this.lbl_tip2.Text = cvarArg;
                this.lbl_tip3.Text = "年底";
                this.lbl_title.Text = ddl_year.SelectedValue + "年 " + cvarArg;
            }
            if (cvarArg == "年末")
            {
                this.ViewState["month"] = cvarArg;
                this.lbl_tip1.Text = cvarArg;
                this.lbl_tip2.Text = cvarArg;
                this.lbl_tip3.Text = "下年";
                this.lbl_title.Text = ddl_year.SelectedValue + "年 " + cvarArg;
            }
         
            // Rebinding redraws the tree so the newly stored label is marked active. Initdata then
            // loads the report for the new title.
            this.BindMonth();
            Initdata();
        }

        /// <summary>
        /// 本年度第几周
        /// </summary>
        /// <param name="dtime"></param>
        /// <returns></returns>
        public int weekofyear(System.DateTime dtime)
        {
            int weekOfYear = 0;

            // Parses 1 January of the same year to find which weekday the year starts on.
            System.DateTime dt1 = System.DateTime.Parse(dtime.Year.ToString() + "-1-1");
            System.DayOfWeek firstDayOfWeek = dt1.DayOfWeek;
            // days counts from the Sunday on or before 1 January: the zero-based day of the year
            // plus 1 January's weekday number, with Sunday as 0. For example, if 1 January is a
            // Wednesday (3), day 5 gives days = 4 + 3 = 7, so 7 / 7 + 1 = week 2.
            int days = dtime.DayOfYear - 1 + (int)firstDayOfWeek;
            weekOfYear = days / 7;
            // DayOfYear is at least 1 and the weekday number at least 0, so days is never negative
            // and week numbers start at 1.
            if (days >= 0)
            {
                weekOfYear = weekOfYear + 1;
            }

            return weekOfYear;
        }
        /// <summary>
        /// 获取指定日期所在周的第一天(周一)
        /// </summary>
        /// <param name="datetime"></param>
        /// <returns></returns>
        public  DateTime getWeekFirstDayMon(DateTime datetime)
        {
            int weeknow = Convert.ToInt32(datetime.DayOfWeek);
            // Converts DayOfWeek into the number of days since Monday: Sunday (0) becomes 6, and
            // Monday through Saturday become 0 through 5. For example, a Wednesday (3) gives 2, so
            // stepping back two days reaches Monday.
            weeknow = (weeknow == 0 ? (7 - 1) : (weeknow - 1));
            int daydiff = (-1) * weeknow;
            // Formatting to yyyy-MM-dd and converting back drops the time of day, leaving
            // midnight.
            string FirstDay = datetime.AddDays(daydiff).ToString("yyyy-MM-dd");
            return Convert.ToDateTime(FirstDay);
        }

        /// <summary>
        /// //获取指定日期所在周的最后一天(周日)
        /// </summary>
        /// <param name="datetime"></param>
        /// <returns></returns>
        public  DateTime getWeekLastDaySun(DateTime datetime)
        {
            int weeknow = Convert.ToInt32(datetime.DayOfWeek);
            // Sunday counts as 7, so it adds no days. For example, a Wednesday (3) adds 4 to reach
            // Sunday.
            weeknow = (weeknow == 0) ? 7 : weeknow;
            int daydiff = (7 - weeknow);
            string LastDay = datetime.AddDays(daydiff).ToString("yyyy-MM-dd");
            return Convert.ToDateTime(LastDay);
        }

        /// <summary>
        /// Saves the report under this uid and the current lbl_title text. Because lbl_title is a
        /// Label, its text is kept in ViewState and holds the last period chosen.
        /// </summary>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            SqlParameter[] p = new SqlParameter[]{ 
                   new SqlParameter("@uid",uid),
                   new SqlParameter("@title",this.lbl_title.Text),
                   new SqlParameter("@username",username),
                   new SqlParameter("@keypoint",this.txt_keypoint.Text),
                   new SqlParameter("@summary",this.txt_summary.Text),
                   new SqlParameter("@nextplan",this.txt_plan.Text)
               };
            // Inserts a row when none has this uid and title; otherwise it updates only the three
            // text columns, so username keeps the value written at insert.
            string sql = @"
 if(not exists( select * from helpdesk_report where uid=@uid and title=@title))
   begin
 insert into  helpdesk_report (uid,username,keypoint,summary,nextplan,title) values (@uid,@username,@keypoint,@summary,@nextplan,@title)
  end
else
begin
update helpdesk_report set keypoint=@keypoint,summary=@summary,nextplan=@nextplan where uid=@uid and title=@title
end

";
            DBHelper.Instance.ExeNonquery(sql, p);
        }

        protected void btnDel_Click(object sender, EventArgs e)
        {
            SqlParameter[] p = new SqlParameter[]{
                   new SqlParameter("@uid",uid),
                   new SqlParameter("@title",this.lbl_title.Text)
               };
            // Removes the report for this user and title only. The text boxes are then cleared so
            // the page matches the now-empty period.
            string sql = " delete from helpdesk_report where uid=@uid and title=@title";
            DBHelper.Instance.ExeNonquery(sql, p);
            this.txt_keypoint.Text = "";
            this.txt_summary.Text = "";
            this.txt_plan.Text = ""; 
        }
    }
}
