/*
 * Exports one helpdesk report to an Excel file and sends the browser to it. The click handler
 * reads the report id from the query string and loads the report header and its two kinds of
 * detail lines in a single batched query. It flattens the results into nine label/value pairs and
 * writes each pair as one two-column sheet row. The workbook is saved under the temp folder and
 * the response redirects there.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.IO;
using System.Web;
using NPOI.HSSF.UserModel;
using NPOI.HSSF.Util;
using NPOI.SS.UserModel;

namespace Worklog
{
    public partial class Weekly_Export : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {

     
        }

        /// <summary>
        /// The query string must hold an integer "id" and a matching header row must exist, or
        /// parsing or indexing throws before any file is written.
        /// </summary>
        protected void Button1_Click(object sender, EventArgs e)
        {

            // Round-tripping through int.Parse means only a normalised integer reaches the SQL
            // text, e.g. "042" becomes "42". A missing id throws ArgumentNullException and a
            // non-number throws FormatException.
            string id = int.Parse(Request.QueryString["id"]).ToString();
          
            // The three statements come back as Tables[0], [1] and [2] in this order: the header,
            // the 'worklog' details and the 'plan' details. Reordering them breaks the indexing
            // below.
            string sSQL = @"
 select * from helpdesk_report where id=" + id + @"; 
 select * from helpdesk_reportdetail where rid=" + id + @" and types='worklog';  
 select * from helpdesk_reportdetail where rid=" + id + @" and types='plan'

";
            DataSet DSTemp = DBHelper.Instance.ExeDataSet(sSQL);
            string username = DSTemp.Tables[0].Rows[0]["username"].ToString();
            // A NULL date column becomes "" through ToString and then DateTime.Parse throws, so
            // all five date columns must be filled.
            string createdate = DateTime.Parse(DSTemp.Tables[0].Rows[0]["createdate"].ToString()).ToString("yyyy-MM-dd");
            string types = DSTemp.Tables[0].Rows[0]["types"].ToString();
            string reportstart = DateTime.Parse(DSTemp.Tables[0].Rows[0]["reportstart"].ToString()).ToString("yyyy-MM-dd");
            string reportend = DateTime.Parse(DSTemp.Tables[0].Rows[0]["reportend"].ToString()).ToString("yyyy-MM-dd");
            string planstart = DateTime.Parse(DSTemp.Tables[0].Rows[0]["planstart"].ToString()).ToString("yyyy-MM-dd");
            string planend = DateTime.Parse(DSTemp.Tables[0].Rows[0]["planend"].ToString()).ToString("yyyy-MM-dd");
            string subject = DSTemp.Tables[0].Rows[0]["subject"].ToString();
            string contents = DSTemp.Tables[0].Rows[0]["contents"].ToString();
            // The lazy match removes each tag on its own, so "<p>Done</p>" becomes "Done" and not
            // an empty string.
            string cleanContent = "[<].*?[>]";
            contents = System.Text.RegularExpressions.Regex.Replace(contents, cleanContent, "");
            contents = contents.Trim();
            string reporttime = reportstart + "~" + reportend;
            string plantime = planstart + "~" + planend;
            string worklog = "";
            foreach (DataRow item in DSTemp.Tables[1].Rows)
            {
                // Each worklog line gets its percentage and a line break, e.g. "Fix login(80%)
                // \r\n".
                worklog += item["contents"] + "(" + item["per"] + "%)  \r\n";
            }
            string reportcontent = "";
            foreach (DataRow item in DSTemp.Tables[2].Rows)
            {
                reportcontent += item["contents"] + " \r\n";
            }


            // Row order and the row indices 5, 6 and 8 styled below assume the entries enumerate
            // in the order added. Those are the worklog, summary and plan entries, which hold
            // multi-line text.
            Dictionary<String, String> target = new Dictionary<String, String>();
            target.Add("报告编写人", username);
            target.Add("编写时间", createdate);
            target.Add("报告类型", types);
            target.Add("报告主题", subject);
            target.Add("报告时间范围", reporttime);
            target.Add("工作要点", worklog);
            target.Add("工作总结", contents);
            target.Add("计划时间", plantime);
            target.Add("计划要点", reportcontent);

         

            // XSSFWorkbook writes the .xlsx format that matches the saved file's extension.
            NPOI.SS.UserModel.IWorkbook workbook = new NPOI.XSSF.UserModel.XSSFWorkbook();
            //在workbook中添加一个sheet,对应Excel文件中的sheet   
            NPOI.SS.UserModel.ISheet sheet = workbook.CreateSheet(username + "工作" + types);
            //设置列的宽度
            sheet.SetColumnWidth(0, 20 * 256);
            // Widths are in 1/256 of a character, so 100 * 256 = 25600 gives a value column about
            // 100 characters wide.
            sheet.SetColumnWidth(1, 100 * 256);

            NPOI.SS.UserModel.IFont font = workbook.CreateFont();//创建字体样式
            font.FontName = "微软雅黑";
            font.FontHeightInPoints = 9; //字体大小
            // style1 is for plain 9pt value cells and style2 for bold 10pt label cells.
            NPOI.SS.UserModel.ICellStyle style1 = workbook.CreateCellStyle();
            style1.SetFont(font);
            NPOI.SS.UserModel.IFont font2 = workbook.CreateFont();//创建字体样式
            font2.FontName = "微软雅黑";
            font2.FontHeightInPoints = 10; //字体大小
            font2.Boldweight =(short)NPOI.SS.UserModel.FontBoldWeight.Bold;
            NPOI.SS.UserModel.ICellStyle style2 = workbook.CreateCellStyle();
            style2.SetFont(font2);

            NPOI.SS.UserModel.IFont font3 = workbook.CreateFont();//创建字体样式
            font3.FontName = "微软雅黑";
            font3.FontHeightInPoints = 10; //字体大小
            font3.Boldweight = (short)NPOI.SS.UserModel.FontBoldWeight.Bold;
            // style3 and style4 are the label and value styles of the tall rows, centred
            // vertically so the short label sits level with multi-line text.
            NPOI.SS.UserModel.ICellStyle style3 = workbook.CreateCellStyle();
            style3.VerticalAlignment = NPOI.SS.UserModel.VerticalAlignment.Center;
            style3.Alignment = NPOI.SS.UserModel.HorizontalAlignment.Left;
            
            style3.SetFont(font3);


            NPOI.SS.UserModel.IFont font4 = workbook.CreateFont();//创建字体样式
            font4.FontName = "微软雅黑";
            font4.FontHeightInPoints = 9; //字体大小
            NPOI.SS.UserModel.ICellStyle style4 = workbook.CreateCellStyle();
            style4.VerticalAlignment = NPOI.SS.UserModel.VerticalAlignment.Center;
            style4.Alignment = NPOI.SS.UserModel.HorizontalAlignment.Left;
            style4.SetFont(font4);

            int rowIndex = 0;
            string keys = "";
            string values = "";
            //创建Excel的字段
                  foreach (var pair in target)
            {
                 keys = pair.Key; ;
                values = pair.Value;
     IRow     row0 = sheet.CreateRow(rowIndex);
            row0.HeightInPoints = 20;
            
                ICell cell0 = row0.CreateCell(0);
                cell0.SetCellValue(keys);
                 cell0.CellStyle = style2;

                // The tall rows get 45 points instead of 20 so the text joined with \r\n has room.
                if (rowIndex == 5 ||rowIndex==6 ||rowIndex==8 )
                {
                    row0.HeightInPoints = 45;
                      cell0.CellStyle = style3;
                }
                else
                {
                    cell0.CellStyle = style2;
                }
              
                ICell cell = row0.CreateCell(1);
                cell.SetCellValue(values);
                cell.CellStyle = style1;

                if (rowIndex == 5 || rowIndex == 6 || rowIndex == 8)
                {
                    row0.HeightInPoints = 45;
                    cell.CellStyle = style4;
                }
                else
                {
                  
                    cell.CellStyle = style1;
                }
            
               
                rowIndex = rowIndex + 1;
            }
            // The file name depends only on the report id, so exporting the same report again
            // overwrites the earlier file, since File.Create truncates it.
            string saveFileName = "../temp/weeklyreport_" + id + ".xlsx";
            FileStream stream = File.Create(HttpContext.Current.Server.MapPath(saveFileName));
            workbook.Write(stream);
            stream.Close();
            // The browser downloads the file from the same relative URL it was written to. In Web
            // Forms this Redirect overload also ends the current response.
            Response.Redirect(saveFileName);
        }
        private string StripHT(string strHtml)
        {
            return "";
        }
    }
}
