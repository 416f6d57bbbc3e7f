/*
 * Shows a software record form whose inputs sit directly in pnl_detail, and maps each input to a
 * helpdesk_software column by removing its ID prefix (txt_, dt_, ddl_, rbl_ or cbl_). Page_Load
 * reads the id query value into a field. On first load with a positive id it fills the form
 * through RestoreSoft and shows the update and delete buttons; otherwise only the add button
 * shows. The add, update and delete handlers build SQL text by walking the same panel, run it
 * through DBHelper, write a log entry with HelpdeskHelper.InsertLog and report back through
 * Helper.Result. The panel's control IDs and order therefore decide the shape of every statement.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using Helpdesk.BLL;

namespace helpdesk.helpdesk
{
    public partial class pc_addeditsoftware : System.Web.UI.Page
    {
        /// <summary>
        /// Record id taken from the query string. It stays 0 when the value is absent, which puts
        /// the page in add mode.
        /// </summary>
        private int  id = 0;
        protected void Page_Load(object sender, EventArgs e)
        {
            // Looks two master pages up for the placeholder that holds the PC navigation control,
            // then marks tab 9 as current. If either lookup returns null, the next member access
            // throws.
            System.Web.UI.WebControls.ContentPlaceHolder holder = (System.Web.UI.WebControls.ContentPlaceHolder)Master.Master.FindControl("ContentPlaceHolder1");
            PCNav pcnav = holder.FindControl("Pc1") as PCNav;
            pcnav.CurrentIndex = 9;

          
            if (Request.QueryString["id"] != null)
            {
                // int.Parse throws on a non-numeric id, so the request fails instead of falling
                // back to add mode.
                id = int.Parse(Request.QueryString["id"]);
            }
            // On postback the control values come back from view state. Binding and restoring run
            // only on first load so they don't overwrite what the user typed.
            if (!this.Page.IsPostBack)
            {
                // The type list is filled before RestoreSoft runs, because restoring selects an
                // item by its text and needs the items already present.
                Helpdesk.BLL.PCHelper.BindPcParam(this.ddl_types, "softtype"); //绑定类型
                if (id > 0)
                {
                    //restore
                    RestoreSoft(id);
                    this.btn_add.Visible = false;
                    this.btn_del.Visible = true;
                    this.btn_update.Visible = true;
                }
                else
                {
                    this.btn_add.Visible = true;
                    this.btn_del.Visible = false;
                    this.btn_update.Visible = false;
                }
            }
        }

        /// <summary>
        /// Doubles single quotes so a value can sit inside a '...' SQL literal, e.g. O'Brien
        /// becomes O''Brien. A null value is returned unchanged.
        /// </summary>
        private static string SqlText(string v)
        {
            return v == null ? v : v.Replace("'", "''");
        }

        //恢复
        public void RestoreSoft(int _id)
        {
            // The query reads the page's id field. Rows[0] throws when no row has that id.
            System.Data.DataSet ds = DBHelper.Instance.ExeDataSet((" select * from helpdesk_software where id=" + id));
            System.Data.DataRow row = ds.Tables[0].Rows[0];
            string t = "";
            string v = "";

            if (row != null)
            {
                // Only direct children of the panel are visited. Each control's ID, minus its
                // prefix, must name a column in the row, or the row indexer throws.
                foreach (System.Web.UI.Control c in this.pnl_detail.Controls)
                {
                    // The switch compares the exact runtime type name, so a control of a derived
                    // type matches no case and is skipped.
                    t = c.GetType().Name;

                    switch (t)
                    {

                        case "TextBox":
                            // Both prefixes are removed, so dt_x and txt_x both read column x.
                            v = row[((System.Web.UI.WebControls.TextBox)c).ID.Replace("dt_", "").Replace("txt_", "")].ToString(); // 这里的替换要注意 去掉txt_ 或者dt_

                            if (c.ID.StartsWith("dt_"))
                            {
                                // An empty stored date leaves the box as it is. Otherwise the time
                                // of day is dropped by formatting with yyyy-MM-dd.
                                if (v != "")
                                {

                                    ((System.Web.UI.WebControls.TextBox)c).Text = System.DateTime.Parse(v).ToString("yyyy-MM-dd"); // 如果是日期   因为数据库里取得值 是带有时间 , 所以要格式化
                                }
                                // Leaving the switch here means date boxes skip the plain text
                                // assignment below.
                                break; //其余是 跳出switch
                            }

                            ((System.Web.UI.WebControls.TextBox)c).Text = v; //其余是普通的
                            break;

                        // Any current selection is cleared first. The item whose text equals the
                        // stored value is then selected. FindByText returns null when nothing
                        // matches, and the exception that follows is swallowed, so the list is
                        // left with no selection.
                        case "DropDownList":
                            ((System.Web.UI.WebControls.DropDownList)c).SelectedIndex = -1;
                            v = row[((System.Web.UI.WebControls.DropDownList)c).ID.Replace("ddl_", "")].ToString();

                            try
                            {
                                ((System.Web.UI.WebControls.DropDownList)c).Items.FindByText(v).Selected = true;
                            }
                            catch
                            { }

                            break; //其余是 跳出switch

                        case "RadioButtonList":
                            // Uses the same clear-then-match-by-text steps as the drop-down case;
                            // a missing match leaves nothing selected.
                            v = row[((System.Web.UI.WebControls.RadioButtonList)c).ID.Replace("rbl_", "")].ToString();
                            ((System.Web.UI.WebControls.RadioButtonList)c).SelectedIndex = -1;
                            try
                            {
                                ((System.Web.UI.WebControls.RadioButtonList)c).Items.FindByText(v).Selected = true;
                            }
                            catch
                            {
                            }

                            break; //其余是 跳出switch

                        case "CheckBoxList":
                            // The stored column value is passed to Helper.SetCheckBoxListValue
                            // after the selection is cleared. Any exception from that call is
                            // swallowed.
                            v = row[((System.Web.UI.WebControls.CheckBoxList)c).ID.Replace("cbl_", "")].ToString();
                            ((System.Web.UI.WebControls.CheckBoxList)c).SelectedIndex = -1;
                            try
                            {
                                Helper.SetCheckBoxListValue(v, (System.Web.UI.WebControls.CheckBoxList)c);
                            }
                            catch
                            { }

                            break; //其余是 跳出switch


                    }
                }
            }
        }

        /// <summary>
        /// Builds a single INSERT in two passes over the same controls with the same type cases, so
        /// the n-th column name lines up with the n-th value. The column list starts with
        /// opusername and ends with opdate. The value list starts with the current user name and
        /// ends with getdate().
        /// </summary>
        protected void softadd_Click(object sender, EventArgs e)
        {
            string s = " insert into helpdesk_software ( opusername,  "; //肯定有的
            string t = "";
            //字段

            foreach (System.Web.UI.Control c in this.pnl_detail.Controls)
            {
                t = c.GetType().Name;
                switch (t)
                {

                    case "TextBox":
                        s = s + ((System.Web.UI.WebControls.TextBox)c).ID.Replace("dt_", "").Replace("txt_", "") + ", ";// 这里的替换要注意 去掉txt_ 或者dt_
                        break;

                    case "DropDownList":
                        s = s + ((System.Web.UI.WebControls.DropDownList)c).ID.Replace("ddl_", "") + ", ";
                        break; 

                    case "RadioButtonList":
                        s = s + ((System.Web.UI.WebControls.RadioButtonList)c).ID.Replace("rbl_", "") + ", ";
                        break; 

                    case "CheckBoxList":
                        s = s + ((System.Web.UI.WebControls.CheckBoxList)c).ID.Replace("cbl_", "") + ", ";
                        break;


                }
            }
            s = s + " opdate ) values ('" + SqlText(UserHelper.GetUserName) + "',";
            //值

            foreach (System.Web.UI.Control c in this.pnl_detail.Controls)
            {
                t = c.GetType().Name;
                switch (t)
                {
                    case "TextBox":
                        // For list controls, Text returns the selected item's value, not its
                        // display text.
                        s = s + "'" + SqlText(((System.Web.UI.WebControls.TextBox)c).Text) + "', "; //普通文本框根据textbox的text取值
                        break;

                    case "DropDownList":
                        s = s + "'" + SqlText(((System.Web.UI.WebControls.DropDownList)c).Text) + "', "; //DropDownList
                        break;

                    case "RadioButtonList":
                        s = s + "'" + SqlText(((System.Web.UI.WebControls.RadioButtonList)c).Text) + "', "; //RadioButtonList
                        break;

                    case "CheckBoxList":
                        // All checked items come back from Helper.GetCheckBoxListValue as one
                        // string, which is stored in a single column.
                        s = s + "'" + SqlText(Helper.GetCheckBoxListValue((System.Web.UI.WebControls.CheckBoxList)c)) + "', "; //CheckBoxList
                        break;
                }
            }

            // SCOPE_IDENTITY() is run in the same batch, so ExeScalar returns the new row's
            // identity. That id is used only in the log text, and this local hides the id field.
            s += "getdate() )   select SCOPE_IDENTITY() ";
            object id = DBHelper.Instance.ExeScalar(s);
            string okmsg = "Software Add";
            {
                Helpdesk.BLL.HelpdeskHelper.InsertLog(okmsg, UserHelper.GetUserName + "于" + System.DateTime.Now + " 添加了ID为" +id + " 的软件", "");
                Helper.Result(this, "操作成功", "pc_addeditsoftware.aspx");


            }
        }


        /// <summary>
        /// Builds the SET list from the same panel walk. Each pair ends with a comma, and
        /// lastopdate closes the list, so no trailing comma remains. The id here is the raw query
        /// string value, not the parsed field.
        /// </summary>
        protected void updated_Click(object sender, EventArgs e)
        {
            string un = UserHelper.GetUserName;
            object id = Request.QueryString["id"];
            string s = "";
            string t = "";
            //字段
            s = " update helpdesk_software set  lastopusername='" + SqlText(un) + "',   ";

            foreach (System.Web.UI.Control c in this.pnl_detail.Controls)
            {
                t = c.GetType().Name;
                switch (t)
                {
                    case "TextBox":
                        s = s + c.ID.Replace("dt_", "").Replace("txt_", "") + " ='" + SqlText(((System.Web.UI.WebControls.TextBox)c).Text) + "', ";// 这里的替换要注意 去掉txt_ 或者dt_
                        break;

                    case "DropDownList":
                        s = s + c.ID.Replace("ddl_", "") + "='" + SqlText(((System.Web.UI.WebControls.DropDownList)c).Text) + "', ";//这两个都是取text
                        break;  //其余是 跳出switch

                    case "RadioButtonList":
                        s = s + c.ID.Replace("rbl_", "") + "='" + SqlText(((System.Web.UI.WebControls.RadioButtonList)c).Text) + "', ";
                        break;  //其余是 跳出switch

                    case "CheckBoxList":
                        s = s + c.ID.Replace("cbl_", "") + "='" + SqlText(Helper.GetCheckBoxListValue((System.Web.UI.WebControls.CheckBoxList)c)) + "', ";
                        break;


                }
            }

            s = s + "  lastopdate=getdate()  where id=" + id;



            DBHelper.Instance.ExeNonquery(s);
            string okmsg = "Software Update";
            {
                Helpdesk.BLL.HelpdeskHelper.InsertLog(okmsg, UserHelper.GetUserName + "于" + System.DateTime.Now + " 更新了ID为" + id + " 的软件", "");
                Helper.Result(this, "操作成功");
            
            }
        }

        /// <summary>
        /// Deletes by the parsed id field, which is 0 when the query string has no id.
        /// </summary>
        protected void del_Click(object sender, EventArgs e)
        {
            string s = "delete from helpdesk_software where id=" + id;
            DBHelper.Instance.ExeNonquery(s);

            string okmsg = "Software Delete";
            Helpdesk.BLL.HelpdeskHelper.InsertLog(okmsg, UserHelper.GetUserName + "于" + System.DateTime.Now + " 删除了ID为" + id + " 的软件", "");
           
            Helper.Result(this, "操作成功");
        }
    }
}
