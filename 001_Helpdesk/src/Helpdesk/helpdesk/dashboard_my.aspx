<%@ Page Title="服务台" Language="C#" MasterPageFile="dashboard.Master" AutoEventWireup="true" CodeBehind="dashboard_my.aspx.cs" Inherits="helpdesk.helpdesk.Dashboard_My" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder2" runat="server">
    <script type="text/javascript">
        function SetIds() {
            var ids = [], boxes = document.getElementsByName('cb_id');
            for (var i = 0; i < boxes.length; i++) if (boxes[i].checked) ids.push(boxes[i].value);
            document.getElementsByName('hf_ids')[0].value = ids.join(',');
            return true;
        }
        function InitClick() { var all = document.getElementById('cb_all'); if (all) all.checked = false; }
        function CheckAll(c) { var boxes = document.getElementsByName('cb_id'); for (var i = 0; i < boxes.length; i++) boxes[i].checked = c.checked; }
    </script>
    <input type="hidden" name="hf_ids" />
    <asp:UpdatePanel ID="UpdatePanel2" runat="server"><ContentTemplate>
        编号 <asp:TextBox ID="txt_tickid" runat="server" Columns="5" />
        用户 <asp:TextBox ID="txt_username" runat="server" Columns="8" />
        关键字 <asp:TextBox ID="txt_key" runat="server" Columns="10" />
        <asp:DropDownList ID="ddl_status" runat="server" AppendDataBoundItems="true" AutoPostBack="true" OnSelectedIndexChanged="search"><asp:ListItem Value="" Text="状态" /></asp:DropDownList>
        <asp:DropDownList ID="ddl_priority" runat="server" AppendDataBoundItems="true" AutoPostBack="true" OnSelectedIndexChanged="search"><asp:ListItem Value="" Text="优先级" /></asp:DropDownList>
        <asp:DropDownList ID="ddl_isclose" runat="server" AutoPostBack="true" OnSelectedIndexChanged="search"><asp:ListItem Value="" Text="全部" /><asp:ListItem Value="0" Text="未关闭" /><asp:ListItem Value="1" Text="已关闭" /></asp:DropDownList>
        <asp:DropDownList ID="ddl_cat1id" runat="server" AppendDataBoundItems="true" AutoPostBack="true" OnSelectedIndexChanged="search"><asp:ListItem Value="" Text="分类" /></asp:DropDownList>
        <asp:Button ID="Button1" runat="server" Text="查找" OnClick="btn_search_Click" />
    </ContentTemplate></asp:UpdatePanel>
    <asp:UpdatePanel ID="UpdatePanel3" runat="server"><ContentTemplate>
        <asp:LinkButton ID="lb_del" runat="server" Text="删除" OnClick="btndelete_Click" OnClientClick="SetIds(); return confirm('确定删除吗?');" />
        <asp:LinkButton ID="lb_solved_close" runat="server" Text="解决并关闭" OnClick="lb_solved_close_Click" OnClientClick="return SetIds();" />
        <asp:LinkButton ID="lb_close" runat="server" Text="关闭" CommandArgument="close" OnClick="btnopenclose_Click" OnClientClick="return SetIds();" />
        <asp:LinkButton ID="lbl_open" runat="server" Text="开启" CommandArgument="open" OnClick="btnopenclose_Click" OnClientClick="return SetIds();" />
        | 状态: <asp:LinkButton ID="lb_process_solved" runat="server" Text="solved" CommandArgument="solved" OnClick="lb_process_click" OnClientClick="return SetIds();" />
        <asp:LinkButton ID="lb_process_unsolved" runat="server" Text="unsolved" CommandArgument="unsolved" OnClick="lb_process_click" OnClientClick="return SetIds();" />
        <asp:LinkButton ID="lb_process_pending" runat="server" Text="pending" CommandArgument="pending" OnClick="lb_process_click" OnClientClick="return SetIds();" />
        | 优先级: <asp:LinkButton ID="lb_priority_low" runat="server" Text="low" CommandArgument="low" OnClick="lb_priority_click" OnClientClick="return SetIds();" />
        <asp:LinkButton ID="lb_priority_medium" runat="server" Text="medium" CommandArgument="medium" OnClick="lb_priority_click" OnClientClick="return SetIds();" />
        <asp:LinkButton ID="lb_priority_high" runat="server" Text="high" CommandArgument="high" OnClick="lb_priority_click" OnClientClick="return SetIds();" />
        <asp:LinkButton ID="lb_priority_critical" runat="server" Text="critical" CommandArgument="critical" OnClick="lb_priority_click" OnClientClick="return SetIds();" />
        | <asp:LinkButton ID="lb_favourite" runat="server" Text="收藏" OnClick="btn_favourite_click" OnClientClick="return SetIds();" />
    </ContentTemplate></asp:UpdatePanel>
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate>
        <asp:ListView ID="lv_lists" runat="server" OnPagePropertiesChanging="lv_lists_PagePropertiesChanging">
            <LayoutTemplate>
                <table>
                    <tr><th><input type="checkbox" id="cb_all" onclick="CheckAll(this)" /></th><th>编号</th><th>标题</th><th>优先级</th><th>状态</th><th>提交人</th><th>提交时间</th><th>处理人</th><th>工时</th></tr>
                    <tr id="itemPlaceholder" runat="server" />
                </table>
            </LayoutTemplate>
            <ItemTemplate>
                <tr class='<%# isbold(Eval("assignuid"), Eval("isclose")) %>'>
                    <td><input type="checkbox" name="cb_id" value='<%# Eval("id") %>' /></td>
                    <td><%# Eval("id") %></td>
                    <td><a href='ticket_view.aspx?id=<%# Eval("id") %>'><%# Eval("title") %></a> <%# isvisible(Eval("status"), Eval("isclose"), Eval("sladate")) %><%# isWaitSupport(Eval("uid"), Eval("handleid"), Eval("isclose"), Eval("status")) %></td>
                    <td><%# Eval("priority") %></td>
                    <td><%# Eval("status") %><%# Eval("isclose").ToString() == "1" ? " (已关闭)" : "" %></td>
                    <td><%# Eval("username") %></td>
                    <td><%# Eval("createdate") %></td>
                    <td><%# Eval("handleby") %> <span title='<%# Eval("usernames") %>'></span></td>
                    <td><%# GetHour(Eval("hour")) %><%# enableRate && Eval("ispoint").ToString() != "0" ? " ★" + Eval("ispoint") : "" %></td>
                </tr>
            </ItemTemplate>
            <EmptyDataTemplate>没有问题</EmptyDataTemplate>
        </asp:ListView>
        <asp:DataPager ID="DataPager1" runat="server" PagedControlID="lv_lists" PageSize="20"><Fields><asp:NumericPagerField /></Fields></asp:DataPager>
    </ContentTemplate></asp:UpdatePanel>
</asp:Content>
