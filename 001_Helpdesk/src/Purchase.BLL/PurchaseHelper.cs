/*
 * Turns purchase audit and process codes into HTML labels and list options, and builds the
 * in-memory table for request detail lines. PurchaseStatus pairs each audit state with a stored
 * code ("1", "-1" or "0") and a coloured HTML label. FillAuditStatus offers those codes as list
 * items, and PurchaseHelper.FormatAudit maps them back to short labels. CreateDataTable produces
 * the "details" table whose rows ProductHelper.AddSessionDetail inserts, and the two class readers
 * return ordered names from helpdesk_pc_param.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;

/// <summary>
/// 审核状态显示及选项
/// </summary>
public class PurchaseStatus
{

    /// <summary>
    /// 审核通过
    /// </summary>
    public static string GetPass
    {
        get
        {
            // The returned markup goes into the page as is; the image path is relative, one folder
            // up from the calling page.
            return "<img src=../images/green.jpg> <span style='color:green'>审核通过</span>";
        }
    }

    /// <summary>
    /// 审核通过值
    /// </summary>
    public static string SetPass
    {
        // FormatAudit compares against this code, and FillAuditStatus uses it as the value of the
        // Pass option.
        get { return "1"; }
    }

    /// <summary>
    /// 审核拒绝
    /// </summary>
    public static string GetDeny
    {
        get
        {
            return "<img src=../images/red.jpg> <span style='color:red'>审核拒绝</span>";
        }
    }

    /// <summary>
    /// 审核拒绝值
    /// </summary>
    public static string SetDeny
    {
        get { return "-1"; }
    }
    /// <summary>
    /// 审核等待
    /// </summary>
    public static string GetWait
    {
        get
        {
            return "<img src=../images/yellow.jpg> <span style='color:Orange'>审核中</span>";
        }
    }

    /// <summary>
    /// 审核等待
    /// </summary>
    public static string SetWait
    {
        get { return "0"; }
    }

    /// <summary>
    /// 设置选项
    /// </summary>
    /// <param name="status"></param>
    public static void FillAuditStatus(ListControl status)
    {
        // Items are appended without clearing the control, so calling this twice lists each option
        // twice; the order is Pass, Deny, Wait.
        ListItem item = new ListItem("Pass", SetPass);
        item.Attributes.Add("style", "color:green");

        ListItem item1 = new ListItem("Deny", SetDeny);
        item1.Attributes.Add("style", "color:red");

        ListItem item2 = new ListItem("Wait", SetWait);
        item2.Attributes.Add("style", "color:orange");
        status.Items.Add(item);
        status.Items.Add(item1);
        status.Items.Add(item2);
    }







   
}

namespace Purchase.BLL
{
/// <summary>
/// 申请单格式化及产品明细
/// </summary>
public class PurchaseHelper
{
    
    /// <summary>
    /// 格式化申请单审核列
    /// </summary>
    /// <param name="status"></param>
    /// <returns></returns>
    public static string FormatAudit(string status)
    {
        // Compares the raw code as a string, so "1" matches but " 1" or "01" does not; an unknown
        // code returns an empty string.
        if (status == PurchaseStatus.SetPass)
        {
            return "<font color=green>pass</font>";
        }
        if (status == PurchaseStatus.SetDeny)
        {
            return "<font color=red>deny</font>";
        }
        if (status == PurchaseStatus.SetWait)
        {
            return "<font color=blue>waiting</font>";
        }
        return "";
    }

    /// <summary>
    /// 格式化申请单修改列
    /// </summary>
    /// <param name="process"></param>
    /// <returns></returns>
    public static string GetProcess(string process)
    {
        string re = "";
        // Codes 1 to 5 each map to a label; 2 and 4 are the cancelled states that
        // ProductHelper.GetAuditSessionList leaves out, and any other value yields an empty
        // string.
        switch (process)
        {
            case "1":
                re = "<font color=blue>normal</font>";
                break;
            case "2":
                re = "<font color=red>user canel</font>";
                break;
            case "3":
                re = "<font color=green>user update</font>";
                break;
            case "4":
                re = "<font color=red>admin cancel</font>";
                break;
            case "5":
                re = "<font color=green>admin update</font>";
                break;
        }
        return re;
    }



    /// <summary>
    /// 构建产品明细DataTable
    /// </summary>
    /// <returns></returns>
    public static DataTable CreateDataTable()
    {
        // Builds seven columns: tid, catname, productname, number, intro, appuid and appuname; all
        // except tid match what ProductHelper.AddSessionDetail reads from each row.
        DataTable dt = new DataTable("details");

        //1.添加ID列只读
        DataColumn column = new DataColumn();

        //设置列类型，
        column.DataType = System.Type.GetType("System.Int32");
        //设置列名
        column.ColumnName = "tid";
        //设置字段是否自动增加
        column.AutoIncrement = false;
        //设置在界面上显示的标题
        column.Caption = "tID";
        //设置是否只读
        column.ReadOnly = false;
        //设置是否唯一
        column.Unique = true;
        //添加
        dt.Columns.Add(column);

        //2.添加产品类别列
        column = new DataColumn();

        //设置列类型，
        column.DataType = System.Type.GetType("System.String");

        //设置列名
        column.ColumnName = "catname";

        //设置字段是否自动增加
        column.AutoIncrement = false;

        //设置在界面上显示的标题
        column.Caption = "类别名称";

        //设置是否只读
        column.ReadOnly = false;

        //设置是否唯一
        column.Unique = false;
        //添加
        dt.Columns.Add(column);

        //3.添加产品名称列
        column = new DataColumn();

        //设置列类型，
        column.DataType = System.Type.GetType("System.String");
        //设置列名
        column.ColumnName = "productname";
        //设置字段是否自动增加
        column.AutoIncrement = false;
        //设置在界面上显示的标题
        column.Caption = "产品名称";
        //设置是否只读
        column.ReadOnly = false;
        //设置是否唯一
        column.Unique = false;
        //添加
        dt.Columns.Add(column);

        //4.数量列
        column = new DataColumn();

        //设置列类型，
        column.DataType = System.Type.GetType("System.Int32");
        //设置列名
        column.ColumnName = "number";
        //设置字段是否自动增加
        column.AutoIncrement = false;
        //设置在界面上显示的标题
        column.Caption = "数量";
        //设置是否只读
        column.ReadOnly = false;
        //设置是否唯一
        column.Unique = false;
        //添加
        dt.Columns.Add(column);

        //5.申请说明列
        column = new DataColumn();

        //设置列类型，
        column.DataType = System.Type.GetType("System.String");
        //设置列名
        column.ColumnName = "intro";
        //设置字段是否自动增加
        column.AutoIncrement = false;
        //设置在界面上显示的标题
        column.Caption = "申请说明";
        //设置是否只读
        column.ReadOnly = false;
        //设置是否唯一
        column.Unique = false;
        //添加
        dt.Columns.Add(column);

        //6.用户ID列
        column = new DataColumn();

        //设置列类型，
        column.DataType = System.Type.GetType("System.Int32");
        //设置列名
        column.ColumnName = "appuid";
        //设置字段是否自动增加
        column.AutoIncrement = false;
        //设置在界面上显示的标题
        column.Caption = "用户ID";
        //设置是否只读
        column.ReadOnly = false;
        //设置是否唯一
        column.Unique = false;
        //添加
        dt.Columns.Add(column);

        //7.用户名列
        column = new DataColumn();

        //设置列类型，
        column.DataType = System.Type.GetType("System.String");
        //设置列名
        column.ColumnName = "appuname";
        //设置字段是否自动增加
        column.AutoIncrement = false;
        //设置在界面上显示的标题
        column.Caption = "用户名称";
        //设置是否只读
        column.ReadOnly = false;
        //设置是否唯一
        column.Unique = false;
        //添加
        dt.Columns.Add(column);


        //8.设置主键
        DataColumn[] pk = new DataColumn[1];
        // tid is unique and the primary key but is not auto-incremented, so whoever adds rows must
        // give each one a distinct tid; a repeated or null tid makes Rows.Add throw.
        pk[0] = dt.Columns["tid"];
        dt.PrimaryKey = pk;

        return dt;
    }

    //读取购物单大类别
    public static DataSet GetPurchaseBigClass()
    {
        // Returns a single paramname column for rows of type purchase_bigclass, ordered by
        // orderid.
        return DBHelper.Instance.ExeDataSet(" select paramname from helpdesk_pc_param where types='purchase_bigclass' order by orderid asc ");


    }
    //读取购物单小类别
    public static DataSet GetPurchaseSmallClass(string parentname)
    {
        // Selects the small classes under one parent; a null parentname becomes empty, quotes are
        // doubled, and the N prefix keeps the literal Unicode for non-ASCII names such as Chinese
        // text.
        return DBHelper.Instance.ExeDataSet("  select paramname from helpdesk_pc_param where types='purchase_smallclass' and parentname=N'" + (parentname ?? "").Replace("'", "''") + "' order by orderid asc ");

    }
}
}
