/*
 * When a session starts without an "islogin" entry, it marks the session and, if Helper.IsUseAd is
 * set, passes the current request's user name to UsersHelper.LoginAd. The other application and
 * session handlers are empty.
 */
using System;
using System.Web;
using System.Web.SessionState;
using Helpdesk.BLL;

namespace Helpdesk
{
    public class Global : System.Web.HttpApplication
    {        
        protected void Application_Start(Object sender, EventArgs e)
        {

        }

        protected void Session_Start(Object sender, EventArgs e)
        {
            //设置会话状态为第一次加载，确保仅在第一次参与处理页面时再加载数据
            if (Session["islogin"] == null)
            {
                Session["islogin"] = 1;
                //如果用Ad登录，则初始化用户到内存缓冲，如果禁用Ad，则不做。
                if (Helper.IsUseAd)
                {
                    UsersHelper.LoginAd(HttpContext.Current.User.Identity.Name);
                }
            }

        }

        protected void Application_BeginRequest(Object sender, EventArgs e)
        {

        }

        protected void Application_AuthenticateRequest(Object sender, EventArgs e)
        {

        }

        protected void Application_Error(Object sender, EventArgs e)
        {

        }

        protected void Session_End(Object sender, EventArgs e)
        {

        }

        protected void Application_End(Object sender, EventArgs e)
        {

        }
    }
}
