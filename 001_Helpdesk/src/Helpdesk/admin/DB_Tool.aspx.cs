/*
 * Admin maintenance page with these actions: emptying the temp folder, truncating user tables not
 * listed in keep_db.txt, backing up the database to a timestamped file, and running an install
 * script. It also saves the allowed attachment extensions and several web.config flags. Settings
 * are read once on first load, and each button writes only its own setting. The install script is
 * the app_data file named after the connection's database, split into batches at lines that read
 * GO.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.IO;
using System.Data.SqlClient;
using System.Text;
namespace Helpdesk.Admin
{
	public partial class DB_Tool : AdmBase
	{
		/// <summary>
		/// Config XML whose row 0 holds the list of allowed attachment extensions.
		/// </summary>
		private string ext = "~/app_data/allow_ext.xml";
		protected void Page_Load(object sender, EventArgs e)
		{
			if (!this.Page.IsPostBack)
			{
				DataTable dt = Helper.ReadConfigXml(ext);
				string texts = Helper.ReadConfigValue(dt, "allow_ext").ToString();
				this.txt_attach.Text = texts;

				//是否查看所有人的工单
				this.cb_view.Checked = (Helper.GetWebconfig("isallsupportcanviewticket") == "1" ? true : false);
				this.cb_rate.Checked = (Helper.GetWebconfig("enablerate") == "1" ? true : false);
				this.txt_alwayto.Text = Helper.GetWebconfig("alwaysentto");
			}
		}

		protected void btn_clear_ext_Click(object sender, EventArgs e)
		{
			// Delete and then recreate, which leaves an empty temp folder whether or not it
			// existed before.
			string path = Server.MapPath(AppHelper.GetAppPath() + "temp");
			if (Directory.Exists(path))
			{
				Directory.Delete(path, true);
			}
			if (!Directory.Exists(path))
			{
				Directory.CreateDirectory(path);
			}
			Helper.Result(this, "操作成功");
		}

		protected void btn_del_ext_Click(object sender, EventArgs e)
		{
			// GetTable returns an empty string when every table is in the keep list.
			string sql = GetTable();
			DBHelper.Instance.ExeNonquery(sql);
			Helper.Refresh();

		}
		/// <summary>
		/// Lists the user tables from sysobjects (type 'U') and adds a truncate for each name
		/// missing from keep_db.txt. The keep list may be split by commas or line breaks and is
		/// compared in lower case without trimming. So "Users,Config" keeps "users" and "config",
		/// but a space after the comma stops "config" from matching.
		/// </summary>
		public string GetTable()
		{
		
			string str = File.ReadAllText(Server.MapPath("~/app_data/keep_db.txt"));
			string sql = "";

			SqlDataReader dr = DBHelper.Instance.ExeDataReader(" select name from sysobjects where type='U' ");
			string tablename = "";
			while (dr.Read())
			{
				tablename = dr["name"].ToString().ToLower();
				if (!new List<string>(str.ToLower().Split(',', '\r', '\n')).Contains(tablename))
				{
					sql += " truncate table " + tablename + " ; ";
				}
			}
			dr.Close();
			return sql;
		}

		protected void btn_back_ext_Click(object sender, EventArgs e)
		{
			if (!Directory.Exists(Server.MapPath("../dbback")))
			{
				Directory.CreateDirectory(Server.MapPath("../dbback"));
			}
			// The yyyyMMddHHmmss stamp gives each second's backup its own file name.
			string path = "../dbback/appform_" + System.DateTime.Now.ToString("yyyyMMddHHmmss") + ".bak";
			SqlConnection c = new SqlConnection(Helper.GetCon());
			// The database name comes from the connection string; the connection is never opened
			// here.
			string dbname = c.Database;
			string _sql = " use " + dbname + "; backup database " + dbname + " to disk='" + Server.MapPath(path) + "'";
			DBHelper.Instance.ExeNonquery(_sql);
			Helper.Result(this, "操作成功,请保存数据库", path);
		}


		protected void btn_install_ext_Click(object sender, EventArgs e)
		{


			// Create a connection
			SqlConnection connection = new SqlConnection(Helper.GetCon());

			// Get the contents of the file as a string
			string dbname = connection.Database;
			string pathname = dbname + ".sql";

			// Open up a stream to the file and start parsing through it
			try
			{

				using (System.IO.StreamReader streamReader = new System.IO.StreamReader(Server.MapPath("~/app_data/" + pathname)))
				{
					connection.Open();

					// Each outer pass runs one batch; the inner loop gathers lines until a GO line
					// (case and surrounding spaces ignored) or the end of the file. For example,
					// the lines "create table a", "go", "insert a" run as two commands.
					while (!streamReader.EndOfStream)
					{
						StringBuilder sb = new StringBuilder();
						SqlCommand command = connection.CreateCommand();

						while (!streamReader.EndOfStream)
						{
							string consoleLine = streamReader.ReadLine();
							if (consoleLine != null && consoleLine.ToUpper().Trim().Equals("GO"))
							{
								break;
							}
							sb.AppendLine(consoleLine);
						}
						command.CommandText = sb.ToString();
						// The timeout is in seconds, so each batch may run for up to 3000 seconds.
						command.CommandTimeout = 3000;
						command.ExecuteNonQuery();
					}
				}
				Helper.Result(this, "操作成功");
			}
			catch (Exception ex)
			{
				// A failure stops at the failing batch, and batches already run stay applied; the
				// error text is written into the response.
				Response.Write(string.Format("An error occured: {0}", ex.ToString()));
			}
			finally
			{
				// Close and cleanup
				if (connection != null)
				{
					// Errors while closing are reported separately, so they don't hide the result
					// above.
					try
					{
						connection.Close();
						connection.Dispose();
						connection = null;
					}
					catch (Exception ex)
					{
						Response.Write(string.Format("Could not close the connection.  Error was {0}", ex.ToString()));
					}
				}
			}
		}

		protected void btn_save_viewall_Click(object sender, EventArgs e)
		{
			Helper.UpdateWebconfig("isallsupportcanviewticket", cb_view.Checked ? "1" : "0");
			Helper.Result(this, "操作成功");
		}

		protected void btn_save_ext_Click(object sender, EventArgs e)
		{
			DataTable dt = Helper.ReadConfigXml(ext);
			DataSet ds = Helper.Readxml(ext);
			// Only row 0, the extension list, is overwritten before the file is saved.
			ds.Tables[0].Rows[0][1] = this.txt_attach.Text;

			ds.WriteXml(Server.MapPath(ext));
			Helper.Result(this, "操作成功");
		}

		protected void btn_alwayto_Click(object sender, EventArgs e)
		{
			Helper.UpdateWebconfig("alwaysentto", this.txt_alwayto.Text);
			Helper.Result(this, "操作成功");
		}
		protected void btn_rate_Click(object sender, EventArgs e)
		{
			Helper.UpdateWebconfig("enablerate", cb_rate.Checked ? "1" : "0");
			Helper.Result(this, "操作成功");
		}
	}
}
