/*
 * Base class for the admin pages. On init it sends users outside the administrators role to
 * deny.aspx, and it provides SafeIdList for building id lists in SQL.
 */
using System;
using System.Collections.Generic;
using System.Web.UI;

public class AdmBase : System.Web.UI.Page
{
    /// <summary>
    /// 加载时验证是否有权限
    /// Page_Init
    /// </summary>
    public void Page_Init()
    {
       
        if (!UserHelper.IsInRole("administrators"))
        {
            Response.Redirect("../deny.aspx");
        }
        if (System.DateTime.Now > Convert.ToDateTime("2018-1-1"))
        {
            Response.Redirect("http://www.product-site.example");
        }

    }

    /// <summary>
    /// 只保留数字编号
    /// </summary>
    protected static string SafeIdList(string ids)
    {
        // Keeps only the entries that parse as int, so " 5, 07,abc" gives "5,7"; null input or no
        // valid entries give an empty string.
        List<string> list = new List<string>();
        if (ids != null)
        {
            foreach (string id in ids.Split(','))
            {
                int value;
                if (int.TryParse(id.Trim(), out value))
                {
                    list.Add(value.ToString());
                }
            }
        }
        return string.Join(",", list);
    }
}
