/*
 * On first load, shows in a grid the top-level categories (parentid 0), ordered by orderid. GetCat
 * is public and returns the id and name of the children of any parent id.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
namespace Helpdesk.Admin
{
    public partial class CategoryTable : AdmBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {

                gv_cat1.DataSource = GetCat(0);
                gv_cat1.DataBind();
            }
        }
        /// <summary>
        /// 获得下级部门
        /// </summary>
        /// <param name="pid"></param>
        /// <returns></returns>
        public DataSet GetCat(object pid)
        {
            string sql = @" select id , catname from helphesk_categories where parentid=" + pid + " order by orderid asc  ";
            return DBHelper.Instance.ExeDataSet(sql);
        }
    }
}
