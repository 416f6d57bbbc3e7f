/*
 * Fills the dashboard navigation counters with ticket totals for the signed-in user. Page_Init
 * sends one batch of eleven SELECT COUNT statements, keeps the resulting DataSet in session state,
 * and reads each result table by position into a label. Later requests in the same session reuse
 * the stored DataSet, so the numbers stay the same until that session entry is removed. IsHover
 * marks the nav item whose index equals CurrentIndex.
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
    public partial class DashboardNav : System.Web.UI.UserControl
    {
        /// <summary>
        /// Holds the batch SQL text, which is built only when no stored DataSet exists.
        /// </summary>
        private string sql = "";
        public int CurrentIndex = 0;
        /// <summary>
        /// Set from UserHelper.GetUserId in Page_Init; as an int it is concatenated into the SQL as
        /// a plain number.
        /// </summary>
        public int _uid = 0;

        /// <summary>
        /// 为了减少页面重复的访问数据库，这里把所有页面用到的数据一次性使用
        /// 并存储在session中。以便下次使用
        /// </summary>
        protected void Page_Init(Object sender, EventArgs e)
        {
            _uid = UserHelper.GetUserId;
            string dataname = "dashboardTicket" ;
            DataSet ds = Session[dataname] as DataSet;
            if (ds == null)
            {
                // Table order follows statement order: table N in the reads below is the Nth
                // SELECT counting from 0. Adding, removing or reordering a statement shifts every
                // later index.
                sql = " select count(*) from helpdesk_lists ";
                sql += @" 

/* 1.我回复的*/ 
  select  count(distinct(ticketid)) from helplist_reply   where replyuserid=" + _uid + @";



/* 2. 我的未解决 */ 
 select count(*) c  from v_tickets left join helphesk_categories
      on v_tickets.category2id=helphesk_categories.id   where uids like '%;" + _uid + @";%' and status<>'solved' ;
 
 
/* 3.指派给我的*/ 
 select  count(distinct(tid)) from helpdesk_assigntome   where  touid=" + _uid + @"  ;  


/* 4.获取分配给我的任务*/ 
 select count(*) c from helpdesk_assigntome  where touid=" + _uid + @"

/* 5.获取我分配的 未读*/ 
 select count(*) c from helpdesk_assigntome  where touid="+_uid+@" and isread=0
 
/* 6.获取我分配的任务*/ 
select count(*) c from helpdesk_iassign  where fromuid=" + _uid + @"

 
/* 7.获取已经关闭 */  
select COUNT(*) c from helpdesk_lists where isclose=1


/* 8.获取未关闭 */  
select COUNT(*) c from helpdesk_lists where isclose=0

/* 9 获取我的收藏*/ 
select count(*) c from helpdesk_favourite where uid=" + _uid + @"


select  COUNT(*)  from Helpdesk_PointList inner join helpdesk_lists on Helpdesk_PointList.tid=helpdesk_lists.id   where  (isprocess=0)
 

";


                // One round trip returns all eleven result sets as Tables[0] through Tables[10].
                ds = DBHelper.Instance.ExeDataSet(sql);
                Session[dataname] = ds;
            }

            //全部的数量
            DataTable wodeall = ds.Tables[0];
            // Each table holds a single row with a single count column.
            hl_total.Text = wodeall.Rows[0][0].ToString();


            hl_solved.Text = "0";
            hl_unsolved.Text = "0";
            hl_assigntome.Text = "0";
            // Table 1 counts the distinct tickets the user has replied to.
            hl_solved.Text = ds.Tables[1].Rows[0][0].ToString();  //我回复的数量

            //我的未解决的数量
            hl_unsolved.Text = ds.Tables[2].Rows[0][0].ToString();

            //指派给我的任务的数量
            hl_assigntome.Text = ds.Tables[3].Rows[0][0].ToString();

            //分配给我的任务个数
            DataTable dt4 = ds.Tables[4];
            // Table 4 counts every helpdesk_assigntome row addressed to the user, while table 3
            // counts only distinct tid values.
            hl_assignme.Text = dt4.Rows[0][0].ToString();

            //未读数量
            DataTable dt5 = ds.Tables[5];
            // Table 5 counts the same rows that have isread=0. Any nonzero count appends an image
            // tag to the label, so with 3 unread rows a label showing "5" gets the icon after it.
            int unread = int.Parse(dt5.Rows[0][0].ToString());
            if (unread > 0)
            {
                //如果大于0,则是红色提醒
                hl_assignme.Text +=
                 "<img src=images/unread.png border=0px>";
            }

            //我分配出去的数量
            DataTable dt6 = ds.Tables[6];
            // Table 6 counts helpdesk_iassign rows where the user is fromuid.
            hl_iassign.Text = dt6.Rows[0][0].ToString();  //分配数量

            //关闭的数量
            hl_closed.Text = ds.Tables[7].Rows[0][0].ToString();

            //未关闭的数量
            hl_unclosed.Text = ds.Tables[8].Rows[0][0].ToString();

            //收藏
            hf_myfav.Text = ds.Tables[9].Rows[0][0].ToString();

            //不满意

            lbl_unsat.Text = ds.Tables[10].Rows[0][0].ToString();
        }

        /// <summary>
        /// 当前页样式
        /// </summary>
        public string IsHover(int i)
        {


            // Returns the highlight CSS class only for the item whose index matches CurrentIndex,
            // which the hosting page sets; every other item gets an empty class.
            if (i == CurrentIndex)
            {
                return "current_left_nav";
            }
            else
            {
                return "";
            }

        }


    }
}
