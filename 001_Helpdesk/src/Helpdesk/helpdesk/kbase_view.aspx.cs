/*
 * Shows one knowledge-base article with a breadcrumb of its category. The first load increments
 * the article's click count and reads the article together with its category's note. A non-empty
 * note limits viewing to the roles it lists, unless it contains "all roles;" or the user is an
 * admin. Any other user is redirected to the deny page.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Helpdesk.BLL;
namespace helpdesk.helpdesk
{
    public partial class Kbase_view : System.Web.UI.Page
    {
        public void BuildLevelNav()
        {
            //根据路径的id来反序列化
            string kid = Request.QueryString["kid"];

            string sql = " select path from helpdesk_kbcategory where id=" + int.Parse(kid);

            string path = DBHelper.Instance.ExeScalar(sql).ToString();

            if (path != "")
            {
                // Same conversion as on the list page: ".3.7." becomes ",3,7," before FormatIds.
                path = path.Replace(".", ",");
                path = Helper.FormatIds(path);//去掉前后的.

                sql = " select id, catname from helpdesk_kbcategory where id in (" + path + ") ";

                DataSet ds = DBHelper.Instance.ExeDataSet(sql);

                string str = "";
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    str += "<li><a href=kbase_list.aspx?kid=" + dr["id"].ToString() + "> " + HttpUtility.HtmlEncode(dr["catname"].ToString()) + " </a></li>";
                }


                breadcss.Text = str;

            }

        }
        protected void Page_Load(object sender, EventArgs e)
        {

            if (!this.Page.IsPostBack)
            {
                BuildLevelNav();
                // The update runs before the select, so every first load, refreshes included, adds
                // one click and the displayed row already includes it. The UPDATE returns no
                // result set, so Tables[0] holds the joined row, and Rows[0] throws when no
                // article has that id.
                DataSet ds = DBHelper.Instance.ExeDataSet(" update helpdesk_kbase set click=click+1 where id=" + int.Parse(Request.QueryString["id"])
                                                          + "; select helpdesk_kbase.*,note from helpdesk_kbase left join helpdesk_kbcategory on helpdesk_kbase.kcatid=helpdesk_kbcategory.id where helpdesk_kbase.id=" + int.Parse(Request.QueryString["id"]));
                // The note is lowercased so it can be compared with the lowercased user roles in
                // IsInAnyRoles.
                string kbasenote = ds.Tables[0].Rows[0]["note"].ToString().ToLower();
                if (kbasenote != "")
                {
                    //鉴定是否有当前权限或者authy列表

                    if (!HelpdeskHelper.IsAdmin)
                    {
                        if (!kbasenote.Contains("all roles;") && !this.IsInAnyRoles(kbasenote))
                        {
                            // Response.Redirect ends the response here, so FormView1 is never
                            // bound for a denied user.
                            Response.Redirect("../deny.aspx");
                        }
                    }

                }
                FormView1.DataSource = ds;
                FormView1.DataBind();




            }




        }
        /// <summary>
        /// Splits the user's lowercased roles and the note on ';' and returns true at the first
        /// exact match. Example: roles "Staff;IT" become "staff;it", and a note of "it;hr;" matches
        /// on "it". Empty role entries are skipped, so trailing separators never match.
        /// </summary>
        public bool IsInAnyRoles(string rolelists)
        {
            string currentroles = UserHelper.Role.ToLower();
          string[] roles=  currentroles.Split(';');
          string[] roles1 = rolelists.Split(';');
          foreach (string r in roles)
          {
              if(string.IsNullOrEmpty(r))
              {
                  continue;
              }
              foreach (string r1 in roles1)
              {
                  if (r == r1)
                  {
                      return true;
                  }
              }
          }

          return false;

        }
        protected void imgvote_Click(object sender, ImageClickEventArgs e)
        {

        }
    }
}
