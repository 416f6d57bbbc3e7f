/*
 * Adds one to either the good or the bad counter of the helpdesk_kbase row whose id comes from the
 * request.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace helpdesk.helpdesk
{
    public partial class zan : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
        
            // int.Parse throws when id is missing or not a number, so no update runs in that case.
            var id = int.Parse(Request["id"]);
            var tp = Request["types"];

            // Any types value other than "good", including a missing one, counts as bad.
            if (tp== "good")
            {

                DBHelper.Instance.ExeNonquery(" update helpdesk_kbase set good=good+1 where id="+id);
            }
            else
            {
                DBHelper.Instance.ExeNonquery(" update helpdesk_kbase set bad=bad+1 where id=" + id);
            }
        }
    }
}
