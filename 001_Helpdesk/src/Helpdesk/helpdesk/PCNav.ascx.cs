/*
 * Side navigation user control whose IsHover gives the highlight class to the item the hosting
 * page selects through CurrentIndex.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace helpdesk.helpdesk
{
    public partial class PCNav : System.Web.UI.UserControl
    {
        public int CurrentIndex = 0;

        protected void Page_Load(object sender, EventArgs e)
        {
          


        }

        /// <summary>
        /// 当前页样式
        /// </summary>
        public string IsHover(int i)
        {


            // The match is by exact index. CurrentIndex defaults to 0, so item 0 is highlighted
            // unless the page sets another value.
            if (i == CurrentIndex)
            {
                return "current_left_nav";
            }
            else
            {
                return "";
            }

        }


    
    }
}
