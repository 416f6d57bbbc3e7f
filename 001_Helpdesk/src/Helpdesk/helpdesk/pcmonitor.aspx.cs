/*
 * Lets the user choose which columns of helpdesk_pc are ticked in a check box list and keeps that
 * choice in app_data/pcfield.txt. On first load ProcessData lists every column that GetValue has a
 * label for, then ticks the ones named in the file. The save button writes the list's current
 * choice back to the same file.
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
	public class Pcmoniter : System.Web.UI.Page
	{
        protected global::System.Web.UI.WebControls.CheckBoxList cb_fileds;
        protected global::System.Web.UI.WebControls.Button btn_save;

        protected void Page_Load(object sender, EventArgs e)
		{
            ContentPlaceHolder cphMasterPage = (ContentPlaceHolder)Master.Master.FindControl("ContentPlaceHolder1");//你自己要加载到的父类页ContentPlaceHolder的id
            PCNav menu = cphMasterPage.FindControl("Pc1") as PCNav;
            menu.CurrentIndex = 3;
            if (!this.Page.IsPostBack)
            {
                ProcessData(this.cb_fileds);
            }
            
        }

        public void ProcessData(CheckBoxList cbl)
        {
            // ReadAllText throws if the file is missing. Names are split on ';', and an empty
            // entry, such as one after a trailing ';', is skipped below.
            string _all = System.IO.File.ReadAllText(Server.MapPath("~/app_data/pcfield.txt"));
            string[] arr = _all.Split(';');
            // Each column with a label is shown as the label followed by the column name in
            // brackets, with the plain column name as the item value.
            DataSet ds = HelpdeskHelper.GetTableColumn("helpdesk_pc");
            string _column = "";
            string _cn = "";
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                _column = dr["name"].ToString();
                _cn = GetValue(_column);
                if (_cn != "")
                {
                    cbl.Items.Add(new ListItem(_cn + "(" + _column + ")", _column));
                }
            }
            foreach (string s in arr)
            {
                try
                {
                    if (s != "")
                    {
                        // A saved name with no matching item makes FindByValue return null; the
                        // resulting exception is swallowed, so stale names are ignored.
                        cbl.Items.FindByValue(s).Selected = true;
                    }
                }
                catch { }
            }
        }
        /// <summary>
        /// Matching ignores case and outer spaces. An unknown column yields an empty string, which
        /// keeps it out of the list.
        /// </summary>
        public string GetValue(string key)
        {
            key = key.ToLower().Trim();
            string _val = "";
            switch (key)
            {
                case "assettag": _val = "资材编号"; break;
                case "buydate": _val = "购买时间"; break;
                case "dept": _val = "使用部门"; break;
                case "display": _val = "显示器"; break;
                case "enduser": _val = "使用者"; break;
                case "expiredate": _val = "保修到期日"; break;
                case "ip": _val = "IP地址"; break;
                case "mainboardmanufacture": _val = "主板制造商"; break;
                case "mainboardserialno": _val = "主板号"; break;
                case "office": _val = "office"; break;
                case "os": _val = "操作系统"; break;
                case "pcname": _val = "机器名"; break;
                case "serial": _val = "序列号"; break;
                case "spec": _val = "机器型号"; break;
                case "storeplace": _val = "存放位置"; break;
                case "usestatus": _val = "使用状态"; break;
                case "usetype": _val = "机器用途"; break;
                case "note": _val = "备注"; break;
                default:;break;
            }
            return _val;
        }

        protected void btn_save_Click(object sender, EventArgs e)
        {
            string str = "";
            str = Helper.GetCheckBoxListValue(this.cb_fileds);
            // Overwrites the file with whatever Helper.GetCheckBoxListValue returns; ProcessData
            // reads it back by splitting on ';'.
            System.IO.File.WriteAllText(Server.MapPath("~/app_data/pcfield.txt"), str);
        }
	}
}
