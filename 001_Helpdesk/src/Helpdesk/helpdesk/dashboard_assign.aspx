<%@ Page Title="分配" Language="C#" MasterPageFile="dashboard.Master" AutoEventWireup="true" CodeBehind="dashboard_assign.aspx.cs" Inherits="helpdesk.helpdesk.Dashboard_assign" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder2" runat="server">
    <script type="text/javascript">
        function SetIds() {
            var ids = [], boxes = document.getElementsByName('cb_id');
            for (var i = 0; i < boxes.length; i++) if (boxes[i].checked) ids.push(boxes[i].value);
            document.getElementsByName('hf_ids')[0].value = ids.join(',');
            return true;
        }
    </script>
    <input type="hidden" name="hf_ids" />
    <asp:LinkButton ID="btn_open" runat="server" Text="标为已读" CommandArgument="read" OnClick="btnreadunread_Click" OnClientClick="return SetIds();" />
    <asp:LinkButton ID="btnclose" runat="server" Text="标为未读" CommandArgument="unread" OnClick="btnreadunread_Click" OnClientClick="return SetIds();" />
    <asp:Button ID="btndelete" runat="server" Text="删除" OnClick="btndelete_Click" OnClientClick="SetIds(); return confirm('确定删除吗?');" />
    <asp:ListView ID="lv_lists" runat="server" OnPagePropertiesChanging="lv_lists_PagePropertiesChanging">
        <LayoutTemplate>
            <table>
                <tr><th></th><th>问题</th><th>提交人</th><th>分配人</th></tr>
                <tr id="itemPlaceholder" runat="server" />
            </table>
        </LayoutTemplate>
        <ItemTemplate>
            <tr class='<%# isbold(Eval("isread")) %>'>
                <td><input type="checkbox" name="cb_id" value='<%# Eval("id") %>' /></td>
                <td><a href='ticket_view.aspx?id=<%# Eval("tid") %>'><%# Eval("title") %></a></td>
                <td><%# Eval("username") %></td>
                <td><%# Eval("opname") %></td>
            </tr>
        </ItemTemplate>
        <EmptyDataTemplate>没有分配</EmptyDataTemplate>
    </asp:ListView>
    <asp:DataPager ID="Pager" runat="server" PagedControlID="lv_lists" PageSize="20"><Fields><asp:NumericPagerField /></Fields></asp:DataPager>
</asp:Content>
