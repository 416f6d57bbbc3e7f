/*
 * Loads one news row by its id from the query string and binds it to FormView1 on the first load.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using SiteUtils;
namespace helpdesk.helpdesk
{
    public partial class News_view : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!this.Page.IsPostBack)
            {
                // int.Parse throws when id is missing or not numeric, so no query is sent in that
                // case.
                DataSet ds = DBHelper.Instance.ExeDataSet(" select * from helpdesk_news where id=" + int.Parse(Request.QueryString["id"]));
                FormView1.DataSource = ds;
                FormView1.DataBind();

            }
        }
    }
}
