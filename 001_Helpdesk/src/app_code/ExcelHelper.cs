/*
 * Converts between Excel workbooks stored on the site and DataTables through NPOI. ExcelToTable
 * reads the first sheet, names columns from its first row, and turns each later cell into a typed
 * value via CellValue. TableToExcel writes a new .xlsx sheet with a header row and every value as
 * text.
 */
using System;
using System.Data;
using System.IO;
using System.Web;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;

/// <summary>
/// Excel读写(NPOI)
/// </summary>
public class ExcelHelper
{
    /// <summary>
    /// 读取第一个工作表，第一行为列名，空单元格为DBNull
    /// </summary>
    public static DataTable ExcelToTable(string virtualPath)
    {
        DataTable dt = new DataTable();
        IWorkbook wb;
        using (FileStream fs = File.OpenRead(HttpContext.Current.Server.MapPath(virtualPath)))
        {
            wb = WorkbookFactory.Create(fs);
        }
        ISheet sheet = wb.GetSheetAt(0);
        IRow header = sheet.GetRow(sheet.FirstRowNum);
        if (header == null)
        {
            return dt;
        }
        // LastCellNum is one past the last cell index, so it serves as the column count; a blank
        // header cell becomes 列 plus its index, e.g. 列2.
        for (int c = 0; c < header.LastCellNum; c++)
        {
            dt.Columns.Add(header.GetCell(c) == null ? "列" + c : header.GetCell(c).ToString().Trim(), typeof(object));
        }
        // Missing rows are skipped rather than added blank, and cells to the right of the header
        // width are dropped.
        for (int r = sheet.FirstRowNum + 1; r <= sheet.LastRowNum; r++)
        {
            IRow row = sheet.GetRow(r);
            if (row == null)
            {
                continue;
            }
            DataRow dr = dt.NewRow();
            for (int c = 0; c < dt.Columns.Count; c++)
            {
                dr[c] = CellValue(row.GetCell(c));
            }
            dt.Rows.Add(dr);
        }
        return dt;
    }

    private static object CellValue(ICell cell)
    {
        if (cell == null)
        {
            return DBNull.Value;
        }
        // A formula cell is read by its cached result type, so the value saved in the file is
        // returned without recalculation.
        CellType type = cell.CellType == CellType.Formula ? cell.CachedFormulaResultType : cell.CellType;
        switch (type)
        {
            case CellType.Numeric:
                // Dates are stored as numbers; the cell format decides between DateTime and
                // double.
                if (DateUtil.IsCellDateFormatted(cell))
                {
                    return cell.DateCellValue;
                }
                return cell.NumericCellValue;
            case CellType.Boolean:
                return cell.BooleanCellValue;
            case CellType.String:
                return cell.StringCellValue == "" ? (object)DBNull.Value : cell.StringCellValue;
            default:
                return DBNull.Value;
        }
    }

    /// <summary>
    /// 导出为.xlsx，第一行为列名
    /// </summary>
    public static void TableToExcel(DataTable dt, string virtualPath)
    {
        XSSFWorkbook wb = new XSSFWorkbook();
        ISheet sheet = wb.CreateSheet("Sheet1");
        IRow header = sheet.CreateRow(0);
        for (int c = 0; c < dt.Columns.Count; c++)
        {
            header.CreateCell(c).SetCellValue(dt.Columns[c].ColumnName);
        }
        for (int r = 0; r < dt.Rows.Count; r++)
        {
            IRow row = sheet.CreateRow(r + 1);
            for (int c = 0; c < dt.Columns.Count; c++)
            {
                // ToString turns DBNull into an empty cell and numbers or dates into text cells.
                row.CreateCell(c).SetCellValue(dt.Rows[r][c].ToString());
            }
        }
        using (FileStream fs = File.Create(HttpContext.Current.Server.MapPath(virtualPath)))
        {
            wb.Write(fs);
        }
    }
}
