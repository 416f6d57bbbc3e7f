/*
 * A navigation control that shows ticket counts for the signed-in user. Page_Load redirects to the
 * login page when the user id is not positive. Page_PreRender then calls GetStat, which runs six
 * count queries in one batch. It caches the resulting DataSet in session under "myticket", so
 * later requests reuse those counts while the entry exists.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;

namespace helpdesk.helpdesk
{
public class TicketNav : System.Web.UI.UserControl
{public int CurrentIndex;
   public  int uid;
   public string username="";

    protected Label lbl_total;
    protected Label lbl_unsolved;
    protected Label lbl_solved;
    protected Label lbl_pending;
    protected Label lbl_closed;
    protected Label lbl_unclosed;
    
    protected void Page_Load(object sender, EventArgs e)
    {
        uid = UserHelper.GetUserId;
        username = UserHelper.GetUserName;
        // A zero or negative id is treated as no signed-in user.
        if (uid <= 0)
        {
            Response.Redirect("../login.aspx");
        }
    }
    protected void Page_PreRender(object sender, EventArgs e)
    {
        GetStat();
    }
    public void GetStat()
    {
       

        // A missing entry, or a non-DataSet value under this key, yields null through the as-cast
        // and triggers a fresh query.
        DataSet ds = Session["myticket"] as DataSet;
        if (ds == null)
        {
            int id = UserHelper.GetUserId;
            // The six statements produce six result tables, and their order fixes which label each
            // count fills below.
            string sql = @"
select count(*)  from helpdesk_lists where uid=" + id + @" ;
select count(*)  from helpdesk_lists where (status='unsolved')  and uid=" + id + @";
select count(*)  from helpdesk_lists where status='solved' and uid=" + id + @" ;
select count(*)  from helpdesk_lists where status='pending' and uid=" + id + @" ;
select count(*)  from helpdesk_lists where  isclose=1 and uid=" + id + @" ;
select count(*)  from helpdesk_lists where  isclose=0 and uid=" + id;
            Session["myticket"] = ds = DBHelper.Instance.ExeDataSet(sql);
        }
        lbl_total.Text = ds.Tables[0].Rows[0][0].ToString();
        lbl_unsolved.Text = ds.Tables[1].Rows[0][0].ToString();
        lbl_solved.Text = ds.Tables[2].Rows[0][0].ToString();
        lbl_pending.Text = ds.Tables[3].Rows[0][0].ToString();
        lbl_closed.Text = ds.Tables[4].Rows[0][0].ToString();
        lbl_unclosed.Text = ds.Tables[5].Rows[0][0].ToString();
    }


    public string IsHover(int i)
    {
        if (i == CurrentIndex)
        {
            return "current_left_nav";
        }
        return "";
    }
}
}
