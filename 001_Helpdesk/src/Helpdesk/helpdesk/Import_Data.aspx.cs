/*
 * Imports rows from an uploaded Excel workbook into one of three SQL Server tables, chosen by the
 * types query-string value. Page_Load runs on every request, including the postback from the
 * import button, and rebuilds the instance-level list of column pairs and the target table name.
 * Button1_Click depends on that having happened first, because the list does not survive between
 * requests. The click saves the upload under a timestamped name, can first empty the target table,
 * reads the file into a DataTable and passes it to BulkCopy, which uses the same list to map
 * spreadsheet headers to database columns.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Data;
using System.Data.SqlClient;
namespace helpdesk.helpdesk
{
    public class Import_Data : System.Web.UI.Page
    {
        protected HtmlForm form1;
        protected HiddenField hf_tablename;
        protected Label lbl_title;
        protected FileUpload FileUpload1;
        protected CheckBox cb_del;
        protected Button Button1;
        protected Button Button2;
        string title = "";
        string types = "";
        string tablename = "";
        /// <summary>
        /// Each entry is {database column, spreadsheet header text}. BulkCopy uses element 1 as the
        /// source column name and element 0 as the destination, so a header in the workbook must
        /// match element 1 exactly, for example "ID" to id.
        /// </summary>
        List<string[]> list = new List<string[]>();
        protected void Page_Load(object sender, EventArgs e)
        {
            types = Request.QueryString["types"];
            // A missing or unrecognized types value matches no case, which leaves the title and
            // table name empty and the list with no entries.
            switch (types)
            {
                case "pc":
                    title = "导入PC数据";
                    tablename = "helpdesk_pc";
                    // The ID column is imported as it appears in the sheet: BulkCopy opens with
                    // KeepIdentity, so identity values come from the workbook instead of being
                    // generated by the server.
                    list.Add(new string[] { "id", "ID" });
                    list.Add(new string[] { "pcname", "机器名" });
                    list.Add(new string[] { "assettag", "资产编号" });
                    list.Add(new string[] { "spec", "机器型号" });
                    list.Add(new string[] { "serial", "序列号" });
                    list.Add(new string[] { "enduser", "使用者" });
                    list.Add(new string[] { "dept", "使用部门" });
                    list.Add(new string[] { "usetype", "机器用途" });
                    list.Add(new string[] { "usestatus", "使用状态" });
                    list.Add(new string[] { "os", "操作系统" });
                    list.Add(new string[] { "office", "Office" });
                    list.Add(new string[] { "belongto", "所属组织" });
                    list.Add(new string[] { "storeplace", "存放位置" });
                    list.Add(new string[] { "ip", "IP地址" });
                    list.Add(new string[] { "mac", "MAC地址" });
                    list.Add(new string[] { "mainboardserialno", "主板号" });
                    list.Add(new string[] { "mainboardmanufacture", "制造商" });
                    list.Add(new string[] { "buydate", "购买时间" });
                    list.Add(new string[] { "expiredate", "保修到期日" });
                    list.Add(new string[] { "prezver1", "预留字段1" });
                    list.Add(new string[] { "prezver2", "预留字段2" });
                    list.Add(new string[] { "display", "显示器" });
                    list.Add(new string[] { "cpu", "CPU" });
                    list.Add(new string[] { "mem", "内存" });
                    list.Add(new string[] { "harddisk", "硬盘" });
                    list.Add(new string[] { "mouse", "鼠标" });
                    list.Add(new string[] { "keyboard", "键盘" });
                    list.Add(new string[] { "cd", "光驱" });
                    list.Add(new string[] { "netcard", "网卡" });
                    list.Add(new string[] { "sound", "声卡" });
                    list.Add(new string[] { "note", "备注" });

                    break;
                case "asset":
                    title = "导入外设数据";
                    tablename = "helpdesk_pc_asset";
                    list.Add(new string[] { "id", "ID" });
                    list.Add(new string[] { "assetname", "资材名称" });
                    list.Add(new string[] { "manufacturer", "制造商" });
                    list.Add(new string[] { "ip", "IP" });
                    list.Add(new string[] { "mac", "MAC" });
                    list.Add(new string[] { "types", "资材类别" });
                    list.Add(new string[] { "usestatus", "使用状态" });
                    list.Add(new string[] { "belongto", "所属组织" });
                    list.Add(new string[] { "dept", "使用部门" });
                    list.Add(new string[] { "enduser", "使用人" });
                    list.Add(new string[] { "connecttype", "连接类型" });
                    list.Add(new string[] { "serialno", "外设序列号" });
                    list.Add(new string[] { "storeplace", "存储位置" });
                    list.Add(new string[] { "buydate", "购买时间" });
                    list.Add(new string[] { "expiredate", "保修到期日" });
                    list.Add(new string[] { "provider", "产品供应商" });
                    list.Add(new string[] { "price", "产品价格" });
                    list.Add(new string[] { "contactname", "联系人姓名" });
                    list.Add(new string[] { "contacttel", "联系人电话" });
                    list.Add(new string[] { "prev1", "预留字段1" });
                    list.Add(new string[] { "prev2", "预留字段2" });
                    list.Add(new string[] { "notes", "备注" });

                    break;
                case "software":
                    title = "导入软件数据";
                    tablename = "helpdesk_software";
                    list.Add(new string[] { "id", "ID" });
                    list.Add(new string[] { "softwarename", "软件名称" });
                    list.Add(new string[] { "manufacturer", "软件供应商" });
                    list.Add(new string[] { "serialno", "软件序列号" });
                    list.Add(new string[] { "types", "软件类别" });
                    list.Add(new string[] { "belongto", "所属组织" });
                    list.Add(new string[] { "dept", "使用部门" });
                    list.Add(new string[] { "version", "软件版本" });
                    list.Add(new string[] { "limitedusers", "限制用户数" });
                    list.Add(new string[] { "buydate", "购买时间" });
                    list.Add(new string[] { "expiredate", "技术支持到期日" });
                    list.Add(new string[] { "contactname", "技术联系人" });
                    list.Add(new string[] { "contacttel", "技术联系电话" });
                    list.Add(new string[] { "price", "软件价格" });
                    list.Add(new string[] { "lng", "编程语言" });
                    list.Add(new string[] { "os", "支持操作系统" });
                    list.Add(new string[] { "db", "数据库" });
                    list.Add(new string[] { "prev1", "预留字段1" });
                    list.Add(new string[] { "prev2", "预留字段2" });
                    list.Add(new string[] { "notes", "备注" });
                    break;

            }

            // This is written on every request, so on a postback it replaces whatever value the
            // browser posted before Button1_Click reads it.
            hf_tablename.Value = tablename;
            lbl_title.Text = title;
        }


        protected void Button1_Click(object sender, EventArgs e)
        {
            string path = "";
            if (FileUpload1.HasFile)
            {

                // The name is a timestamp to the second, in the form yyyyMMddHHmmss. The extension
                // is checked case-insensitively, so Data.XLS is saved as .xls, while any other
                // extension, such as .csv or .xlsx, is saved as .xlsx.
                path = "../temp/" + DateTime.Now.ToString("yyyyMMddHHmmss") + (System.IO.Path.GetExtension(FileUpload1.PostedFile.FileName).ToLower() == ".xls" ? ".xls" : ".xlsx");
                FileUpload1.SaveAs(Server.MapPath(path));
                // Truncation happens only when a file was uploaded and only after it has been
                // saved, so the existing rows are removed before the new rows are written.
                if (cb_del.Checked)
                {
                    DBHelper.Instance.ExeNonquery(" truncate table  " + hf_tablename.Value);
                }
            }
            // The DataTable's column names must match the header texts in list for the mappings in
            // BulkCopy to resolve.
            DataTable dt = ExcelHelper.ExcelToTable(path);
            BulkCopy(hf_tablename.Value, dt);
            Helper.Result(this, "操作成功");
        }
        #region 数据批量导入
        /// <summary>
        /// 数据批量导入
        /// </summary>
        public void BulkCopy(string strTableName, DataTable dtData)
        {
            // The connection string is looked up by the key connectionString, and SqlBulkCopy
            // opens and closes its own connection from it.
            string conn = Helper.GetCon("connectionString");
            DataTable dt = new DataTable();
            //实例化批量数据类，设置参数
            using (SqlBulkCopy sqlCopy = new SqlBulkCopy(conn,
                SqlBulkCopyOptions.KeepIdentity))
            {

                sqlCopy.DestinationTableName = strTableName;
                // Only the columns listed for the current types value are mapped. Columns in the
                // workbook that are not in the list are ignored, and every listed header must be
                // present in dtData.
                for (int i = 0; i < list.Count; i++)
                {
                    sqlCopy.ColumnMappings.Add(list[i][1], list[i][0]);
                }

                //批量导入
                sqlCopy.WriteToServer(dtData);
                sqlCopy.Close();

            }
        }
        #endregion
    }
}
