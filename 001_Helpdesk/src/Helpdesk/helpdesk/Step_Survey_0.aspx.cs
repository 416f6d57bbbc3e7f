/*
 * Creates or edits a survey activity's settings: a title, optional start and end dates, and two
 * yes/no flags. With an activeid query string, the first load fills the form from
 * survery_defineactive and the button switches to update mode. Without one, saving inserts a new
 * row and redirects to Step_Survey_1.aspx with the new id. Empty dates are stored as 1900-01-01,
 * and that year is read back as "no dates".
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Data.SqlClient;

namespace helpdesk.helpdesk
{
    public partial class Step_Survey_0 : System.Web.UI.Page
    {
        /// <summary>
        /// Re-read from the query string in every Page_Load, which runs before LinkButton1_Click,
        /// so the click handler sees the current id. It is null when the parameter is absent.
        /// </summary>
        private string aid = "0";
        protected void Page_Load(object sender, EventArgs e)
        {
            aid = Request.QueryString["activeid"];

            if (!String.IsNullOrEmpty(aid) && !this.Page.IsPostBack)
            {
                LinkButton1.Text = "更新";

                // int.Parse throws on a non-numeric activeid.
                DataSet ds = DBHelper.Instance.ExeDataSet(@" select * from survery_defineactive where id=" + int.Parse(aid));

                if (ds.Tables[0].Rows.Count > 0)
                {
                    var row = ds.Tables[0].Rows[0];
                    title.Text = row["title"].ToString();
                    var begintime = DateTime.Parse(row["begintime"].ToString());
                    var endtime = DateTime.Parse(row["endtime"].ToString());
                    // Year 1900 is the value saved for an empty start date, and in that case both
                    // date boxes stay empty. The end date is shown whenever the start date is
                    // real.
                    if (begintime.Year != 1900)
                    {
                        txt_startdate.Text = begintime.ToString("yyyy-MM-dd");
                        txt_enddate.Text = endtime.ToString("yyyy-MM-dd");
                    }

                    // The flags are stored as 1 or 0; any other value leaves the box unchecked.
                    cb_allowmultivote.Checked = row["allowmultivote"].ToString() == "1" ? true : false;
                    cb_ispublicresult.Checked = row["ispublicresult"].ToString() == "1" ? true : false;
                }

            }

           
        }

        protected void LinkButton1_Click(object sender, EventArgs e)
        {
            // These defaults are used when a box is left empty. Text that is not a date makes
            // DateTime.Parse throw.
            DateTime startdate = DateTime.Parse("1900-1-1");
            DateTime enddate = DateTime.Parse("1900-1-1");

            if(txt_startdate.Text!=""){
                startdate =  DateTime.Parse(txt_startdate.Text);
            }
            if(txt_enddate.Text!=""){
                enddate = DateTime.Parse(txt_enddate.Text);
            }
            
            int allowmultivote = cb_allowmultivote.Checked ? 1 : 0;
            int ispublicresult = cb_ispublicresult.Checked ? 1 : 0;

            SqlParameter[] sp = { 

                                        new SqlParameter("@title",title.Text)
                                         ,new SqlParameter("@uid",UserHelper.GetUserId)
                                         ,new SqlParameter("@username",UserHelper.GetUserName)
                                        ,new SqlParameter("@begintime",startdate)
                                        ,new SqlParameter("@endtime",enddate)
                                         ,new SqlParameter("@allowmultivote",allowmultivote)
                                         ,new SqlParameter("@ispublicresult",ispublicresult)
                                };



            // An empty aid means create mode.
            if (string.IsNullOrEmpty(aid))
            {
                //新建 
                string sql = @" insert into survery_defineactive(title,uid,username,begintime,endtime,allowmultivote,ispublicresult)
values(@title,@uid,@username,@begintime,@endtime,@allowmultivote,@ispublicresult)
select @@Identity";
                 // SELECT @@Identity makes the new row's id the scalar result.
                 string activeid = DBHelper.Instance.ExeScalar(sql, sp).ToString();

                Response.Redirect("Step_Survey_1.aspx?activeid=" + activeid);
            }
            else
            {
                //更新
                 string sql = @" update  survery_defineactive set  title=@title, begintime=@begintime, endtime=@endtime, allowmultivote=@allowmultivote, ispublicresult=@ispublicresult  where  id=" + int.Parse(aid) + "";
                 // The update text does not use @uid or @username, so the owner fields keep the
                 // values saved at creation.
                 DBHelper.Instance.ExeNonquery(sql, sp);
                 Helper.Result(this, "操作成功");
            }
        }
    }
}
