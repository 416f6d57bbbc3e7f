/*
 * Edits one text column of a helpdesk_pc row through a small form. The column name comes from "t"
 * and the row from "id" in the query string. On first load the current value is shown with <br>
 * turned into newlines. The save button writes the textbox back to the same column. Both handlers
 * require "t" to be a single word token before it is used as a column name.
 */
using System;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;

namespace helpdesk.helpdesk.ajax
{
    public partial class pc_note : System.Web.UI.Page
    {
        /// <summary>
        /// Stored as fields by Page_Load, which also runs on the save postback before
        /// btn_save_Click, so the click handler reuses them.
        /// </summary>
        string id = "";
        string t = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            id = Request.QueryString["id"];
            t = Request.QueryString["t"];
            // Only values of 22 or more characters are cut, to their first 20; a 21-character
            // value is kept whole. A missing "t" is null, and Length then throws.
            if (t.Length > 21)
            {
                t = t.Substring(0, 20);
            }


            int iId;
            // The value is read only on the first request, so a postback keeps the user's edited
            // text instead of reloading it. The id must also parse as an integer.
            if (!this.Page.IsPostBack && Regex.IsMatch(t, @"^\w+$") && int.TryParse(id, out iId))
            {
                DataSet ds = DBHelper.Instance.ExeDataSet(" select "+t+" from helpdesk_pc where id=" + id);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    DataRow dr = ds.Tables[0].Rows[0];
                    
                        // Only the first column of the first row is used.
                        txt_note.Text = dr[0].ToString().Replace("<br>", "\n");
                  
                }
            }
        }
        protected void btn_save_Click(object sender, EventArgs e)
        {

            #region param
            // The note is saved as typed; newlines are not turned back into <br>.
            SqlParameter[] param ={
                                      new SqlParameter("@id", id),
                                      new SqlParameter("@note",txt_note.Text) 
                                  };
            #endregion

            #region save
            if (!Regex.IsMatch(t, @"^\w+$"))
            {
                return;
            }
            string sql = @"
 
update helpdesk_pc set  " + t + @"=@note where id=@id

";
            DBHelper.Instance.ExeNonquery(sql, param);
            Helper.Result(this, "操作成功");

            #endregion



        }
    }
}
