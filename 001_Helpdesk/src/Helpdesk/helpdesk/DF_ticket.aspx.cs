/*
 * Lets a user rate the ticket named by the tid query value. On first load it shows the ticket
 * title and a message if the ticket is already rated. On submit it checks the chosen satisfaction
 * level and writes the rating in one SQL batch, together with a copy of the ticket's handler and
 * category fields. It can mail a notice for the two dissatisfied levels, then hides the ticket's
 * icon in the parent page and closes the layer dialog that hosts this page. Page_Load sets tid on
 * every request, including postbacks, and btnSubmit_Click relies on that value.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Helpdesk.BLL;
using System.Web.Configuration;
using System.Data;
using System.Data.SqlClient;

namespace Helpdesk.helpdesk
{
    public partial class DF_Ticket : System.Web.UI.Page
    {
        /// <summary>
        /// Stays 0 when the query has no tid, which skips the first-load lookup; int.Parse throws
        /// on a non-numeric value.
        /// </summary>
        private int tid;
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Request.QueryString["tid"] != null)
            {
                tid = int.Parse(Request.QueryString["tid"]);
            }
            if (!this.Page.IsPostBack)
            {
                if (tid > 0)
                {
                    // Assumes the ticket exists, because Rows[0] throws when no row has this id.
                    DataSet ds = DBHelper.Instance.ExeDataSet(" select ispoint,title from helpdesk_lists where id=" + tid);
                    title.Text = ds.Tables[0].Rows[0]["title"].ToString();
                    // Any ispoint other than "0" counts as rated; the submit batch writes the
                    // chosen item value into ispoint, so this check fires on later visits.
                    if (ds.Tables[0].Rows[0]["ispoint"].ToString() != "0")
                    {
                        Helper.Result(this, "问题已经评过分");
                    }
                }
            }
        }

        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            string isprocess = "1";
            string point;
            // SelectedIndex is -1 when no option of the radio list is chosen.
            if (ddl_totalpoint.SelectedIndex == -1)
            {
                Helper.Result(this.Page, "请选择满意度");
                return;
            }
            else
            {
                point = ddl_totalpoint.SelectedItem.Text;
                // The dissatisfied case is matched on display text, not on the item value, so
                // renaming these items in markup changes it; it sets isprocess to "0" and makes
                // the note mandatory.
                if (ddl_totalpoint.SelectedItem.Text == "不满意" || ddl_totalpoint.SelectedItem.Text == "非常不满意")
                {
                    isprocess = "0";
                    if (txt_note.Text == "")
                    {
                        Helper.Result(this.Page, "请填写不满意原因");
                        return;
                    }
                }
            }
            // @ser, @res and @tech are fixed at "0"; only the total comes from the form, with its
            // text in @totaltext and its item value in @total.
            SqlParameter[] p = new SqlParameter[]
            {
                new SqlParameter("@tid",tid),
                new SqlParameter("@ser","0"),
                new SqlParameter("@uid",UserHelper.GetUserId),
                new SqlParameter("@username",UserHelper.GetUserName),
                new SqlParameter("@comm",txt_note.Text),
                new SqlParameter("@res","0"),
                new SqlParameter("@tech","0"),
                new SqlParameter("@totaltext",point),
                new SqlParameter("@total",ddl_totalpoint.SelectedItem.Value),
                new SqlParameter("@isprocess",isprocess)
            };
            // The select must run first so the rating row copies the ticket's handler and
            // categories; then ispoint is set and the rating row is inserted.
            string sql = @"
declare @sid int
declare @susername nvarchar(200)
declare @category1id int
declare @category1name nvarchar(200)
declare @category2id int
declare @category2name nvarchar(200)

select @sid=handleid,  @susername=handleby, @category1id=category1id, @category1name=category1name,@category2id=category2id, @category2name=category2name from helpdesk_lists where id=@tid
update helpdesk_lists set ispoint=@total where id=@tid
INSERT INTO [Helpdesk_PointList]
           (
            [tid]
           ,[respoint]
           ,[techpoint]
           ,[serpoint]
           ,[totalpoint]
           ,[supportid]
           ,[supportuser]
           ,[uid]
           ,[username]
           ,[note]
           ,category1id
           ,category1name
           ,category2id
           ,category2name
           ,isprocess
           ,totaltext
           )
     VALUES
           (
            @tid
           ,@res
           ,@tech
           ,@ser
           ,@total
           ,@sid
           ,@susername
           ,@uid
           ,@username
           ,@comm
           ,@category1id
           ,@category1name
           ,@category2id
           ,@category2name
           ,@isprocess
           ,@totaltext
           )
  ";
            DBHelper.Instance.ExeNonquery(sql, p);

            // 邮件通知
            if (Helper.IsSendmail && isprocess == "0")
            {
                object _sendTo = System.Web.Configuration.WebConfigurationManager.AppSettings["point_unsatisfy_sentto"];
                if (_sendTo != null)
                {
                    if (_sendTo.ToString().Contains("@"))
                    {
                        Helper.Sendmail(_sendTo.ToString(), "用户对ID为" + tid + "的评价为不满意，请及时处理", "如题，详细请访问Helpdesk系统");
                    }
                }
            }
            // Hides element _img_{tid} in the parent window and closes the layer frame by this
            // window's name, so the page only finishes cleanly when opened inside that parent.
            string s = "<script> parent.document.getElementById('_img_" + tid + "').style.display = 'none';        var index = parent.layer.getFrameIndex(window.name); parent.layer.close(index); </script>";
            Page.RegisterClientScriptBlock("exess", s);
        }
    }
}
