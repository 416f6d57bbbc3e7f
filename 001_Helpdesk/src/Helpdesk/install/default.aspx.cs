/*
 * Runs the one-time setup from a form holding server, database, login and password. Button1_Click
 * checks the inputs, the lock.txt marker and folder write access, and confirms it can reach
 * master. It then drops and recreates the named database, runs app_data/helpdesk.sql batch by
 * batch, writes the connection string and app path into web.config, and creates lock.txt so any
 * later run is refused until that file is deleted. CheckDb, DeleteDatabase, CreateDatabase and
 * WriteWebConfig are static helpers that take everything they need as arguments.
 */
using System;
using System.IO;
using System.Xml;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using System.Text;

namespace Helpdesk.Install
{
    public partial class _Default : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }

        protected void Button1_Click(object sender, EventArgs ee)
        {

            string apppath = Request.ApplicationPath;
            // Adds a trailing slash, so "/helpdesk" becomes "/helpdesk/", while the root "/" stays
            // as it is.
            if (!apppath.EndsWith("/"))
            {
                apppath = apppath + "/";
            }


            string filename = "helpdesk.sql";
            // connstring targets the chosen database and is the string saved to web.config.
            // connstring_m targets master, so the chosen database can be dropped and created from
            // there.
            string connstring = " server=" + svr.Text + "; database=" + db.Text + "; uid=" + uid.Text + "; pwd=" + pwd.Text + ";";

            string connstring_m = " server=" + svr.Text + "; database=master; uid=" + uid.Text + "; pwd=" + pwd.Text + ";";

            // Server, login and password must all be non-empty before anything else is touched.
            if (svr.Text == "" || uid.Text == "" || pwd.Text == "")
            {
                Helper.Result(this, "参数无法为空");
                return;
            }



            // lock.txt is written only at the end of a successful run. While it exists, the
            // drop-and-recreate steps below cannot run again.
            bool islock = File.Exists(Server.MapPath("lock.txt"));

            if (islock)
            {
                Helper.Result(this, "请先删除install下的lock.txt文件");
                return;
            }

            try
            {
                // Writes a test file to check write access to the install folder, which lock.txt
                // needs at the end.
                File.WriteAllText(Server.MapPath("test_right.txt"), "test");
            }
            catch
            {

                Helper.Result(this, "系统无权写入文件夹权限，请给予文件夹读写权限。");
                return;
            }

            if (!CheckDb(connstring_m))
            {
                Helper.Result(this, "系统无法连接数据库");
                return;
            }
            try
            {
                    // DeleteDatabase catches its own errors, so a database that does not exist yet
                    // does not stop the run.
                    DeleteDatabase(connstring_m,db.Text);
            }
            catch
            {
            }

            try
            {
                // The returned bool is not checked. If creation failed, opening connstring or
                // running the script below fails, and that error is written to the response.
                CreateDatabase(connstring_m,db.Text);
            }
            catch
            {
            }


            SqlConnection conn = null;


            try
            {

                // The script is split into batches at lines that read GO, ignoring case and
                // surrounding spaces; the GO lines themselves are never sent. Each batch runs as
                // one command on the same open connection, and a final batch without a trailing GO
                // still runs.
                using (StreamReader reader = new StreamReader(Server.MapPath("~/app_data/" + filename)))
                {
                    //Setup our database connection...
                    Response.Write("Connecting to SQL Server database...<BR>");
                    conn = new SqlConnection(connstring);
                    conn.Open();

                    //The T-SQL File is all DML/DDL statements, no queries...
                    while (!reader.EndOfStream)
                    {
                        StringBuilder stat = new System.Text.StringBuilder();
                        SqlCommand command = conn.CreateCommand();

                        while (!reader.EndOfStream)
                        {
                            //Read a single line
                            string line = reader.ReadLine();
                            //GO signals the end of the block, execute it, and move on...
                            if (line != null && line.ToUpper().Trim().Equals("GO"))
                                break;
                            //Build text...
                            stat.AppendLine(line);
                        }


                        command.CommandText = stat.ToString();
                        // CommandTimeout is in seconds, so each batch may run for up to 50
                        // minutes.
                        command.CommandTimeout = 3000;
                        command.ExecuteNonQuery();
                    }
                }
                Response.Write("T-SQL file executed successfully");
            }
            catch (Exception e)
            {
                // Any script error is written out and the run stops before web.config and lock.txt
                // are written, so the setup can be tried again.
                Response.Write(string.Format("An error occured: {0}", e.ToString()));
                return;
            }
            finally
            {
                if (conn != null)
                {
                    try
                    {
                        conn.Close();
                        conn.Dispose();
                    }
                    catch (Exception e)
                    {
                        Response.Write(string.Format("Could not close the connection.  Error was {0}", e.ToString()));
                    }
                }

            }

            // web.config is changed only after the script succeeds. A false result means that
            // neither entry was found or that loading or saving the file threw.
            if (!WriteWebConfig(Server.MapPath("~/web.config"), connstring, apppath))
            {
                Helper.Result(this, "系统无法写入web.config，请给予读写权限。");
                return;
            }

            File.WriteAllText(Server.MapPath("lock.txt"), "1");

            // Goes to the parent folder of the install page.
            Response.Redirect("../");
        }
        /// <summary>
        /// 写入web.config配置文件
        /// </summary>
        /// <param name="FileName">配置文件路径</param>
        /// <param name="conn">数据库连接字符串</param>
        /// <param name="appname">应用程序路径</param>
        public static bool WriteWebConfig(string FileName, string conn, string appname)
        {
            try
            {
                bool result = false;
                XmlDocument document = new XmlDocument();
                document.Load(FileName);
                // The first add element whose name lowercases to connectionstring gets the new
                // value. If the connectionStrings section is missing, the null access throws and
                // the method returns false.
                foreach (XmlNode node_ in document["configuration"]["connectionStrings"].ChildNodes)
                {
                    if (node_.Name == "add" && node_.Attributes["name"].Value.ToLower() == "connectionstring")
                    {
                        node_.Attributes["connectionString"].Value = conn;
                        result = true;
                        break;
                    }
                }

                // In the same way, the first appSettings entry whose key lowercases to apppath
                // receives the application path.
                foreach (XmlNode node_ in document["configuration"]["appSettings"].ChildNodes)
                {
                    if (node_.Name == "add" && node_.Attributes["key"].Value.ToLower() == "apppath")
                    {
                        node_.Attributes["value"].Value = appname;
                        result = true;
                        break;
                    }
                }

                // The file is saved even when neither entry matched, but the method then returns
                // false.
                document.Save(FileName);

                return result;
            }
            catch (Exception ex)
            {
                return false;
            }
        }

        /// <summary>
        /// 检查数据库连接
        /// </summary>
        /// <param name="conn"></param>
        /// <returns></returns>
        public static bool CheckDb(string conn)
        {
            try
            {
                // Opening and closing once checks the server, the credentials and access to the
                // target database. Any exception turns into false.
                SqlConnection myConnection = new SqlConnection(conn);

                myConnection.Open();
                myConnection.Close();

                return true;
            }
            catch (Exception ex)
            {
                return false;
            }
        }


        /// <summary>
        /// 删除数据库
        /// </summary>
        /// <param name="conn"></param>
        /// <param name="dbname"></param>
        public static void DeleteDatabase(string conn, string dbname)
        {
            // The name is escaped two ways: single quotes are doubled for the string literal
            // passed to the backup-history procedure, and ] is doubled inside the bracketed
            // identifier, so a]b becomes [a]]b].
            string safeName = dbname ?? "";
            // SINGLE_USER WITH ROLLBACK IMMEDIATE rolls back and disconnects other sessions, so
            // DROP DATABASE is not blocked by open connections.
            string sql = string.Format("EXEC msdb.dbo.sp_delete_database_backuphistory @database_name = '{0}'; ALTER DATABASE [{1}] SET SINGLE_USER WITH ROLLBACK IMMEDIATE; DROP DATABASE [{1}]", safeName.Replace("'", "''"), safeName.Replace("]", "]]"));

            try
            {

                using (SqlConnection myConnection = new SqlConnection(conn))
                {
                    SqlCommand myCommand = new SqlCommand(sql);
                    myCommand.Connection = myConnection;
                    myConnection.Open();
                    myCommand.ExecuteNonQuery();
                    myConnection.Close();
                }
        
            }
            catch (Exception ex)
            {
            }


        }


        /// <summary>
        /// 创建数据库 
        /// </summary>
        /// <param name="conn"></param>
        /// <param name="dbname"></param>
        /// <returns></returns>
        public static bool CreateDatabase(string conn, string dbname)
        {
            // ] is doubled as in DeleteDatabase. Any error returns false instead of throwing.
            string sql = string.Format("CREATE DATABASE [{0}] ", (dbname ?? "").Replace("]", "]]"));

            try
            {

                using (SqlConnection myConnection = new SqlConnection(conn))
                {
                    SqlCommand myCommand = new SqlCommand(sql);
                    myCommand.Connection = myConnection;
                    myConnection.Open();
                    myCommand.ExecuteNonQuery();
                    myConnection.Close();
                }

                return true;
            }
            catch (Exception ex)
            {
                return false;
            }
        }
    }
}
