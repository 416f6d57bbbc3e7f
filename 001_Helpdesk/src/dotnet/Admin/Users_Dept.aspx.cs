/*
 * Edits the department list in users_dept: adding a row, deleting checked rows and saving new sort
 * orders. Each action builds SQL text, runs it through DBHelper and then redirects to the same URL
 * so the grid reloads. Postbacks drop the cached department data first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
namespace Dotnet.Admin
{
    public partial class Users_Dept : AdmBase
    {
        string sql = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            if (this.Page.IsPostBack)
            {
                Cache.Remove("deptstring");
                Cache.Remove("dept");

            }
        }



        protected void btn_add_Click(object sender, EventArgs e)
        {
            // Quotes are doubled inside an N'' literal. orderid must parse as an integer, or
            // FormatException is thrown before any SQL runs.
            sql = " insert into users_dept (catname,orderid) values(N'" + txt_catname.Text.Replace("'", "''") + "'," + int.Parse(txt_orderid.Text) + ") ";

            DBHelper.Instance.ExeNonquery(sql);

            Response.Redirect(Request.Url.PathAndQuery);
        }

        protected void lb_delete_Click(object sender, EventArgs e)
        {
            string ids = Request["hf_ids"];
            // Each id is parsed and rejoined, e.g. ' 3, 7,,12' becomes '3,7,12'. Any non-number
            // throws, and an empty list returns without deleting anything.
            ids = string.Join(",", (ids ?? "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(s => int.Parse(s.Trim())));
            if (ids == "")
            {
                return;
            }
            sql = " delete from users_dept where id in (" + ids + ")";
            DBHelper.Instance.ExeNonquery(sql);
            Response.Redirect(Request.Url.PathAndQuery);
        }
        protected void lb_update_order_Click(object sender, EventArgs e)
        {
            sql = "";
            string id = "";
            string orderid = "";
            foreach (GridViewRow gvr in GridView1.Rows)
            {
                id = int.Parse((gvr.FindControl("hf_id") as HiddenField).Value).ToString();
                orderid = int.Parse((gvr.FindControl("txt_orderid") as TextBox).Text).ToString();
                // One statement per grid row is added to a single batch that is sent in one call;
                // an empty grid sends nothing.
                sql = sql + " update users_dept set orderid=" + orderid + " where id=" + id + "; ";

            }

            if (sql != "")
            {
                DBHelper.Instance.ExeNonquery(sql);
                Response.Redirect(Request.Url.PathAndQuery);
            }
        }
    }
}
