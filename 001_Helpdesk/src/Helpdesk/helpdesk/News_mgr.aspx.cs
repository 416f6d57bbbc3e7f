/*
 * News management page for power users. Every request marks the NewsNav entry in the nested
 * master, and only the first load runs the inherited CheckRight.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Helpdesk.BLL;
namespace helpdesk.helpdesk
{
    public partial class News_mgr : Poweruserbasepage 
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            ContentPlaceHolder cph = (ContentPlaceHolder)Master.Master.FindControl("ContentPlaceHolder1");

            //以下语句的作用是点亮相应的超级链接，这样做的效果比js的效果更好
            NewsNav nav = cph.FindControl("News1") as NewsNav;
            nav.CurrentIndex = 98;

            if (!this.Page.IsPostBack)
            {
                // CheckRight runs only on the first load and is not repeated on postbacks.
                CheckRight();

            }
           

        }

       

       

       
    }
}
