/*
 * Builds the news category navigation. Page_Init binds all helpdesk_newscat rows to the repeater
 * rpt_news_nav and records the selected category id from the catid query string. IsCurrent and
 * IsHover return the CSS class that highlights the selected entry.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;

namespace helpdesk.helpdesk
{
    public partial class NewsNav : System.Web.UI.UserControl
    {
        public int CurrentIndex = 0;
        public string _currentcatid = "0";


        protected void Page_Init(Object sender, EventArgs e)
        {
            // PlaceHolder1 is only ever shown here; when IsSupport is false it keeps the
            // visibility set in markup.
            if (Helpdesk.BLL.HelpdeskHelper.IsSupport)
            {
                PlaceHolder1.Visible = true;
            }
 
            string catsql = " SELECT  *   FROM  helpdesk_newscat ";
            // Categories are fetched through Helper.GetCache, which is given both the key
            // "newscat" and the SQL.
            DataSet ds = Helper.GetCache("newscat", catsql) as DataSet;
            _currentcatid = "0";
          

            // _currentcatid falls back to "0" when catid is missing or empty, and is otherwise
            // taken as the raw string.
            if (string.IsNullOrEmpty(Request.QueryString["catid"]))
            {
                _currentcatid = "0";
            }
            else
            {
                _currentcatid = Request.QueryString["catid"];
            }


            if (string.IsNullOrEmpty(_currentcatid))
            {
                _currentcatid = "0";
            }


            rpt_news_nav.DataSource = ds;
            rpt_news_nav.DataBind();

        }



        /// <summary>
        /// 当前页样式
        /// </summary>
        public string IsCurrent(object currentId, object fromID)
        {


            // Both arguments are compared as strings, so an int 5 and the string "5" count as
            // equal; a null argument throws.
            if (currentId.ToString() == fromID.ToString())
            {
                return "current_left_nav no_select";
            }
            else
            {
                return "";
            }

        }
        public string IsHover(int i)
        {


            // Exact index match against CurrentIndex, which defaults to 0.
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
