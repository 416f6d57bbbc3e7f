/*
 * Lets an administrator browse and query the database from a page, and only does so while
 * HelpdeskHelper.EnableWebMgrDatabase allows it. The first request fills lb_lists with the user
 * tables. Picking a table writes a TOP 200 select into txt_sql and binds it. The execute button
 * and grid paging both call Bind, which runs whatever text txt_sql holds at that moment, so the
 * textbox is the single query source shared by all handlers.
 */
using System;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Helpdesk.BLL;
using System.Data;
using System.Globalization;
using System.Data.SqlClient;
using System.Web.UI;
using System.Web;

namespace Vote.Admin
{
    public partial class DB_Mgr : AdmBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // When the feature is off, a message is shown and the method returns before the table
            // list is ever loaded.
            if (!HelpdeskHelper.EnableWebMgrDatabase())
            {
                Helper.Result(this, "系统管理员禁用了文件在线管理，要启用，请将app_data/too.xml里的enableWebMgrDatabase" +
                                    "设置为1");
                return;
            }

            // The list is filled only on the first request, so postbacks such as a selection
            // change do not append the same table names again.
            if (!this.Page.IsPostBack)
            {
                this.GetTable();
            }
        }

        /// <summary>
        /// 读数据库
        /// </summary>
        public void GetTable()
        {
            string tablename = "";
            CultureInfo MyCultureInfo = new CultureInfo("en-US", false);
            // Rows in sysobjects with type 'U' are user tables, so system objects and views are
            // not listed.
            SqlDataReader rd = DBHelper.Instance.ExeDataReader(" select name from sysobjects where type='U' ");
            while (rd.Read())
            {
                tablename = rd["name"].ToString();
                // Only the casing of the listed name changes. That recased name becomes the
                // selected value that is later put into the query text.
                tablename = MyCultureInfo.TextInfo.ToTitleCase(tablename);
                lb_lists.Items.Add(new ListItem(tablename));
            }
            rd.Close();
        }

        protected void lb_lists_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The query is stored in the textbox so that later paging and the execute button rerun
            // the same statement.
            txt_sql.Text = " Select TOP 200 * from " + this.lb_lists.SelectedValue;
            this.Bind();
        }

        /// <summary>
        /// 绑定
        /// </summary>
        public void Bind()
        {
            string sql = this.txt_sql.Text;
            try
            {
                // The whole result is loaded into a DataSet on every bind. The grid then shows one
                // page of it.
                DataSet ds = DBHelper.Instance.ExeDataSet(sql);
                GridView1.DataSource = ds;
                this.GridView1.DataBind();
            }
            catch (Exception ex) { Helper.Result(this, ex.Message); }
        }

        protected void GridView1_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            // Changing pages reruns the textbox query in full and then selects the new page from
            // the fresh result.
            GridView1.PageIndex = e.NewPageIndex;
            this.Bind();
        }

        protected void GridView1_RowDeleting(object sender, GridViewDeleteEventArgs e)
        {
        }
        protected void btn_exe_Click(object sender, EventArgs e)
        {
            Bind();
        }
    }
}
