/*
 * Reads department names from users_dept in orderid order and appends each one to the Literal as
 * an li link.
 */
using System.Xml.Serialization;

using System.Web;
using System.Data;
using System.Web.UI.WebControls;

/// <summary>
/// 部门列表输出
/// </summary>
public class VoteHelper
{
   

    #region 其它

    /// <summary>
    /// 添加部门
    /// </summary>
    /// <param name="lb_dept"></param>
    public static void SetPopDept(Literal lb_dept)
    {
        DataSet ds = DBHelper.Instance.ExeDataSet(" select catname from users_dept order by orderid asc");
        int n = 0;
        foreach(DataRow dr in ds.Tables[0].Rows)
        {


            // Text is appended, not replaced; the name is attribute-encoded for rel and
            // HTML-encoded for the link text.
            lb_dept.Text+="    <li><a href=# rel=\"" + HttpUtility.HtmlAttributeEncode(dr["catname"].ToString()) + "\">" + HttpUtility.HtmlEncode(dr["catname"].ToString()) + "</a></li>";
                       
            
            n++;
        }

    }
    
	#endregion
}
