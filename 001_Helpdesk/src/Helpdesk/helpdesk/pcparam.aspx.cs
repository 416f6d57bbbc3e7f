/*
 * Shows one of four panels for maintaining helpdesk_pc_param entries, chosen by the types query
 * value, and adds new entries of that type. Page_Load picks the panel and the current PCNav menu
 * entry, and IsHover marks the matching choice. txt_add_Click inserts a name under the current
 * type, removes a cache entry and rebinds the grid.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Helpdesk.BLL;
using System.Collections.Generic;
using System.Data.SqlClient;

namespace helpdesk.helpdesk
{
    public class Pcparam : System.Web.UI.Page
    {
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl div_1;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl div_2;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl div_3;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl div_4;
        protected global::System.Web.UI.WebControls.TextBox txt_cat;
        protected global::System.Web.UI.WebControls.Button txt_add;
        protected global::System.Web.UI.WebControls.GridView GridView1;
        protected global::System.Web.UI.WebControls.SqlDataSource SqlDataSource1;

        /// <summary>
        /// Set from the query string on every request, so a postback keeps the type as long as the
        /// URL does; it is null when types is absent.
        /// </summary>
        public String currenttype = "";
		protected void Page_Load(object sender, EventArgs e)
		{

            currenttype = Request.QueryString["types"];
            
            ContentPlaceHolder cphMasterPage = (ContentPlaceHolder)Master.Master.FindControl("ContentPlaceHolder1");//你自己要加载到的父类页ContentPlaceHolder的id
            PCNav menu = cphMasterPage.FindControl("Pc1") as PCNav;
            // Several values share one panel. The two repair values set no CurrentIndex. The
            // default case, which also covers a null or unknown type, shows div_1 with menu entry
            // 2.
            switch (currenttype)
            {
                case "assettype":
                case "addasset":
                    this.div_1.Visible = false;
                    this.div_2.Visible = true;
                    this.div_3.Visible = false;
                    this.div_4.Visible = false;
                    menu.CurrentIndex = 7;
                    break;
                case "reparerecord":
                case "repairstatus":
                    this.div_1.Visible = false;
                    this.div_2.Visible = false;
                    this.div_3.Visible = true;
                    this.div_4.Visible = false;
                    break;
                case "softtype":
                case "softlist":
                case "addsoft":
                    this.div_1.Visible = false;
                    this.div_2.Visible = false;
                    this.div_3.Visible = false;
                    this.div_4.Visible = true;
                    menu.CurrentIndex = 9;
                    break;
                default:
                    this.div_1.Visible = true;
                    this.div_2.Visible = false;
                    this.div_3.Visible = false;
                    this.div_4.Visible = false;
                    menu.CurrentIndex = 2;
                    break;
            }

            
		}

        /// <summary>
        /// Returns active only on an exact, case-sensitive match with the current type, and an
        /// empty string otherwise.
        /// </summary>
        public string IsHover(string _t)
        {
            if (_t == currenttype)
            {
                return "active";
            }
            return "";
        }

        protected void txt_add_Click(object sender, EventArgs e)
        {
            // An empty name stops here with a message; a name made only of spaces still passes.
            if (txt_cat.Text == "")
            {
                Helper.Result(this, "名称不能够为空");
                return;
            }
            // Removes the cache entry named helpdesk_pc_param_ before the insert.
            Cache.Remove("helpdesk_pc_param_");
            // The new row takes currenttype as its types value; with no types in the URL, SqlText
            // turns null into an empty string.
            DBHelper.Instance.ExeNonquery(" insert into helpdesk_pc_param(paramname,types) values ('" + SqlText(txt_cat.Text) + "','" + SqlText(currenttype) + "')");

            // Rebinding makes the grid query its data source again so the new entry appears.
            GridView1.DataBind();
        }

        /// <summary>
        /// Doubles single quotes so values stay inside their SQL string literals; null becomes an
        /// empty string.
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }

	}
}
