/*
 * Knowledge-base admin page. Every request runs CheckRight, and the first load fills the parent
 * category list and copies each entry that has a value into ddl_cat. The two buttons delete or
 * recategorize the articles whose ids arrive in the posted hf_ids field, then rebind GridView1.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Helpdesk.BLL;

namespace helpdesk.helpdesk
{
    public partial class Kbase_mgr : Poweruserbasepage
    {
        protected void Page_Load(object sender, EventArgs e)
        {

            ContentPlaceHolder cph = (ContentPlaceHolder)Master.Master.FindControl("ContentPlaceHolder1");

            //以下语句的作用是点亮相应的超级链接，这样做的效果比js的效果更好
            KBaseNav nav = cph.FindControl("Kbase1") as KBaseNav;
            nav.CurrentIndex = 2;
            // Unlike the news pages, CheckRight also runs on postbacks here.
            CheckRight();
                       if (!this.Page.IsPostBack)
            {

                DataTable dt = DBHelper.Instance.ExeDataSet(" select * from helpdesk_kbcategory ").Tables[0];
                CategoryHelper.CreateLevelDropDown(parentname, dt);
               foreach (ListItem l in parentname.Items)
               {
                   // Entries with an empty value are not copied, so ddl_cat offers only category
                   // ids.
                   if (l.Value != "")
                   {
                       ddl_cat.Items.Add(new ListItem(l.Text, l.Value));
                   }
               }
                
            }
               
        }

        //只保留数字id，防止拼接sql
        private static string FilterIds(string ids)
        {
            // Keeps only the parts that parse as integers and rewrites them in plain form, so "3,
            // x,07" becomes "3,7". Null or empty input gives "".
            if (string.IsNullOrEmpty(ids))
                return "";
            List<string> list = new List<string>();
            foreach (string s in ids.Split(','))
            {
                int n;
                if (int.TryParse(s.Trim(), out n))
                {
                    list.Add(n.ToString());
                }
            }
            return string.Join(",", list.ToArray());
        }

        #region 批量删除

        protected void btn_batdel_Click(object sender, EventArgs e)
        {

            string sql = "";
            string ids = FilterIds(Request["hf_ids"]);
            // Nothing is deleted when no valid id remains after filtering.
            if (ids == "")
                return;
            sql = " delete from  helpdesk_kbase   where id in(" + ids + ")";
            DBHelper.Instance.ExeNonquery(sql);
            GridView1.DataBind();

        }

        #endregion
        #region 批量移动

        protected void btn_move_Click(object sender, EventArgs e)
        {

            string sql = "";
            string ids = FilterIds(Request["hf_ids"]);
            if (ids == "")
                return;
            // All listed articles move to the single category selected in ddl_cat.
            sql = " update  helpdesk_kbase  set kcatid=" + int.Parse(ddl_cat.SelectedItem.Value) + "  where id in(" + ids + ")";
            DBHelper.Instance.ExeNonquery(sql);
            GridView1.DataBind();

        }
        #endregion
    }
}
