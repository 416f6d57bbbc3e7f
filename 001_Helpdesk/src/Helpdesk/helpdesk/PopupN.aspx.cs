/*
 * Lets a user pick people from a search list into the BhMover1 mover and hands the chosen values
 * back to the window that opened the picker. Searches use the directory lookup when Helper.IsUseAd
 * is set and users_users otherwise. Each result becomes a list item whose value packs seven fields
 * joined by $. On Add, the right-hand items are joined and passed to SetOpValue in either the
 * opener window or the parent layer frame, and the picker then closes itself.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Helpdesk.helpdesk
{
    public partial class PopupN : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!this.Page.IsPostBack)
            {
                BhMover1.LeftItems.Clear();
                // An empty search runs on first load, but SearchAD returns at once unless
                // hf_auto_showall is something other than "0".
                SearchAD(string.Empty);
            }
        }

        protected void Add_Click(object sender, EventArgs e)
        {
            BhMover1.LeftItems.Clear();
            string strval = "";

            // When hf_ismul is "1", each chosen value is appended with a trailing semicolon,
            // giving "a;b;". Otherwise each pass overwrites strval, so only the last item's value
            // is kept.
            bool isappend = (hf_ismul.Value == "1");
            foreach (ListItem item in BhMover1.RightItems)
            {
                if (isappend)
                {   
                    strval += item.Value + ";";
                }
                else
                {
                    strval = item.Value;
                }
            }
            string script = "";
            // t=open means the picker is a separate window and calls back through window.opener;
            // any other value treats it as a frame inside the parent's layer popup, which it
            // closes by frame index.
            if (Request.QueryString["t"] == "open")
            {
                script = "<script language=javascript>window.opener.SetOpValue('" + HttpUtility.JavaScriptStringEncode(strval) + "'); window.close();</script>";
            }
            else
            {
                script = "<script language=javascript>parent.SetOpValue('" + HttpUtility.JavaScriptStringEncode(strval) + "');var index = parent.layer.getFrameIndex(window.name);parent.layer.close(index);</script>";
            }
            this.Page.RegisterStartupScript("returnvalue", script);
        }

        protected void Search_Click(object sender, EventArgs e)
        {
            BhMover1.LeftItems.Clear();
            SearchAD(txtAD.Text);
        }
        private void SearchAD(string search)
        {
            if (hf_auto_showall.Value == "0" && search == "")
            {
                return;
            }
            // Directory results are cached in session under this key, one entry per search text,
            // so repeating a search reuses the first result list.
            string key = "searc_" + search;
            string name = "";
            string val = "";
            if (Helper.IsUseAd)
            {
                var usersInfos = Session[key] as List<ADUserInfo>;
                if (usersInfos == null)
                {
                    usersInfos = ADHelper.SearchAdUsers(search);
                    Session[key] = usersInfos;
                }
                foreach (ADUserInfo u in usersInfos)
                {
                    name = u.DisplayName + " (" + u.Username + "，" + u.Department + ")";
                    // Value field order is uid, username, display name, department, tel, email and
                    // staff code.
                    val = u.Uid + "$" + u.Username + "$" + u.DisplayName + "$" + u.Department + "$" + u.Tel + "$" + u.Email + "$" + u.Staffcode;
                    BhMover1.LeftItems.Add(new ListItem(name, val));
                }
            }
            else
            {
                System.Data.DataSet ds = Session[key] as System.Data.DataSet;
                if (search == "")
                {
                    ds = DBHelper.Instance.ExeDataSet(" select username,displayname,Department,tel,email,staffcode,uid from users_users order by displayname asc ");
                }
                else
                {
                    // Matches the text anywhere in username concatenated with display name, after
                    // doubling single quotes, and sorts by display name.
                    ds = DBHelper.Instance.ExeDataSet(" select username,displayname,Department,tel,email,staffcode,uid  from users_users where username+displayname like '%" + search.Replace("'", "''") + "%' order by displayname asc  ");
                }
                foreach (System.Data.DataRow dr in ds.Tables[0].Rows)
                {
                    name = dr["DisplayName"].ToString() + " (" + dr["UserName"] + "，" + dr["Department"] + ")";
                    val = dr["Uid"] + "$" + dr["UserName"] + "$" + dr["DisplayName"] + "$" + dr["Department"] + "$" + dr["Tel"] + "$" + dr["Email"] + "$" + dr["StaffCode"];
                    BhMover1.LeftItems.Add(new ListItem(name, val));
                }
            }
        }
    }
}
