/*
 * Lists the signed-in user's own tickets and lets them delete several at once. Page_Load decides
 * whether deleting is allowed, sends users without an id to login, and highlights the TicketNav
 * tab that matches the processstatus and isclose query values. Bind uses the same two values to
 * pick which TicketsHelper query fills lv_lists. It runs in PreRender on the first request and
 * again on paging. btn_batdel_Click turns the posted id list into integers, deletes only rows
 * owned by uid, clears a session entry, logs and refreshes.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Helpdesk.BLL;

namespace helpdesk.helpdesk
{
public partial class Ticket_My : System.Web.UI.Page
{
    public int uid = 0;
    public string username = "";
    public bool enableRate = false;
    /// <summary>
    /// 用户是否可删除自己问题
    /// </summary>
    public bool canDeleteTicket = false;


    protected void Page_Load(object sender, EventArgs e)
    {
        // Rating is enabled only when the config value is exactly "1".
        enableRate = (Helper.GetWebconfig("enablerate").ToString() == "1" ? true : false);
      
        // Deleting is allowed when the global setting permits it or the user has the Supporter
        // role.
        if (Helpdesk.BLL.HelpdeskHelper.canDeleteTicket())
        {
            canDeleteTicket = true;
        }
        else
        {
            if (UserHelper.IsInAnyRoles(Helpdesk.BLL.HelpdeskConst.Supporter))
            {
                canDeleteTicket = true;
            }
            else
            {
                canDeleteTicket = false;
            }
        }
        // The button is disabled with a notice; the click handler checks the same flag again.
        if (!canDeleteTicket) { this.btn_batdel.Enabled = false; this.lbl_tip.Text = "（管理员已禁止用户删除自己问题功能，如需删除请联系管理员。）"; }
        uid =UserHelper.GetUserId;
        username =UserHelper.GetUserName;

        if (uid <= 0)
        {
            // Response.Redirect(url) ends the response, so nothing below runs for a user without
            // an id.
            Response.Redirect("../login.aspx");
        }

        ContentPlaceHolder cp = (ContentPlaceHolder)(Master.Master.FindControl("ContentPlaceHolder1"));
        TicketNav tic = (TicketNav)(cp.FindControl("Ticket1"));

        string processStatus = Request.QueryString["processstatus"] ?? "";
        string CloseStatus = Request.QueryString["isclose"] ?? "";

        // Tab 0 is used when neither value is given. Both switches run in order, so isclose wins:
        // processstatus=solved&isclose=1 selects tab 5. Unknown values leave the tab unchanged.
        if (processStatus + CloseStatus == "")
        {
            tic.CurrentIndex = 0;
        }
        else
        {
            switch (processStatus)
            {
                case "unsolved":
                    tic.CurrentIndex = 2;
                    break;
                case "solved":
                    tic.CurrentIndex = 3;
                    break;
                case "pending":
                    tic.CurrentIndex = 4;
                    break;
            }
            switch (CloseStatus)
            {
                case "1":
                    tic.CurrentIndex = 5;
                    break;
                case "0":
                    tic.CurrentIndex = 6;
                    break;
            }
        }


    }
    /// <summary>
    /// 格式化时间
    /// </summary>
    /// <param name="t"></param>
    /// <returns></returns>
    public string formatDt(object t)
    {
        // Empty and DBNull values give ""; others are shown to the minute.
        if (t.ToString() == "") return "";
        return DateTime.Parse(t.ToString()).ToString("yyyy-MM-dd HH:mm");
    }
    protected void Page_PreRender(object sender, EventArgs e)
    {
        // Binds only on the first request; postbacks rebind through the paging handler.
        if (this.Page.IsPostBack == false)
        {
            Bind();
        }

    }

    public void Bind()
    {
        string processStatus = Request.QueryString["processstatus"] ?? "";
        string CloseStatus = Request.QueryString["isclose"] ?? "";
        DataSet ds = new DataSet();

        // Same precedence as the tabs: an isclose query replaces a processstatus result, and
        // unknown values leave the empty DataSet, so no rows bind.
        if (processStatus + CloseStatus == "")
        {
            ds = TicketsHelper.GetTicketByuid(uid);
        }
        else
        {
            switch (processStatus)
            {
                case "unsolved":

                    ds = TicketsHelper.GetTicketByProcessStatus(TicketProcessStatus.unsolved, uid);
                    break;
                case "solved":

                    ds = TicketsHelper.GetTicketByProcessStatus(TicketProcessStatus.solved, uid);
                    break;
                case "pending":

                    ds = TicketsHelper.GetTicketByProcessStatus(TicketProcessStatus.pending, uid);
                    break;
            }
            switch (CloseStatus)
            {
                case "1":
                    ds = TicketsHelper.GetTicketByCloseStatus(TicketStatus.Close, uid);
                    break;
                case "0":
                    ds = TicketsHelper.GetTicketByCloseStatus(TicketStatus.Open, uid);
                    break;
            }
        }
        this.lv_lists.DataSource = ds;
        this.lv_lists.DataBind();
    }

    protected void btn_batdel_Click(object sender, EventArgs e)
    {
        if (!canDeleteTicket) { Helper.Result(this, "很遗憾，系统管理员禁止用户自己删除问题，请联系管理员删除"); return; }
        string strSql = "";
        // A missing hf_ids is null and passes this check, but the ?? below turns it into an empty
        // list.
        string lst_del = Request["hf_ids"];
        if (lst_del == "") { return; }

        List<string> ids = new List<string>();
        foreach (string part in (lst_del ?? "").Split(','))
        {
            int n;
            // Non-numeric parts are dropped and numbers re-serialized, so "3, x,12" becomes "3,12"
            // and only digits and commas reach the SQL.
            if (int.TryParse(part.Trim(), out n)) { ids.Add(n.ToString()); }
        }
        if (ids.Count == 0) { return; }
        lst_del = string.Join(",", ids);

        // 删除
        strSql = " delete from helpdesk_lists where id in ( " + lst_del + " ) and uid=" + uid + " ; ";



        if (strSql != "")
        {
            DBHelper.Instance.ExeNonquery(strSql);

            // 清除session
            Session["myticket"] = null;

            // 添加日志
            TicketsLog.InsertLogs(lst_del, "删除了Ticket");

            Helper.ResultRefresh(this, "操作成功");
        }
    }

    protected void lv_lists_PagePropertiesChanging(object sender, PagePropertiesChangingEventArgs e)
    {

        // The pager's start row is set before Bind so the new page is used; false means the pager
        // does not rebind on its own.
        DataPager1.SetPageProperties(e.StartRowIndex, e.MaximumRows, false);
        Bind();

    }
}
}
