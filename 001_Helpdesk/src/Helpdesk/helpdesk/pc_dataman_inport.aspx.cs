/*
 * Imports rows of a PC inventory Excel workbook into the helpdesk_pc table. The upload handler
 * saves the chosen file to a temp folder, opens it through OLE DB, checks that the sheet named
 * pclist exists, and reads every row by its header names. It then builds one SQL batch: plain
 * inserts after emptying the table in "full" mode, or insert-or-update by pcname otherwise. It
 * runs the batch through DBHelper and returns to pc_dataman.aspx.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using Helpdesk.BLL;
using System.Data.OleDb;

namespace Helpdesk.Helpdesk
{
    public partial class pc_dataman_inport : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Leaves without importing anything.
        /// </summary>
        protected void btn_back_Click(object sender, EventArgs e)
        {
            Response.Redirect("pc_dataman.aspx");
        }

        /// <summary>
        /// Needs a file in fudExcel and a choice in rbl_exptype; each early exit reports its
        /// message through Helper.Result and saves nothing.
        /// </summary>
        protected void btn_partinport_Click(object sender, EventArgs e)
        {
            //取得待导入文件的路径
            if (string.IsNullOrEmpty(this.fudExcel.FileName))
            {
                Helper.Result(this, "请选择上传文件！");
                return;
            }

            // The extension is everything from the last dot, compared case-sensitively, so
            // "list.xlsx" gives ".xlsx" while ".XLS" is turned away.
            string fileEx = this.fudExcel.FileName.Substring(this.fudExcel.FileName.LastIndexOf('.'));
            if (fileEx != ".xls" && fileEx != ".xlsx")
            {
                Helper.Result(this, "上传文件扩展必须是(xls/xlsx)文件！");
                return;
            }

            string fp = string.Empty;
            string str = AppHelper.GetAppPath() + "temp/";
            string filePath = Server.MapPath(str);
            // A 14-digit yyyyMMddHHmmss prefix keeps uploads of the same file name apart, unless
            // two arrive within the same second.
            string str2 = DateTime.Now.ToString("yyyyMMddHHmmss") + System.IO.Path.GetFileName(this.fudExcel.FileName); // 保存文件的名称加个 日期 以免覆盖
            fp = filePath + str2;
            this.fudExcel.SaveAs(fp);

            //取得待导入文件的格式，sheet名称
            bool hasSheet = false; //是否存在工作表
            // "full" selects the replace-everything import; any other value selects
            // insert-or-update per pcname.
            string ra = rbl_exptype.SelectedItem.Value;


            System.Data.DataTable dt = new System.Data.DataTable();
            // OLE DB lists worksheets with a trailing '$', so this is the worksheet pclist; the
            // match below is exact and case-sensitive.
            string tableName = "pclist$";
            string connstr = "";
            // The .xls branch uses the Jet 4.0 provider and the other uses ACE 12.0. HDR=YES takes
            // the first row as column names, and IMEX=1 reads mixed-type columns as text.
            if (fp.ToLower().EndsWith(".xls"))
            {
                connstr = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source='" + fp + "';Extended Properties='Excel 8.0;IMEX=1;HDR=YES' ";
            }
            else
            {
                connstr = "Provider=Microsoft.Ace.OleDb.12.0;Data Source='" + fp + "';Extended Properties='Excel 12.0;IMEX=1;HDR=YES' ";
            }
            OleDbConnection conn = new OleDbConnection(connstr);
            conn.Open();
            // The restriction array keeps only entries of type TABLE; column 2 of each schema row
            // holds the table (sheet) name.
            DataTable dtPrimaryKey = conn.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, new object[] { null, null, null, "TABLE" });
            conn.Close();
            if (dtPrimaryKey.Rows.Count > 0)
            {
                foreach (DataRow dr in dtPrimaryKey.Rows)
                {
                    if (dr[2].ToString() == tableName)
                    {
                        hasSheet = true;
                        break;
                    }
                }
            }

            string pcname = "";
            string assettag = "";
            string spec = "";
            string serial = "";
            string dept = "";

            string enduser = "";
            string usetype = "";
            string usestatus = "";
            string os = "";
            string office = "";

            // Used when a date cell is empty, so an imported row never gets a blank date.
            string buydate = "1900-1-1";
            string warrantydate = "1900-1-1";
            string storeplace = "";
            string display = "";

            string mainboardserialno = "";
            string mainboardmanufacture = "";
            string note = "";

            string s = "";
            if (hasSheet)//验证是否存在工作表
            {

                // The adapter opens and closes its own connection from the same connection string.
                OleDbDataAdapter oda = new OleDbDataAdapter("select * from [" + tableName + "]", connstr);
                oda.Fill(dt);
                foreach (System.Data.DataRow row in dt.Rows)
                {
                    // Doubling single quotes lets each value sit inside a quoted SQL literal. For
                    // example, O'Neil becomes O''Neil.
                    pcname = row["机器名"].ToString().Replace("'", "''");
                    assettag = row["资产编号"].ToString().Replace("'", "''");
                    spec = row["机器型号"].ToString().Replace("'", "''");
                    serial = row["序列号"].ToString().Replace("'", "''");
                    dept = row["使用部门"].ToString().Replace("'", "''");
                    enduser = row["使用者"].ToString().Replace("'", "''");
                    usetype = row["机器用途"].ToString().Replace("'", "''");
                    usestatus = row["使用状态"].ToString().Replace("'", "''");
                    os = row["操作系统"].ToString().Replace("'", "''");
                    office = row["Office"].ToString().Replace("'", "''");
                    // Non-empty cells are parsed and written back with DateTime's current-culture
                    // ToString. A cell that cannot be parsed throws before any SQL runs.
                    buydate = row["采购日期"].ToString() == "" ? "1900-1-1" : System.DateTime.Parse(row["采购日期"].ToString()).ToString();
                    warrantydate = row["保修日期"].ToString() == "" ? "1900-1-1" : System.DateTime.Parse(row["保修日期"].ToString()).ToString();
                    storeplace = row["存放位置"].ToString().Replace("'", "''");
                    display = row["显示器"].ToString().Replace("'", "''");
                    mainboardserialno = row["主板号"].ToString().Replace("'", "''");
                    mainboardmanufacture = row["主板制造商"].ToString().Replace("'", "''");
                    note = row["备注"].ToString().Replace("'", "''");


                    // Rows with no machine name add nothing to the batch.
                    if (pcname != "")
                    {
                        if (ra == "full") //全部数据
                        {
                            // Every statement ends with "; " so the batch is one string of
                            // statements run together.
                            s = s + " insert into helpdesk_pc (pcname ,assettag, spec,serial,dept,enduser,usetype,usestatus,os,office ,buydate,expiredate,storeplace,display,mainboardserialno,mainboardmanufacture,note)\r\n         values('" + pcname + "' , " +
                                    "'" + assettag + "' , " +
                                    "'" + spec + "', " +
                                    "'" + serial + "'," +
                                    "'" + dept + "'," +
                                    "'" + enduser + "','" +
                                    usetype + "','" +
                                    usestatus + "','" +
                                    os + "','" +
                                    office + "','" +
                                    buydate + "','" +
                                    warrantydate + "','" +
                                    storeplace + "','" +
                                    display + "','" +
                                    mainboardserialno + "','" +
                                    mainboardmanufacture + "','" +
                                    note + "') ; ";
                        }
                        else
                        {

                            //部分不覆盖的话反而是删除以前的记录
                            s = s + "\r\n\r\n" +
                                    "    if(not exists( select * from helpdesk_pc where pcname='" + pcname + "'))\r\n" +
                                    "   begin\r\n" +
                                    "  insert into helpdesk_pc (pcname ,assettag, spec,serial,dept,enduser,usetype,usestatus,os,office ,buydate,expiredate,storeplace,display,mainboardserialno,mainboardmanufacture,note)\r\n         values('" + pcname + "' , " +
                                   "'" + assettag + "' , " +
                                   "'" + spec + "', " +
                                   "'" + serial + "'," +
                                   "'" + dept + "'," +
                                   "'" + enduser + "','" +
                                   usetype + "','" +
                                   usestatus + "','" +
                                   os + "','" +
                                   office + "','" +
                                   buydate + "','" +
                                   warrantydate + "','" +
                                   storeplace + "','" +
                                   display + "','" +
                                   mainboardserialno + "','" +
                                   mainboardmanufacture + "','" +
                                   note + "')  \r\n" +
                                   "  end\r\n" +
                                   "else\r\n" +
                                   "    begin\r\n\r\n" +
                                   "update  helpdesk_pc set assettag='" + assettag + "' ,  spec='" + spec + "', serial='" + serial + "', dept='" + dept + "', enduser='" + enduser + "', usetype='" + usetype + "', usestatus='" + usestatus + "', os='" + os + "', office='" + office + "', buydate='" + buydate + "', expiredate='" + warrantydate + "', storeplace='" + storeplace + "', display='" + display + "',mainboardserialno='" + mainboardserialno + "', mainboardmanufacture='" + mainboardmanufacture + "', note='" + note + "' where pcname='" + pcname + "'  \r\n" +
                                   " end \r\n ";


                        }


                    }
                }


















                // The whole batch goes to the database in one ExeNonquery call.
                if (ra == "full")
                {
                    if (s != "")
                    {
                        // The truncate is added only when at least one row produced SQL, so an
                        // empty sheet leaves the table as it was.
                        s = "truncate table helpdesk_pc ; " + s;
                        DBHelper.Instance.ExeNonquery(s);
                    }

                    Response.Redirect("pc_dataman.aspx");
                }
                else
                {
                    if (s != "")
                    {
                        DBHelper.Instance.ExeNonquery(s);
                    }

                    Response.Redirect("pc_dataman.aspx");
                }

            }
            else
            {
                // Shown when no sheet with the exact name pclist$ is in the workbook.
                Helper.Result(this, "没有找到《PClist》工作表");
            }


            // Response.Redirect ends the request on the import paths, so this line runs only after
            // the sheet-not-found message.
            System.IO.File.Delete(fp); //删除文件
        }
    }
}
