/*
 * Holds the admin tools page. It edits the attachment extension list in allow_ext.xml and three
 * web.config values read through Helper.GetWebconfig, and it empties the temp folder. It also
 * truncates every user table outside a fixed keep-list and backs the database up into a dbback
 * folder. Each button does its work independently and then reports through Helper.Result or a
 * refresh.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Helpdesk.BLL;
using System.Data.SqlClient;
using System.IO;


namespace Helpdesk.Admin
{
    public partial class Setting_Tool : AdmBase
    {
        /// <summary>
        /// Virtual path of the XML file that stores the allowed attachment extensions.
        /// </summary>
        string ext = "~/app_data/allow_ext.xml";
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!this.Page.IsPostBack)
            {
                DataTable dt = Helper.ReadConfigXml(ext);
                string s = Helper.ReadConfigValue(dt, "allow_ext").ToString();
                this.txt_attach.Text = s;
                // The flags are stored as "1" or "0", and any other value shows as unchecked.
                cb_view.Checked = (Helper.GetWebconfig("isallsupportcanviewticket") == "1");

                cb_rate.Checked = (Helper.GetWebconfig("enablerate") == "1");

                txt_alwayto.Text = Helper.GetWebconfig("alwaysentto");


            }
        }


        protected void btn_save_ext_Click(object sender, EventArgs e)
        {
            DataTable dt = Helper.ReadConfigXml(ext);
            DataSet ds = Helper.Readxml(ext);
            // The new list is written into the second column of the first row of the first table.
            // The whole DataSet is then written back over the file.
            ds.Tables[0].Rows[0][1] = this.txt_attach.Text;

            ds.WriteXml(Server.MapPath(ext));

            Helper.Result(this, "操作成功");
        }
        protected void btn_clear_ext_Click(object sender, EventArgs e)
        {
            // The temp folder is deleted with its contents and then recreated. The second check
            // also creates it when it never existed.
            String Path = Server.MapPath(AppHelper.GetAppPath() + "temp");
            if (Directory.Exists(Path))
            {
                Directory.Delete(Path, true);
            }
            if (!Directory.Exists(Path))
            {
                Directory.CreateDirectory(Path);

            }
            Helper.Result(this, "操作成功");

        }
        protected void btn_del_ext_Click(object sender, EventArgs e)
        {
            // Every truncate statement built by GetTable runs in a single batch.
            string sql = this.GetTable();
            DBHelper.Instance.ExeNonquery(sql);
            Helper.Refresh();
        }
        public string GetTable()
        {
            string result = "";
            SqlDataReader rd = DBHelper.Instance.ExeDataReader(" select name from sysobjects where type='U' ");
            string t = "";
            while (rd.Read())
            {
                t = rd["name"].ToString().ToLower();
                // Names are lowered before comparison, so the six listed tables are kept whatever
                // their case.
                if (t != "helpdesk_pc_param"
                    && t != "users_roles"
                    && t != "users_users"
                    && t != "users_usersinroles"
                     && t != "helpdesk_enum"
                      && t != "users_dept"
                    )
                {
                    // Every other user table adds one statement; a table named log would add "
                    // truncate table log ; ".
                    result += " truncate table " + t + " ; ";
                }
            }
            rd.Close();

            return result;
        }
        protected void btn_back_ext_Click(object sender, EventArgs e)
        {

            // The backup folder sits one level above the page's folder.
            if (!Directory.Exists(Server.MapPath("../dbback")))
            {
                Directory.CreateDirectory(Server.MapPath("../dbback"));
            }

            string filename = "../dbback/helpdesk_";
            // A yyyyMMddHHmmss stamp gives each backup a name that is unique to the second.
            string file = filename + DateTime.Now.ToString("yyyyMMddHHmmss") + ".bak";
            SqlConnection con = new SqlConnection(Helper.GetCon());
            // The database name is taken from the connection string, and the connection is never
            // opened.
            string dbname = con.Database;
            // BACKUP runs on the database server, which writes to the disk path mapped here.
            string sql = " use " + dbname + "; backup database " + dbname + " to disk='" + Server.MapPath(file) + "'";

            try
            {
                DBHelper.Instance.ExeNonquery(sql);
                // The virtual path of the backup file is passed along with the message.
                Helper.Result(this, "操作成功,请保存数据库", file);
            }
            catch (Exception)
            {
                Helper.Result(this, "操作失败");
            }

        }
        protected void btn_save_viewall_Click(object sender, EventArgs e)
        {
            // "1" or "0" is stored, and Page_Load compares the stored value to "1".
            Helper.UpdateWebconfig("isallsupportcanviewticket", this.cb_view.Checked ? "1" : "0");
            Helper.Result(this, "操作成功");
        }
        protected void btn_alwayto_Click(object sender, EventArgs e)
        {
            Helper.UpdateWebconfig("alwaysentto", this.txt_alwayto.Text);
            Helper.Result(this, "操作成功");
        }
        protected void btn_rate_Click(object sender, EventArgs e)
        {
            Helper.UpdateWebconfig("enablerate", this.cb_rate.Checked ? "1" : "0");
            Helper.Result(this, "操作成功");
        }


    }
}
