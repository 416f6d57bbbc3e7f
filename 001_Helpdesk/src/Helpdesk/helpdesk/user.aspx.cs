/*
 * Shows the profile of the user whose id is in the query string, filling the form fields from
 * UsersHelper.GetUserInfoById. Nothing is filled when no row comes back.
 */
using System;

using System.Web.UI;

namespace Helpdesk.helpdesk 
{
    public partial class user : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // int.Parse throws when id is missing or not numeric.
            int id = int.Parse(Request.QueryString["id"]);
            var dt = UsersHelper.GetUserInfoById(id);
            if (dt.Rows.Count > 0)
            {

                var row = dt.Rows[0];
                username.Text = row["username"].ToString();
                email.Text = row["email"].ToString();
                txt_department.Text = row["department"].ToString();
                txt_displayname.Text = row["displayname"].ToString();
                tel.Text = row["tel"].ToString();
                fax.Text = row["fax"].ToString();
                office.Text = row["office"].ToString();
                txt_title.Text = row["title"].ToString();
                txt_staffcode.Text = row["staffcode"].ToString();
                try
                {
                    // FindByValue returns null when sex has no matching item. The empty catch
                    // swallows the resulting exception and keeps the default choice.
                    ddl_sex.Items.FindByValue(row["sex"].ToString()).Selected = true;
                }
                catch
                { 
                }

                // Only the string "1" checks a box; any other value, including empty, leaves it
                // unchecked.
                cb_issec.Checked = row["issec"].ToString() == "1" ? true : false;
                cb_ismgr.Checked =   row["ismgr"].ToString() == "1" ? true : false;
                cb_isstaff.Checked = row["isstaff"].ToString() == "1" ? true : false;

                txt_intro.Text = row["intro"].ToString();
                // Only the default avatar path gets a ../admin/ prefix; any other value is used as
                // stored.
                if (row["avtor"].ToString() == "images/avtor.jpg")
                {
                    img_avtor.ImageUrl = "../admin/" + row["avtor"].ToString();
                }
                else
                {
                    img_avtor.ImageUrl = row["avtor"].ToString();
                }

            }
        }
    }
}
