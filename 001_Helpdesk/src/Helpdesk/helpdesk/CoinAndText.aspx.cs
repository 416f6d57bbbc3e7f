/*
 * Edits one survey_subjects row chosen by autoid in the query string: its bad, mid and good texts
 * and its coin choice. The first load reads the row into the form, and Button1 writes the form
 * back to the same row.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace Portal.Survery
{
    public partial class CoinAndText : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // The row is loaded only on the first request. Reloading on a postback would overwrite
            // the user's edits before Button1_Click saves them.
            if (!IsPostBack)
            {
                int autoid;
                // A missing or non-numeric autoid leaves autoid at 0.
                int.TryParse(Request.QueryString["autoid"], out autoid);
                string strsql = @" SELECT  [bad]
      ,[mid]
      ,[good]
      ,[coin] 
  FROM  [survery_subjects] where autoid=" + autoid;
                DataSet ds = DBHelper.Instance.ExeDataSet(strsql);
                // If no row matches, or the coin list has no item equal to the stored value, the
                // exception is swallowed and the form keeps its defaults.
                try
                {

                    bad.Text = ds.Tables[0].Rows[0]["bad"].ToString();
                    mid.Text = ds.Tables[0].Rows[0]["mid"].ToString();
                    good.Text = ds.Tables[0].Rows[0]["good"].ToString();
                    coin.Text = ds.Tables[0].Rows[0]["coin"].ToString();

                }
                catch
                {

                }
            }
        }

        protected void Button1_Click(object sender, EventArgs e)
        {
            string strsql = " update survery_subjects set bad=@bad, [mid]=@mid"
                + " , good=@good , coin=@coin where autoid=@autoid";
            // Single quotes are stripped from the three text fields. coin is taken from the
            // dropdown as it is, and autoid is sent as the raw query-string text.
            SqlParameter[] pars = new SqlParameter[] {
                new SqlParameter("@bad", bad.Text.Replace("'", "")),
                new SqlParameter("@mid", mid.Text.Replace("'", "")),
                new SqlParameter("@good", good.Text.Replace("'", "")),
                new SqlParameter("@coin", coin.Text),
                new SqlParameter("@autoid", Request.QueryString["autoid"] ?? "")
            };
            DBHelper.Instance.ExeNonquery(strsql, pars);
        }
    }
}
