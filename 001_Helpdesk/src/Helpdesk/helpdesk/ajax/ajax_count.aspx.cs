/*
 * Records work on a helpdesk ticket, choosing the action from the "t" request value. "init"
 * assigns the ticket to the current user, stamps its start time and adds a reply entry. "stop"
 * derives the worked hours from that start time, so it depends on an earlier "init" for the same
 * ticket. "save" overwrites the hours with a value sent by the client. All three write through
 * parameterised statements via DBHelper; any other or missing "t" does nothing and writes no
 * response body.
 */
using System;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace helpdesk.helpdesk.ajax
{
    public partial class ajax_count : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string id = Request["id"];
            string t = Request["t"];
           
            string sql = "";
            string handleby = UserHelper.GetUserName;
            int handleid = UserHelper.GetUserId;
            // The reply date is the web server's current time as a culture-formatted string, while
            // starttime below uses the database's getdate(), so the two clocks can differ.
            string datetime = DateTime.Now.ToString();
            if (t == "init")
            {
                // The update and the insert are joined into one batch, so a single ExeNonquery
                // call assigns the ticket and logs the reply with the same @id and user
                // parameters.
                sql = " update helpdesk_lists set handleby=@handleby, handleid=@handleid, starttime=getdate() where id=@id";
                sql = sql + " insert into helplist_reply(ticketid,contents,replydate,replyuser,replyuserid) values (@id,@contents,@replydate,@handleby,@handleid);";
                SqlParameter[] param ={
                                          new SqlParameter("@id", id),
                                          new SqlParameter("@handleby", handleby),
                                          new SqlParameter("@handleid", handleid),
                                          new SqlParameter("@contents", handleby + "跟进了此问题"),
                                          new SqlParameter("@replydate", datetime)
                                      };
                DBHelper.Instance.ExeNonquery(sql, param);
            }
            else if (t == "stop")
            {
                // Hours are the elapsed minutes divided by 60.0 and rounded to one decimal. For
                // example, 95 minutes gives 1.583, which rounds to 1.6. Dividing by 60.0 keeps the
                // fraction that integer division would drop.
                sql = " update helpdesk_lists set hour=ROUND( DATEDIFF(MINUTE,starttime,getdate())/60.0 , 1) where id=@id";
                SqlParameter[] param ={
                                          new SqlParameter("@id", id)
                                      };
                DBHelper.Instance.ExeNonquery(sql, param); 
            }
            else if (t == "save")
            {
                string v = Request["v"];
                sql = " update helpdesk_lists set hour=@v where id=@id";
                SqlParameter[] param ={
                                          new SqlParameter("@v", v),
                                          new SqlParameter("@id", id)
                                      };
                DBHelper.Instance.ExeNonquery(sql, param);  
            }

        }

    
    }
}
