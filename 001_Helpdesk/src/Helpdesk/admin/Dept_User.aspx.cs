/*
 * Lists users grouped by a field picked in a radio list: department, office or, for any other
 * choice, title. BindCat sets two queries for the choice: one for the group names and one for
 * users with the grouping field returned as keys. It binds them to two repeaters.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace Appform.Admin
{
	public partial class Dept_User : AdmBase
	{
		DataView dv = new DataView();
		/// <summary>
		/// Query text that BindCat sets for the chosen grouping.
		/// </summary>
		string sql = "";
		string users = "";
		protected void Page_Load(object sender, EventArgs e)
		{
			if (!this.Page.IsPostBack)
			{
				// Selecting the first option before binding ensures that SelectedItem isn't null
				// in BindCat.
				this.rbl_types.SelectedIndex = 0;
				this.BindCat();
			}
		}
		public void BindCat()
		{

			if (this.rbl_types.SelectedItem.Value == "dept")
			{
				sql = @" select catname as name from users_dept order by catname asc  ";
				users = @" select staffcode, uid, department as keys ,displayname ,username, email,tel,department as dept  from users_users order by department asc ,displayname asc ";
			}
			else if (rbl_types.SelectedItem.Value == "office")
			{
				// Office and title groups come from the distinct values in users_users, while
				// departments come from users_dept.
				sql = @" select office as name from users_users  group by office order by office asc   ";
				users = @" select staffcode, uid, office as keys ,displayname ,username, email,tel,department as dept  from users_users order by office asc ,displayname asc ";
			}
			else
			{
				sql = @" select title as name from users_users  group by title order by Title asc   ";
				users = @" select staffcode,uid, title as keys ,displayname ,username, email,tel,department as dept  from users_users order by title asc ,displayname asc ";
			}

			this.rpt_cat.DataSource = DBHelper.Instance.ExeDataSet(sql);
			this.rpt_cat.DataBind();
			this.rpt_lists.DataSource = DBHelper.Instance.ExeDataSet(users);
			this.rpt_lists.DataBind();

		}
		protected void btnFilter(object sender, EventArgs e)
		{
			string k = ((LinkButton)sender).CommandArgument;
		}
		protected void rbl_types_SelectedIndexChanged(object sender, EventArgs e)
		{
			BindCat();
		}
	}
}
