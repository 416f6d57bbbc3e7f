/*
 * Saves the decoded "txt" request value as UTF-8 text into a file under ~/app_data/, choosing the
 * file by "t". "disk", "mail" and "ticket" each map to their own file, and any other value,
 * including none, writes ip_intro.txt. File.WriteAllText replaces the whole file, creating it if
 * absent, and nothing is written to the response.
 */
using System;
using System.IO;
using System.Text;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace helpdesk.helpdesk.ajax
{
    public partial class update_intro : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {

            string txt = Server.UrlDecode(Request["txt"]);
            string types = Request["t"];

            if (types == "disk")
            {
                string dbconfigpath = Server.MapPath("~/app_data/") + "diskalert.txt";
                File.WriteAllText(dbconfigpath, txt, Encoding.UTF8);
            }
            else if (types == "mail")
            {
                string dbconfigpath = Server.MapPath("~/app_data/") + "diskalert_sendto.txt";
                File.WriteAllText(dbconfigpath, txt, Encoding.UTF8);
            }
            else if (types == "ticket")
            {
                string dbconfigpath = Server.MapPath("~/app_data/") + "ticket_intro.txt";
                File.WriteAllText(dbconfigpath, txt, Encoding.UTF8);
            }
            else
            {
                string dbconfigpath = Server.MapPath("~/app_data/") + "ip_intro.txt";
                File.WriteAllText(dbconfigpath, txt, Encoding.UTF8);
            }
           
        }
    }
}
