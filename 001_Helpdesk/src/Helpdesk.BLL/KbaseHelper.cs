/*
 * Lists the knowledge-base articles the current user may see. GetKbaseList reads each category's
 * note field as a semicolon-separated list of allowed roles. It keeps the categories that
 * IsInAnyRoles accepts for the user's lowercased roles, then queries articles only from those
 * category ids, optionally narrowed to one category.
 */
using System;
using System.Linq;
using System.Data;

namespace Helpdesk.BLL
{
    /// <summary>
    /// 知识库
    /// </summary>
    public class KbaseHelper
    {
        /// <summary>
        /// 获取知识库信息列表
        /// </summary>
        public static DataSet GetKbaseList(string kcatid)
        {           
            // The user's roles are lowercased here, and each category note below, because
            // IsInAnyRoles compares exactly.
            string myroles = UserHelper.Role.ToLower();
            string[] roles = myroles.Split(';');

            //首先  查询出来 哪些 分类是 合适的
            //在 从 知识库中查询出来
            string sql = " select id,note from helpdesk_kbcategory ";
            string ids = "";
            DataSet ds = DBHelper.Instance.ExeDataSet(sql);

            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                if (KbaseHelper.IsInAnyRoles(dr["note"].ToString().ToLower(), roles))
                {
                   // Visible ids build up as a comma list such as 3,7, and the trailing comma is
                   // trimmed below.
                   ids+= dr["id"].ToString() + ",";
                }
            }

            // When no category is visible, the method returns null rather than an empty DataSet.
            if (!string.IsNullOrEmpty(ids))
            {
                if (ids.StartsWith(","))
                {
                    ids = ids.Substring(1, ids.Length - 1);
                }
                if (ids.EndsWith(","))
                {
                    ids = ids.Substring(0, ids.Length - 1);
                }


                string str = "";
                // With no category given, articles from all visible categories are returned in
                // descending id order.
                if (string.IsNullOrEmpty(kcatid))
                {
                    str = @"SELECT   helpdesk_kbase.id as id,  kcatid, title,keyword,intro,helpdesk_kbase.createdate,updatedate,click from helpdesk_kbase 
            left join helpdesk_kbcategory on  helpdesk_kbase.kcatid=helpdesk_kbcategory.id";
                    str += "  where kcatid in ( "
                        + ids + " )   order by id desc     ";
                }
                else
                {
                    str = @"SELECT   helpdesk_kbase.id as id,  kcatid, title,keyword,intro,helpdesk_kbase.createdate,updatedate,click from helpdesk_kbase 
            left join helpdesk_kbcategory on  helpdesk_kbase.kcatid=helpdesk_kbcategory.id";
                    // A given category is still limited to the visible ids, so a category outside
                    // the user's roles yields no rows. Quotes in the category are doubled for the
                    // literal.
                    str += "  where kcatid ='"
                        + kcatid.Replace("'", "''") + "' and kcatid in ( " + ids + " )    order by id desc    ";
                }                     

                DataSet dlist = new DataSet();

                dlist = DBHelper.Instance.ExeDataSet(str);

                return dlist;
            }

            
            return null;
            
        }

        /// <summary>
        /// 判断在不在角色中.
        /// </summary>
        /// <param name="rolelists">允许的角色列表</param>
        /// <param name="myroles">当前用户的角色</param>
        public static bool IsInAnyRoles(string rolelists, string[] myroles)
        {
            // Any list containing all roles; admits everyone, but only when the trailing semicolon
            // is present.
            if (rolelists.Contains("all roles;"))
            {
                return true;
            }
            string[] roleList = rolelists.Split(';');
            foreach (string role in myroles)
            {
                if (!string.IsNullOrEmpty(role))
                {
                    // A user holding administrators passes every list.
                    if (role == "administrators")
                    {
                        return true;
                    }
                    // Otherwise a role must equal one list entry exactly. The list
                    // manager;supporter with user role supporter returns true, and an empty user
                    // role list returns false.
                    foreach (string r in roleList)
                    {
                        if (role == r)
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }
    }
}
