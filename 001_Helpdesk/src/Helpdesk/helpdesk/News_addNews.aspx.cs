/*
 * Serves a form that adds a row to helpdesk_news or edits an existing one, chosen by an id in the
 * query string. Page_Load reads that id on every request, so the click handler sees the same value
 * on postback. On the first request it also checks rights, fills the category list and, for a
 * positive id, loads the stored row into the inputs. btnsubmit_Click inserts when id is 0, updates
 * otherwise, then reports success and points to News_mgr.aspx.
 */
using System;
using System.Data.SqlClient;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Helpdesk.BLL;
namespace helpdesk.helpdesk
{
    public partial class News_addNews : Poweruserbasepage 
    {
      /// <summary>
      /// Zero means a new item and a positive value is the row being edited; it is not kept across
      /// requests, so Page_Load sets it again on each load.
      /// </summary>
      public  int id;
        protected void Page_Load(object sender, EventArgs e)
        {
            // The placeholder is looked up on the outer master page, reached through
            // Master.Master.
            ContentPlaceHolder cph = (ContentPlaceHolder)Master.Master.FindControl("ContentPlaceHolder1");

            //以下语句的作用是点亮相应的超级链接，这样做的效果比js的效果更好
            NewsNav nav = cph.FindControl("News1") as NewsNav;
            nav.CurrentIndex = 97;

            if (Request.QueryString["id"] != null)
            {
                // For "?id=5" id becomes 5 and the form edits row 5; a non-numeric value makes
                // int.Parse throw.
                id = int.Parse(Request.QueryString["id"]);
            }
            if (!this.Page.IsPostBack)
            {
                CheckRight();
                // Categories are bound before the row is loaded, because FindByValue below needs
                // the list items to exist.
                ddl_newscat.DataSource = DBHelper.Instance.ExeDataSet(" select * from helpdesk_newscat ");
                ddl_newscat.DataTextField = "catname";
                ddl_newscat.DataValueField = "id";
                ddl_newscat.DataBind();

                if (id>0)
                {
                    SqlDataReader dr = DBHelper.Instance.ExeDataReader(" select * from helpdesk_news where id=" + id);
                    dr.Read();
                    if (dr.HasRows)
                    {
                        // If a stored catid or istop matches no list item, FindByValue returns
                        // null and the exception is swallowed, so only the fields set before it
                        // keep their values.
                        try
                        {
                            txt_title.Text =dr["title"].ToString();
                           txt_message.Text = dr["contents"].ToString();
                           ddl_newscat.Items.FindByValue(dr["catid"].ToString()).Selected = true ;
                           ddl_top.Items.FindByValue(dr["istop"].ToString()).Selected = true;
                        }
                        catch
                        {
                        }
                    }
                    dr.Close();
                }

            }
        }

        protected void btnsubmit_Click(object sender, EventArgs e)
        {
            string message = txt_message.Text;
            if (cb_autodownpic.Checked)
            {
                // When checked, the message becomes whatever HelpdeskHelper.GetHtmlImageUrlList
                // returns for the entered text.
                message = HelpdeskHelper.GetHtmlImageUrlList(txt_message.Text, true);
            }
            string sql = "";
            if (id == 0)
            {
                SqlParameter[] paras1 = new SqlParameter[]{ 
                    new SqlParameter("@title",txt_title.Text),
                    new SqlParameter("@contents",message),
                      new SqlParameter("@istop",ddl_top.SelectedItem.Value),
                        new SqlParameter("@catid",ddl_newscat.SelectedItem.Value),
                       new SqlParameter("@addby",UserHelper.GetUserName)
                };

                // createdate is taken from the database clock by getdate(), and addby is written
                // only on insert.
                sql = @" insert into helpdesk_news (catid,title,contents,istop,createdate,addby) 
                       values(@catid,@title,@contents,@istop,getdate(),@addby) ";
                DBHelper.Instance.ExeNonquery(sql, paras1);
            }
            else
            {
                SqlParameter[] paras = new SqlParameter[]{ 
                    new SqlParameter("@title",txt_title.Text),
                    new SqlParameter("@contents",message),
                      new SqlParameter("@istop",ddl_top.SelectedItem.Value),
                        new SqlParameter("@catid",ddl_newscat.SelectedItem.Value),
                        new SqlParameter("@id",id)
                };
                // An update leaves createdate and addby as they were.
                sql = " update helpdesk_news  set catid=@catid,title=@title,contents=@contents,istop=@istop where id=@id";
                DBHelper.Instance.ExeNonquery(sql, paras);
            }
            Helper.Result(this, "操作成功", "News_mgr.aspx");
        }
    }
}
