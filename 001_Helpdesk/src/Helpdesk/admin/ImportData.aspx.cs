/*
 * Takes an uploaded .xlsx of yearly leave allowances per user and writes it into leave_data. The
 * click handler saves the upload under ../temp and lets ExcelHelper turn it into a DataTable. It
 * then builds one SQL batch holding an insert-or-update block for each usable row. The batch runs
 * once, after every row has been read, so a value that fails to parse on any row throws before
 * anything is written.
 */
using System;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.IO;
using System.Data;
using System.Data.OleDb;

namespace Appleave.AppLeave
{
    public partial class ImportData : AdmBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }

        protected void btnUpload_Click(object sender, EventArgs e)
        {
            // Stops with a message when no file was chosen.
            if (string.IsNullOrEmpty(fudExcel.FileName))
            {
                Helper.Result(this, "请选择上传文件！");
                return;
            }
            string extendName = fudExcel.FileName.Substring(fudExcel.FileName.LastIndexOf('.')).ToLower();
            if (extendName != ".xlsx")
            {
                Helper.Result(this, "上传文件扩展必须是(xlsx)文件！");
                return;
            }
            string fileName = string.Empty;
            string path = "../temp/";
            string withpath = path;
            // The second-resolution timestamp prefix stops two uploads with the same file name
            // from overwriting each other unless they arrive in the same second. Path.GetFileName
            // drops any directory part sent by the client.
            string fullpath = DateTime.Now.ToString("yyyyMMddHHmmss") + Path.GetFileName(fudExcel.FileName);
            fileName = withpath + fullpath;
            fudExcel.SaveAs(Server.MapPath(fileName));
            DataTable dt = ExcelHelper.ExcelToTable(fileName);
            string username = "";
            string staffcode = "";

            int hours = 0;
            int shours = 0;
            int year = 0;
            string sql = "";

            foreach (DataRow dr in dt.Rows)
            {
                // Doubling single quotes keeps a value such as O'Neil inside its SQL string
                // literal as O''Neil.
                username = dr["登录名"].ToString().Replace("'", "''");
                staffcode = dr["员工号"].ToString().Replace("'", "''");
                year = int.Parse(dr["所属年份"].ToString());

                // Each day counts as 8*60 = 480 units, and Convert.ToInt32 rounds the product. For
                // example, 2.5 days gives 1200 and 0.5 gives 240.
                hours = Convert.ToInt32(8 * 60 * float.Parse(dr["年休假天数"].ToString()));
                shours = Convert.ToInt32(8 * 60 * float.Parse(dr["带薪病假天数"].ToString()));
                // A row that lacks either the login name or the staff code adds nothing to the
                // batch.
                if (username != "" && staffcode != "")
                {
                    // Rows are keyed on username, staffcode and year. An existing match has both
                    // allowances overwritten; otherwise a new row is inserted.
                    sql = sql + @" 
                                if(not exists( select * from leave_data where username='" + username + @"' and staffcode='" + staffcode + @"' and year='" + year + @"'))
                                begin
                                    insert into leave_data(username,annualhours,sickhours,year, staffcode)    values('" + username + "' , " + hours + " , " + shours + " , " + year + ", '" + staffcode + @"')
                                end
                                    else
                                begin
                                update leave_data set annualhours=" + hours + @" , sickhours=" + shours + @"   where username='" + username + "' and  staffcode='" + staffcode + "' and year=" + year + @"
                                end ; ";
                }
            }

            // When no row was usable the batch stays empty, nothing is executed and no message is
            // shown.
            if (sql != "")
            {

                DBHelper.Instance.ExeNonquery(sql);
                Helper.Result(this, "操作成功");

            }
        }
    }
}
