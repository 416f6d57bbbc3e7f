/*
 * Adds or edits a knowledge-base entry. Page_Load fills the category dropdown on every request. On
 * the first load, when an id is in the query string, it also copies that helpdesk_kbase row into
 * the form. btnsubmit_Click reads the same query-string id to choose between an insert and an
 * update, then hands the page, a message and kbase_mgr.aspx to Helper.Result.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Helpdesk.BLL;
using System.Data.SqlClient;
namespace helpdesk.helpdesk
{
    public class Kbase_add : System.Web.UI.Page
    {
        protected DropDownList parentname;
        protected TextBox title;
        protected TextBox keyword;
        protected CheckBox cb_autodownpic;
        protected HtmlEdit message;
        protected Button btnsubmit;
        protected TextBox intro;
        protected void Page_Load(object sender, EventArgs e)
        {
            ContentPlaceHolder c = (ContentPlaceHolder)Master.Master.FindControl("ContentPlaceHolder1");
            KBaseNav knav = c.FindControl("Kbase1") as KBaseNav;
            knav.CurrentIndex = 1;
            // This runs before the IsPostBack check, so the category list is rebuilt on postbacks
            // too.
            DataTable dt = DBHelper.Instance.ExeDataSet(" select * from helpdesk_kbcategory ").Tables[0];
            CategoryHelper.CreateLevelDropDown(parentname, dt);

            if (!Page.IsPostBack)
            {
                if (Request.QueryString["id"] != null)
                {
                    int id;
                    // Non-numeric text leaves id at 0, so the query looks for row 0; if no row
                    // matches, the form stays empty.
                    int.TryParse(Request.QueryString["id"], out id);
                    DataSet ds = DBHelper.Instance.ExeDataSet(" select * from helpdesk_kbase where id=" + id);
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        DataRow dr = ds.Tables[0].Rows[0];
                        title.Text = dr["title"].ToString();
                        intro.Text = dr["intro"].ToString();
                        keyword.Text = dr["keyword"].ToString();
                        message.Text = dr["contents"].ToString();

                        try
                        {
                            // FindByValue returns null when the stored category is not in the
                            // list; the exception that follows is swallowed and the default
                            // selection stays.
                            parentname.Items.FindByValue(dr["kcatid"].ToString()).Selected = true;
                        }
                        catch
                        {

                        }
                    }

                }
            }
        }

        protected void btnsubmit_Click(object sender, EventArgs e)
        {
            string content = message.Text;
            if (cb_autodownpic.Checked)
            {
                // With the checkbox ticked, the editor HTML is passed through GetHtmlImageUrlList
                // and its return value is saved instead of the raw text.
                content = HelpdeskHelper.GetHtmlImageUrlList(message.Text, true);
            }
            string strSql = "";
            SqlParameter[] parm = new SqlParameter[]
            {
                new SqlParameter("@title",title.Text),
                new SqlParameter("@intro",intro.Text),
                new SqlParameter("@keyword",keyword.Text.Replace("，",",")),
                new SqlParameter("@contents",content),
                new SqlParameter("@addby",UserHelper.GetUserName),
                new SqlParameter("@kcatid",parentname.SelectedItem.Value),
                new SqlParameter("@uid",UserHelper.GetUserId),
            };
            // Any id in the query string makes this an update, even one that parses to 0.
            if (Request.QueryString["id"] == null)
            {
                strSql = @" insert into helpdesk_kbase (title,intro,keyword,contents,addby,kcatid,uid) 
                values(@title,@intro,@keyword,@contents,@addby,@kcatid,@uid)";
            }
            else
            {
                int id;
                int.TryParse(Request.QueryString["id"], out id);
                // Each save adds 1 to updatetime, so a row edited three times holds its starting
                // value plus 3.
                strSql = @" update helpdesk_kbase set  updatetime=updatetime+1,  intro=@intro,
                  title=@title, keyword=@keyword, contents=@contents, addby=@addby, kcatid=@kcatid, uid=@uid  where id=" + id;
            }
            DBHelper.Instance.ExeNonquery(strSql, parm);
            Helper.Result(this, "操作成功", "kbase_mgr.aspx");
        }
    }
}
