/*
 * Resolves the signed-in user and their roles from the authentication ticket, whose name must
 * parse as the numeric user id. Current loads the user's record and Role loads the lower-cased
 * role names, each at most once per request, caching them in HttpContext.Items. The name
 * properties read columns from that record, and the role checks compare against the cached list.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;

/// <summary>
/// 当前登录用户：票据名称为用户编号uid
/// </summary>
public class UserHelper
{
    /// <summary>
    /// 当前用户的users_users记录，每个请求读取一次
    /// </summary>
    private static DataRow Current
    {
        get
        {
            HttpContext ctx = HttpContext.Current;
            // Contains is tested rather than the stored value, so a null for a missing user is
            // cached too and not queried again.
            if (!ctx.Items.Contains("_current_user"))
            {
                DataRow row = null;
                int uid = GetUserId;
                if (uid > 0)
                {
                    DataTable dt = UsersHelper.GetUserInfoById(uid);
                    row = dt.Rows.Count > 0 ? dt.Rows[0] : null;
                }
                ctx.Items["_current_user"] = row;
            }
            return ctx.Items["_current_user"] as DataRow;
        }
    }

    private static string Field(string name)
    {
        DataRow dr = Current;
        return dr == null ? "" : dr[name].ToString();
    }

    public static int GetUserId
    {
        get
        {
            HttpContext ctx = HttpContext.Current;
            int uid;
            // No context, an anonymous user or a non-numeric ticket name all give 0, which Current
            // treats as nobody and the name properties as empty strings.
            if (ctx == null || ctx.User == null || !ctx.User.Identity.IsAuthenticated || !int.TryParse(ctx.User.Identity.Name, out uid))
            {
                return 0;
            }
            return uid;
        }
    }

    public static string GetUserName
    {
        get { return Field("displayname"); }
    }

    public static string GetLoginName
    {
        get { return Field("username"); }
    }

    public static string GetDeptname
    {
        get { return Field("department"); }
    }

    /// <summary>
    /// 角色，以;分隔
    /// </summary>
    public static string Role
    {
        get
        {
            HttpContext ctx = HttpContext.Current;
            if (!ctx.Items.Contains("_current_roles"))
            {
                string roles = "";
                if (Current != null)
                {
                    DataSet ds = DBHelper.Instance.ExeDataSet(" select rolename from users_usersinroles where uid=@uid ", new SqlParameter[] { new SqlParameter("@uid", GetUserId) });
                    foreach (DataRow dr in ds.Tables[0].Rows)
                    {
                        roles += dr["rolename"].ToString().ToLower() + ";";
                    }
                }
                ctx.Items["_current_roles"] = roles.TrimEnd(';');
            }
            return (string)ctx.Items["_current_roles"];
        }
    }

    public static bool IsInRole(string role)
    {
        // The match is on a whole entry after lower-casing, so "adm" does not match "admin".
        return Array.IndexOf(Role.Split(';'), role.ToLower()) >= 0;
    }

    /// <summary>
    /// 是否属于;分隔的任一角色
    /// </summary>
    public static bool IsInAnyRoles(string roleList)
    {
        foreach (string role in roleList.Split(';'))
        {
            // Empty entries from a doubled or trailing ; are skipped, because for a user with no
            // roles Role is "" and IsInRole("") would match.
            if (role != "" && IsInRole(role))
            {
                return true;
            }
        }
        return false;
    }
}
