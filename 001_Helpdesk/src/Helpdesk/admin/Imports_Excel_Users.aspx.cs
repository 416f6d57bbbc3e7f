/*
 * Imports users into users_users from an uploaded .xls or .xlsx workbook. The handler can first
 * clear existing users, then saves the upload into the application's temp folder. It opens the
 * file through OLE DB, picking the provider by extension, and reads data only if a sheet with the
 * expected name exists. Each row with a login name adds an insert-or-update block to one SQL
 * batch, which runs once at the end.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.IO;
using System.Data;
using System.Data.OleDb;

namespace Vote.Admin
{
    public partial class Imports_Excel_Users : AdmBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }


        protected void btnUpload_Click(object sender, EventArgs e)
        {
            // When the checkbox is ticked, every user except the one logged in is deleted. This
            // runs first, before any check on the uploaded file.
            if (cb_deletemember.Checked)
            {
                DBHelper.Instance.ExeNonquery(" delete from users_users where username<>'" + ("" + UserHelper.GetLoginName).Replace("'", "''") + "'");
            }

            if (string.IsNullOrEmpty(fudExcel.FileName))
            {
                Helper.Result(this, "请选择上传文件！");
                return;
            }
            string extendName = fudExcel.FileName.Substring(fudExcel.FileName.LastIndexOf('.'));
            if (extendName != ".xls" && extendName != ".xlsx")
            {
                Helper.Result(this, "上传文件扩展必须是(xls/xlsx)文件！");
                return;
            }
            string fileName = string.Empty;
            // fileName becomes an absolute server path from Server.MapPath, and that same path is
            // placed in the OLE DB connection string below.
            string path = AppHelper.GetAppPath() + "temp/";
            string withpath = Server.MapPath(path);
            string fullpath = DateTime.Now.ToString("yyyyMMddHHmmss") + Path.GetFileName(fudExcel.FileName);
            fileName = withpath + fullpath;
            fudExcel.SaveAs(fileName);



            bool canuse = false;
            System.Data.DataTable dt = new System.Data.DataTable();

            string sheetname = "员工模板$";
            string strExcel = "";
            // .xls files use the Jet 4.0 provider with Excel 8.0, and .xlsx files use ACE 12.0.
            // HDR=YES makes the first sheet row supply the column names read below.
            if (fileName.ToLower().EndsWith(".xls"))
            {
                strExcel = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source='" + fileName + "';Extended Properties='Excel 8.0;HDR=YES' ";
            }
            else
            { // xlsx
                strExcel = "Provider=Microsoft.Ace.OleDb.12.0;Data Source='" + fileName + "';Extended Properties='Excel 12.0;HDR=YES' ";
            }

            OleDbConnection conn = new OleDbConnection(strExcel);
            conn.Open();
            // The schema query lists the workbook's sheets. Column 2 holds each table name, and a
            // worksheet's name carries a trailing $, which is why sheetname ends in $.
            System.Data.DataTable sheetNames = conn.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, new object[] { null, null, null, "TABLE" });
            conn.Close();
            if (sheetNames.Rows.Count > 0)
            {
                foreach (DataRow dr in sheetNames.Rows)
                {
                    // The loop stops at the first sheet whose name matches exactly.
                    if (dr[2].ToString() == sheetname)
                    {
                        canuse = true;
                        break;
                    }
                }
            }


            string username = "";
            string displayname = "";
            string password = "";
            string staffcode = "";
            string department = "";
            string email = "";
            string tel = "";

            string sql = "";

            if (canuse)
            {
                OleDbDataAdapter mycommand = new OleDbDataAdapter("select * from [" + sheetname + "]", strExcel);
                mycommand.Fill(dt);


                foreach (DataRow dr in dt.Rows)
                {

                    username = dr["登录名"].ToString().Trim().Replace("'", "''");
                    // A blank display name falls back to the login name, which is already
                    // quote-escaped.
                    displayname = dr["显示名"].ToString().Trim() == "" ? username : dr["显示名"].ToString().Trim().Replace("'", "''");
                    // The password is stored in whatever form Helper.Encrypt returns, not as
                    // typed.
                    password = Helper.Encrypt(dr["密码"].ToString().Trim());
                    staffcode = dr["员工号"].ToString().Trim().Replace("'", "''");
                    department = dr["部门"].ToString().Trim().Replace("'", "''");
                    email = dr["邮件"].ToString().Trim().Replace("'", "''");
                    tel = dr["电话"].ToString().Trim().Replace("'", "''");

                    if (username != "")
                    {
                        // Matching is on username only, so an existing user gets every imported
                        // field overwritten, including the password.
                        sql = sql + @" 
                        
                        if(not exists( select * from users_users where username='" + username + @"'))
                        begin
                          insert into users_users(username,displayname,password,staffcode,department,email, tel )
                          values('" + username + @"' , '" + displayname + @"' , '" + password + @"' , '" + staffcode + @"' , '" + department + @"' ,  '" + email + @"' , '" + tel + @"') 
                       
                        end
                 
                  else
                       begin
                         update users_users set displayname='" + displayname + @"' , password='" + password + @"' , staffcode='" + staffcode + @"', department='" + department + @"' ,  email='" + email + @"' , tel='" + tel + @"'  where username='" + username + @"'
                      end ;
                      
                      ";
                    }

                }


                // If no row had a login name, nothing runs, but the success message below is still
                // shown and names Userlists.aspx.
                if (sql != "")
                {

                    DBHelper.Instance.ExeNonquery(sql);

                }


                Helper.Result(this, "导入成功", "Userlists.aspx");
            }
            else
            {
                // Reached when the workbook has no sheet with that name. No rows are read, but the
                // optional deletion above has already run.
                Helper.Result(this, "没有找到‘员工模板’工作表");

            }



        }
    }
}
