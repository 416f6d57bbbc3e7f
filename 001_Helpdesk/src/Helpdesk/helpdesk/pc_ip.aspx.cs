/*
 * Marks entry 11 of the PC navigation as current and shows the text of app_data/ip_intro.txt when
 * that file exists. convertIpTo10 turns dotted IPv4 text into its numeric value.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace helpdesk.helpdesk
{
    public partial class pc_ip : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            ContentPlaceHolder ph = (ContentPlaceHolder)Master.Master.FindControl("ContentPlaceHolder1");
            PCNav pcnav = ph.FindControl("Pc1") as PCNav;
            pcnav.CurrentIndex = 11;

            string filepath = Server.MapPath("~/app_data/ip_intro.txt");
            if (System.IO.File.Exists(filepath))
            {
                ip_intro.Text = System.IO.File.ReadAllText(filepath);
            }
        }
        //八位十进制 转10位int
        public long convertIpTo10(string ip)
        {
            if (ip == "") return 0;
            string[] ips = ip.Split('.');
            if (ips.Length != 4) return 0;
            int[] parts = new int[4];
            for (int k = 0; k < 4; k++) int.TryParse(ips[k], out parts[k]);
            return (parts[0] * 16777216L + parts[1] * 65536 + parts[2] * 256 + parts[3]);
        }
    }
}
