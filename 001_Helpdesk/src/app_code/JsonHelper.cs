/*
 * Serialises a DataTable to a JSON array with one object per row, keyed by column name, with
 * DBNull values written as JSON null.
 */
using System.Collections.Generic;
using System.Data;
using System.Web.Script.Serialization;

public class JsonHelper
{
    /// <summary>
    /// 每行一个对象，键为列名
    /// </summary>
    public static string DateTableToJson(DataTable dt)
    {
        List<Dictionary<string, object>> rows = new List<Dictionary<string, object>>();
        foreach (DataRow dr in dt.Rows)
        {
            Dictionary<string, object> row = new Dictionary<string, object>();
            foreach (DataColumn dc in dt.Columns)
            {
                row[dc.ColumnName] = dr[dc] == System.DBNull.Value ? null : dr[dc];
            }
            rows.Add(row);
        }
        return new JavaScriptSerializer().Serialize(rows);
    }
}
