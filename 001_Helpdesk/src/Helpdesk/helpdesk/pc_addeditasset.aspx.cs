/*
 * Adds, edits and deletes one row of helpdesk_pc_asset from a single form. A query-string id
 * switches the form to edit mode: on first load RestoreSoft copies the row's columns into the
 * controls of pnl_detail, and the add, update and delete buttons are shown or hidden to match.
 * Each save handler walks the same panel controls and turns every control ID, minus its prefix,
 * into a column name, building SQL text with values escaped by SqlText. After each change a log
 * entry is written and Helper.Result is called with a message.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using Helpdesk.BLL;
namespace helpdesk.helpdesk
{
	public class pc_addeditasset : System.Web.UI.Page
	{
        /// <summary>
        /// Asset key from the query string. It stays 0 when there is none, which Page_Load treats
        /// as add mode. It is read again on every request, postbacks included, so the update and
        /// delete handlers still know the row.
        /// </summary>
        public int id;

        protected global::System.Web.UI.WebControls.Panel pnl_detail;
        protected global::System.Web.UI.WebControls.TextBox txt_assetname;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
        protected global::System.Web.UI.WebControls.TextBox txt_manufacturer;
        protected global::System.Web.UI.WebControls.TextBox txt_ip;
        protected global::System.Web.UI.WebControls.TextBox txt_mac;
        protected global::System.Web.UI.WebControls.DropDownList ddl_types;
        protected global::System.Web.UI.WebControls.DropDownList ddl_usestatus;
        protected global::System.Web.UI.WebControls.TextBox txt_belongto;
        protected global::System.Web.UI.WebControls.TextBox txt_dept;
        protected global::System.Web.UI.WebControls.TextBox txt_enduser;
        protected global::System.Web.UI.WebControls.TextBox txt_connecttype;
        protected global::System.Web.UI.WebControls.TextBox txt_serialno;
        protected global::System.Web.UI.WebControls.TextBox txt_storeplace;
        protected global::System.Web.UI.WebControls.TextBox txt_buydate;
        protected global::System.Web.UI.WebControls.TextBox txt_expiredate;
        protected global::System.Web.UI.WebControls.TextBox txt_provider;
        protected global::System.Web.UI.WebControls.TextBox txt_price;
        protected global::System.Web.UI.WebControls.TextBox txt_contactname;
        protected global::System.Web.UI.WebControls.TextBox txt_contacttel;
        protected global::System.Web.UI.WebControls.TextBox txt_prev1;
        protected global::System.Web.UI.WebControls.TextBox txt_prev2;
        protected global::System.Web.UI.WebControls.TextBox txt_notes;
        protected global::System.Web.UI.WebControls.Button btn_add;
        protected global::System.Web.UI.WebControls.Button btn_update;
        protected global::System.Web.UI.WebControls.Button btn_del;
	
		protected void Page_Load(object sender, EventArgs e)
		{
            // The menu control sits two master levels up, in ContentPlaceHolder1 of the outer
            // master, so it is looked up there by ID.
            ContentPlaceHolder cphMasterPage = (ContentPlaceHolder)Master.Master.FindControl("ContentPlaceHolder1");//你自己要加载到的父类页ContentPlaceHolder的id
            PCNav menu = cphMasterPage.FindControl("Pc1") as PCNav;
            // Marks menu entry 6 as current for this page.
            menu.CurrentIndex = 6;

            if (Request.QueryString["id"] != null)
            {
                // int.Parse throws on a non-numeric id, so only a plain integer is expected here.
                id = (int.Parse(Request.QueryString["id"]));
            }
                
            // The lists are filled and the row restored only on the first request; on a postback
            // the posted values stay in the controls.
            if (!this.Page.IsPostBack)
			{
                // Fills both lists from their parameter groups before RestoreSoft runs, because
                // RestoreSoft can only select an item that already exists.
                PCHelper.BindPcParam(this.ddl_usestatus,"usestatus");
                PCHelper.BindPcParam(this.ddl_types, "assettype");
                if (id > 0)
                {
                    //edit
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
        /// Looks up the asset by the page's id field. It pushes each column into the panel control
        /// whose ID, without its prefix, names that column; for example, txt_ip receives column ip.
        /// </summary>
        public void RestoreSoft(int _id)
        {
            DataSet ds = DBHelper.Instance.ExeDataSet(" select * from helpdesk_pc_asset where id="+id);
            // When no row matches, dr is null and the form is left as the lists left it.
            DataRow dr = ds.Tables[0].Rows.Count > 0 ? ds.Tables[0].Rows[0] : null;
           
            string _type = "";
            string _val = "";
            if (dr != null)
            {
                foreach (Control c in this.pnl_detail.Controls)
                {
                   
                    _type = c.GetType().Name;
                    switch (_type)
                    {
                        case "TextBox":
                            // Both dt_ and txt_ prefixes are stripped, so txt_buydate reads column
                            // buydate. A control ID with no matching column makes the DataRow
                            // indexer throw.
                            _val = dr[c.ID.Replace("dt_", "").Replace("txt_","")].ToString();
                            // Only dt_ controls are reformatted to yyyy-MM-dd, and an empty value
                            // leaves such a box untouched; every other text box gets the raw
                            // string.
                            if (c.ID.StartsWith("dt_"))
                            {
                                if (_val != "")
                                {
                                    ((TextBox)c).Text = DateTime.Parse(_val).ToString("yyyy-MM-dd");
                                }
                            }
                            else
                            {
                                ((TextBox)c).Text = _val;
                                
                            }
                            
                            break;
                        case "DropDownList":
                            ((DropDownList)c).SelectedIndex = -1;
                            _val = dr[c.ID.Replace("ddl_", "")].ToString();
                            try
                            {
                                ((DropDownList)c).Items.FindByText(_val).Selected = true;
                            }
                            catch { }
                            break;
                        case "RadioButtonList":
                            _val = dr[c.ID.Replace("rbl_", "")].ToString();
                            ((RadioButtonList)c).SelectedIndex = -1;
                            try
                            {
                                ((RadioButtonList)c).Items.FindByText(_val).Selected = true;
                            }
                            catch { }
                            break;
                        case "CheckBoxList":
                            _val = dr[c.ID.Replace("cbl_", "")].ToString();
                            ((CheckBoxList)c).SelectedIndex = -1;
                            try
                            {
                                // The stored string is handed to Helper.SetCheckBoxListValue, and
                                // any error it raises is ignored.
                                Helper.SetCheckBoxListValue(_val, (CheckBoxList)c);
                            }
                            catch { }
                            break;
                        default:
                            break;

                    }
                }
            }

        }

        /// <summary>
        /// Builds the INSERT in two passes over the same panel controls: the first pass writes
        /// column names and the second writes the matching values. Both switches must therefore
        /// handle the same control types so each value lines up with its column. For example, with
        /// txt_assetname holding PC1 and ddl_types set to Laptop, the text becomes insert into
        /// helpdesk_pc_asset ( opusername, assetname, types, opdate ) values
        /// ('user','PC1','Laptop', getdate() ) select SCOPE_IDENTITY().
        /// </summary>
        protected void softadd_Click(object sender, EventArgs e)
        {

            string sql = " insert into helpdesk_pc_asset ( opusername,  ";
            string _c = "";
            foreach (Control c in this.pnl_detail.Controls)
            {
                _c = c.GetType().Name;
                switch (_c)
                {
                    case "TextBox":
                        sql = sql + c.ID.Replace("dt_","").Replace("txt_", "") + ", ";
                        break;
                    case "DropDownList":
                        sql = sql + c.ID.Replace("ddl_", "") + ", ";
                        break;
                    case "RadioButtonList":
                        sql = sql + c.ID.Replace("rbl_", "") + ", ";
                        break;
                    case "CheckBoxList":
                        sql = sql + c.ID.Replace("cbl_", "") + ", ";
                        break;
                    default:
                        break;

                }
            }
            // opusername is listed first and opdate last, so the current user name opens the value
            // list and getdate() closes it.
            sql = sql + " opdate ) values ('" + SqlText(UserHelper.GetUserName) + "',";
            foreach (Control c in this.pnl_detail.Controls)
            {
                _c = c.GetType().Name;
                switch (_c)
                {
                    case "TextBox":
                        sql = sql + "'" + SqlText(((TextBox)c).Text) + "', ";
                        break;
                    case "DropDownList":
                        sql = sql + "'" + SqlText(((DropDownList)c).Text) + "', ";
                        break;
                    case "RadioButtonList":
                        sql = sql + "'" + SqlText(((RadioButtonList)c).Text) + "', ";
                        break;
                    case "CheckBoxList":
                        sql = sql + "'" + SqlText(Helper.GetCheckBoxListValue((CheckBoxList)c)) + "', ";
                        break;
                    default:
                        break;

                }
            }
            // SELECT SCOPE_IDENTITY() in the same batch returns the identity value just inserted,
            // which ExeScalar hands back as newid for the log text.
            sql = sql + "getdate() )   select SCOPE_IDENTITY() ";

            object newid = DBHelper.Instance.ExeScalar(sql);

            HelpdeskHelper.InsertLog("Asset Add", UserHelper.GetUserName + "于" + DateTime.Now + " 添加了ID为" + newid + " 的外设", "");
            
            // The URL passed here carries no id, so a request to it would open the form in add
            // mode.
            Helper.Result(this, "操作成功", "pc_addeditasset.aspx");
        }

        /// <summary>
        /// Writes every panel control back to the column named by its ID, plus lastopusername and
        /// lastopdate, for the row given by the id field.
        /// </summary>
        protected void updated_Click(object sender, EventArgs e)
        {
            string username = UserHelper.GetUserName;
            object _id  = id;
            string sql = "";
            string _c = "";
            sql = " update helpdesk_pc_asset set  lastopusername='" + SqlText(username) + "',   ";
            foreach (Control c in this.pnl_detail.Controls)
            {
                _c = c.GetType().Name;
                switch (_c)
                {
                    case "TextBox":
                        sql = sql + c.ID.Replace("dt_", "").Replace("txt_", "") + " ='" + SqlText(((TextBox)c).Text) + "', ";
                        break;
                    case "DropDownList":
                        sql = sql + c.ID.Replace("ddl_", "") + "='" + SqlText(((DropDownList)c).Text) + "', ";
                        break;
                    case "RadioButtonList":
                        sql = sql + c.ID.Replace("rbl_", "") + "='" + SqlText(((RadioButtonList)c).Text) + "', ";
                        break;
                    case "CheckBoxList":
                        sql = sql + c.ID.Replace("cbl_", "") + "='" + SqlText(Helper.GetCheckBoxListValue((CheckBoxList)c)) + "', ";
                        break;
                    default:
                        break;

                }
            }
            // Each control appended a trailing comma, so lastopdate=getdate() must come last to
            // close the SET list before WHERE. The id is an int and goes in unquoted.
            sql = sql + "  lastopdate=getdate()  where id=" + _id;
            DBHelper.Instance.ExeNonquery(sql);
            //添加log记录
            HelpdeskHelper.InsertLog("Asset Update", UserHelper.GetUserName + "于" + DateTime.Now + " 更新了ID为" + _id + " 的外设", "");
            Helper.Result(this, "操作成功");
        }

        /// <summary>
        /// Deletes the row given by the id field read in Page_Load and logs the action.
        /// </summary>
        protected void del_Click(object sender, EventArgs e)
        {
            string sql = "";
            sql = "delete from helpdesk_pc_asset where id=" + id;
            DBHelper.Instance.ExeNonquery(sql);
            HelpdeskHelper.InsertLog("Asset Delete", UserHelper.GetUserName + "于" + DateTime.Now + " 删除了ID为" + id + " 的外设", "");
            Helper.Result(this, "操作成功");
        }

        /// <summary>
        /// Doubles each single quote so the text stays inside its SQL string literal, turning it's
        /// into it''s. A null value becomes an empty string.
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }

	}
}
