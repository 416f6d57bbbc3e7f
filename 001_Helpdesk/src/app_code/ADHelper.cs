/*
 * Authenticates users and lists user records against an LDAP directory whose path and service
 * account come from the AD settings file read by Setting. Every query binds through Root with the
 * service account and wraps a caller clause in PersonFilter. LoginByAccount then binds again as
 * the found entry's DN with the user's password. SearchAdUsers maps each hit's attributes through
 * Prop and looks up the matching local uid in users_users.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.DirectoryServices;

[Serializable]
public class ADUserInfo
{
    public string Username { get; set; }
    public string DisplayName { get; set; }
    public string Department { get; set; }
    public string Tel { get; set; }
    public string Email { get; set; }
    public string Mobile { get; set; }
    public string City { get; set; }
    public string Office { get; set; }
    public string Fax { get; set; }
    public string Title { get; set; }
    public string Company { get; set; }
    public string Staffcode { get; set; }
    public string Uid { get; set; }
}

/// <summary>
/// AD域操作，设置见~/app_data/ad.xml (ldappath, ldapuser, ldappassword)
/// </summary>
public class ADHelper
{
    /// <summary>
    /// The {0} slot takes an extra clause that is ANDed with the person test; an empty string
    /// leaves every user object that is a person.
    /// </summary>
    private const string PersonFilter = "(&(objectClass=user)(objectCategory=person){0})";

    private static string Setting(string key)
    {
        return Helper.ReadConfigValue(Helper.ReadConfigXml(Helpdesk.BLL.HelpdeskConst.Adpath), key).ToString();
    }

    /// <summary>
    /// AuthenticationTypes.None makes this a simple bind with exactly the name and password given.
    /// </summary>
    private static DirectoryEntry Root(string user, string password)
    {
        return new DirectoryEntry(Setting("ldappath"), user, password, AuthenticationTypes.None);
    }

    /// <summary>
    /// Backslash must be replaced first, or the backslashes added for the other characters would be
    /// escaped again. For example, a*b becomes a\2ab and (x) becomes \28x\29, so these characters
    /// match literally instead of acting as filter syntax.
    /// </summary>
    private static string Escape(string s)
    {
        return s.Replace("\\", "\\5c").Replace("*", "\\2a").Replace("(", "\\28").Replace(")", "\\29").Replace("\0", "\\00");
    }

    /// <summary>
    /// 以该账户的密码绑定AD，成功返回true
    /// </summary>
    public static bool LoginByAccount(string user, string password)
    {
        // Empty values are refused before any bind: LDAP servers can accept a simple bind with an
        // empty password as unauthenticated, and that would pass the bind check below.
        if (user == "" || password == "")
        {
            return false;
        }
        SearchResult sr;
        using (DirectorySearcher ds = new DirectorySearcher(Root(Setting("ldapuser"), Setting("ldappassword")), string.Format(PersonFilter, "(sAMAccountName=" + Escape(user) + ")")))
        {
            sr = ds.FindOne();
        }
        if (sr == null)
        {
            return false;
        }
        try
        {
            using (DirectoryEntry de = Root(sr.Path.Substring(sr.Path.LastIndexOf('/') + 1), password))
            {
                // 读取条目即以该账户绑定(Mono没有实现NativeObject)
                string name = de.Name;
                return true;
            }
        }
        catch (Exception)
        {
            return false;
        }
    }

    /// <summary>
    /// 查找AD用户，search为空时返回全部
    /// </summary>
    public static List<ADUserInfo> SearchAdUsers(string search)
    {
        // Matches substrings of the account or display name: search ab gives
        // (|(sAMAccountName=*ab*)(displayName=*ab*)), so a caller that needs one exact account
        // must filter the results again.
        string filter = search == "" ? "" : "(|(sAMAccountName=*" + Escape(search) + "*)(displayName=*" + Escape(search) + "*))";
        List<ADUserInfo> list = new List<ADUserInfo>();
        using (DirectorySearcher ds = new DirectorySearcher(Root(Setting("ldapuser"), Setting("ldappassword")), string.Format(PersonFilter, filter)))
        {
            foreach (SearchResult sr in ds.FindAll())
            {
                ADUserInfo u = new ADUserInfo();
                u.Username = Prop(sr, "sAMAccountName");
                u.DisplayName = Prop(sr, "displayName");
                u.Department = Prop(sr, "department");
                u.Tel = Prop(sr, "telephoneNumber");
                u.Email = Prop(sr, "mail");
                u.Mobile = Prop(sr, "mobile");
                u.City = Prop(sr, "l");
                u.Office = Prop(sr, "physicalDeliveryOfficeName");
                u.Fax = Prop(sr, "facsimileTelephoneNumber");
                u.Title = Prop(sr, "title");
                u.Company = Prop(sr, "company");
                u.Staffcode = Prop(sr, "employeeID");
                // One database query per directory hit; users not yet in users_users get Uid "0".
                DataTable dt = DBHelper.Instance.ExeDataSet(" select uid from users_users where username=@username ", new System.Data.SqlClient.SqlParameter[] { new System.Data.SqlClient.SqlParameter("@username", u.Username) }).Tables[0];
                u.Uid = dt.Rows.Count > 0 ? dt.Rows[0][0].ToString() : "0";
                list.Add(u);
            }
        }
        return list;
    }

    /// <summary>
    /// Returns the first value of a possibly multi-valued attribute, or an empty string when the
    /// attribute is absent or has no values, so mapped fields come back as empty strings rather
    /// than null.
    /// </summary>
    public static string Prop(SearchResult sr, string name)
    {
        return sr.Properties.Contains(name) && sr.Properties[name].Count > 0 ? sr.Properties[name][0].ToString() : "";
    }
}
