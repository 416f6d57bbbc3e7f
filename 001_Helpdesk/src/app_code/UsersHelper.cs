/*
 * Manages local accounts in users_users. It covers password and directory logins that end in a
 * forms-authentication ticket named by the uid, self-registration, and admin add, edit and delete.
 * It also binds the department dropdown and emails a reset password. Passwords written here go
 * through Helper.Encrypt, except the empty password LoginAd gives new directory accounts, so Login
 * compares encrypted forms. LoginAd relies on ADHelper.SearchAdUsers and copies directory fields
 * into the local row before issuing the ticket.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Security.Cryptography;
using System.Web;
using System.Web.Security;
using System.Web.UI.WebControls;

/// <summary>
/// 用户账户：登录、注册、维护
/// </summary>
public class UsersHelper
{
    private const string Columns = "username,password,displayname,office,fax,tel,email,department,avtor,sex,title,staffcode,intro,mobile";

    /// <summary>
    /// 用户名密码登录，成功时发放票据并返回uid
    /// </summary>
    public static int Login(string username, string password)
    {
        // The typed password is encrypted before comparison because rows hold the encrypted form;
        // no match yields a null scalar and a result of 0.
        object uid = DBHelper.Instance.ExeScalar(" select uid from users_users where username=@username and password=@password ",
            new SqlParameter[] { new SqlParameter("@username", username), new SqlParameter("@password", Helper.Encrypt(password)) });
        return uid == null ? 0 : SignIn(Convert.ToInt32(uid));
    }

    private static int SignIn(int uid)
    {
        // The ticket's name is the uid as text and the cookie is persistent (second argument
        // true), so later requests identify the user by number.
        FormsAuthentication.SetAuthCookie(uid.ToString(), true);
        return uid;
    }

    /// <summary>
    /// AD验证通过后，用AD资料新建或更新用户，发放票据并返回uid；空或数字(已有票据)不处理
    /// </summary>
    public static int LoginAd(string account)
    {
        int uid;
        // A ticket name is a uid (see SignIn), so a numeric value means a local ticket already
        // exists and is not an account to look up; an empty value is refused too.
        if (account == "" || int.TryParse(account, out uid))
        {
            return 0;
        }
        // SearchAdUsers matches substrings of account and display name, so the list is narrowed to
        // the one account equal to the input, ignoring case; input ab could also bring back abc.
        ADUserInfo u = ADHelper.SearchAdUsers(account).Find(x => string.Equals(x.Username, account, StringComparison.OrdinalIgnoreCase));
        if (u == null)
        {
            return 0;
        }
        // A new row gets an empty password and only the directory fields. An existing row keeps
        // its uid, password and staffcode while its directory fields are overwritten. The trailing
        // select returns the uid in both cases.
        object o = DBHelper.Instance.ExeScalar(" if not exists(select * from users_users where username=@username) "
            + " insert into users_users(username,password,displayname,email,department,tel,mobile,office,fax,title,city,company) values(@username,'',@displayname,@email,@department,@tel,@mobile,@office,@fax,@title,@city,@company) "
            + " else update users_users set displayname=@displayname,email=@email,department=@department,tel=@tel,mobile=@mobile,office=@office,fax=@fax,title=@title,city=@city,company=@company where username=@username "
            + " select uid from users_users where username=@username ",
            new SqlParameter[] { new SqlParameter("@username", u.Username), new SqlParameter("@displayname", u.DisplayName), new SqlParameter("@email", u.Email),
                new SqlParameter("@department", u.Department), new SqlParameter("@tel", u.Tel), new SqlParameter("@mobile", u.Mobile), new SqlParameter("@office", u.Office),
                new SqlParameter("@fax", u.Fax), new SqlParameter("@title", u.Title), new SqlParameter("@city", u.City), new SqlParameter("@company", u.Company) });
        return SignIn(Convert.ToInt32(o));
    }

    /// <summary>
    /// 新增用户，用户名已存在时返回0
    /// </summary>
    public static int AddUser(string username, string password, string displayname, string office, string fax, string tel, string email, string department, string avtor, string sex, string title, string staffcode, string intro, string mobile)
    {
        // Returns 0 through the first branch when the name is taken. Otherwise scope_identity()
        // gives the new uid, which comes back as a decimal and is converted below.
        object o = DBHelper.Instance.ExeScalar(" if exists(select * from users_users where username=@username) select 0 else begin "
            + " insert into users_users(" + Columns + ") values(@" + Columns.Replace(",", ",@") + ") select scope_identity() end ",
            new SqlParameter[] { new SqlParameter("@username", username), new SqlParameter("@password", Helper.Encrypt(password)), new SqlParameter("@displayname", displayname),
                new SqlParameter("@office", office), new SqlParameter("@fax", fax), new SqlParameter("@tel", tel), new SqlParameter("@email", email),
                new SqlParameter("@department", department), new SqlParameter("@avtor", avtor), new SqlParameter("@sex", sex), new SqlParameter("@title", title),
                new SqlParameter("@staffcode", staffcode), new SqlParameter("@intro", intro), new SqlParameter("@mobile", mobile) });
        return Convert.ToInt32(o);
    }

    /// <summary>
    /// 注册，成功时发放票据并返回uid
    /// </summary>
    public static int Register(string username, string password, string displayname, string office, string fax, string tel, string email, string department, string avtor, string sex, string title, string staffcode, string intro)
    {
        // Mobile is left empty at registration; a return of 0 (name taken) skips sign-in and is
        // passed back to the caller.
        int uid = AddUser(username, password, displayname, office, fax, tel, email, department, avtor, sex, title, staffcode, intro, "");
        return uid > 0 ? SignIn(uid) : uid;
    }

    /// <summary>
    /// 更新用户，密码为空时不修改密码
    /// </summary>
    public static void UpdateUser(int uid, string username, string password, string email, string department, string displayname, string tel, string fax, string office, string title, string staffcode, string avtor, string sex, string intro, string mobile)
    {
        // The password clause is added only for a non-empty password, so an empty field keeps the
        // stored one; the @password parameter is still sent but then unused.
        string sql = " update users_users set username=@username,email=@email,department=@department,displayname=@displayname,tel=@tel,fax=@fax,office=@office,title=@title,staffcode=@staffcode,avtor=@avtor,sex=@sex,intro=@intro,mobile=@mobile"
            + (password == "" ? "" : ",password=@password") + " where uid=@uid ";
        DBHelper.Instance.ExeNonquery(sql, new SqlParameter[] { new SqlParameter("@uid", uid), new SqlParameter("@username", username), new SqlParameter("@password", Helper.Encrypt(password)),
            new SqlParameter("@email", email), new SqlParameter("@department", department), new SqlParameter("@displayname", displayname), new SqlParameter("@tel", tel),
            new SqlParameter("@fax", fax), new SqlParameter("@office", office), new SqlParameter("@title", title), new SqlParameter("@staffcode", staffcode),
            new SqlParameter("@avtor", avtor), new SqlParameter("@sex", sex), new SqlParameter("@intro", intro), new SqlParameter("@mobile", mobile) });
    }

    public static void DeleteUser(int uid)
    {
        // Role links in users_usersinroles are removed in the same batch, so no membership is left
        // for the deleted uid.
        DBHelper.Instance.ExeNonquery(" delete from users_users where uid=@uid ; delete from users_usersinroles where uid=@uid ", new SqlParameter[] { new SqlParameter("@uid", uid) });
    }

    public static DataTable GetUserInfoById(int uid)
    {
        return DBHelper.Instance.ExeDataSet(" select * from users_users where uid=@uid ", new SqlParameter[] { new SqlParameter("@uid", uid) }).Tables[0];
    }

    public static DataTable GetAllRoles()
    {
        return DBHelper.Instance.ExeDataSet(" select rolename from users_roles ").Tables[0];
    }

    public static void BindDept(DropDownList ddl)
    {
        BindDept(ddl, false);
    }

    /// <summary>
    /// 绑定部门，addAll时第一项为空值
    /// </summary>
    public static void BindDept(DropDownList ddl, bool addAll)
    {
        // Department names come from Helper.GetCache under the key dept rather than from a direct
        // query each time.
        DataSet ds = Helper.GetCache("dept", " select catname from users_dept order by orderid asc ") as DataSet;
        // Cleared first so that binding again on postback does not duplicate entries.
        ddl.Items.Clear();
        if (addAll)
        {
            ddl.Items.Add(new ListItem("全部", ""));
        }
        foreach (DataRow dr in ds.Tables[0].Rows)
        {
            // Each department's name is both the shown text and the value.
            ddl.Items.Add(new ListItem(dr["catname"].ToString(), dr["catname"].ToString()));
        }
    }

    /// <summary>
    /// 按邮箱找到账户，重设一个随机密码并发到该邮箱
    /// </summary>
    public static bool SendCode(string email)
    {
        // The lookup runs before the empty check, but an empty email returns false either way;
        // when several accounts share the address, only the first row is used.
        DataTable dt = DBHelper.Instance.ExeDataSet(" select uid,username from users_users where email=@email ", new SqlParameter[] { new SqlParameter("@email", email) }).Tables[0];
        if (email == "" || dt.Rows.Count == 0)
        {
            return false;
        }
        // Five random bytes give a ten-character code: BitConverter yields a form like
        // 1A-2B-3C-4D-5E, and removing the dashes leaves 1A2B3C4D5E.
        byte[] random = new byte[5];
        using (RandomNumberGenerator rng = RandomNumberGenerator.Create())
        {
            rng.GetBytes(random);
        }
        string code = BitConverter.ToString(random).Replace("-", "");
        try
        {
            // The mail goes out before the password is changed, so a sending failure returns false
            // and leaves the old password working. The username is HTML-encoded because the body
            // is HTML.
            Helper.Sendmail(email, "账户信息", "用户名：" + HttpUtility.HtmlEncode(dt.Rows[0]["username"].ToString()) + "<br />新密码：" + code);
        }
        catch (Exception)
        {
            return false;
        }
        // Stored in encrypted form like the other passwords, so Login accepts the mailed code.
        DBHelper.Instance.ExeNonquery(" update users_users set password=@password where uid=@uid ", new SqlParameter[] { new SqlParameter("@password", Helper.Encrypt(code)), new SqlParameter("@uid", dt.Rows[0]["uid"]) });
        return true;
    }

    public static void Logout()
    {
        // Clears the forms ticket and abandons the session, so no per-user session data outlives
        // the sign-out.
        FormsAuthentication.SignOut();
        HttpContext.Current.Session.Abandon();
    }
}
