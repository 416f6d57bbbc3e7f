<%@ Page Title="我的问题" Language="C#" MasterPageFile="Ticket.Master" AutoEventWireup="true" CodeBehind="Ticket_My.aspx.cs" Inherits="helpdesk.helpdesk.Ticket_My" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder2" runat="server">
    <script type="text/javascript">
        function SetIds() {
            var ids = [], boxes = document.getElementsByName('cb_id');
            for (var i = 0; i < boxes.length; i++) if (boxes[i].checked) ids.push(boxes[i].value);
            document.getElementsByName('hf_ids')[0].value = ids.join(',');
            return ids.length > 0 && confirm('确定删除选中的问题吗?');
        }
        function Rate(id) { window.open('DF_ticket.aspx?tid=' + id, 'rate', 'width=500,height=400'); }
    </script>
    <input type="hidden" name="hf_ids" />
    <asp:UpdatePanel ID="UpdatePanel1" runat="server">
        <ContentTemplate>
            <asp:Button ID="btn_batdel" runat="server" Text="删除选中" OnClick="btn_batdel_Click" OnClientClick="return SetIds();" />
            <asp:Label ID="lbl_tip" runat="server" />
            <asp:ListView ID="lv_lists" runat="server" OnPagePropertiesChanging="lv_lists_PagePropertiesChanging">
                <LayoutTemplate>
                    <table>
                        <tr><th></th><th>编号</th><th>标题</th><th>优先级</th><th>状态</th><th>提交时间</th><th>最后处理</th><th>评价</th></tr>
                        <tr id="itemPlaceholder" runat="server" />
                    </table>
                </LayoutTemplate>
                <ItemTemplate>
                    <tr>
                        <td><input type="checkbox" name="cb_id" value='<%# Eval("id") %>' /></td>
                        <td><%# Eval("id") %></td>
                        <td><a href='ticket_view.aspx?id=<%# Eval("id") %>'><%# Eval("title") %></a><%# Eval("isclose").ToString() == "1" ? " (已关闭)" : "" %></td>
                        <td style='color:<%# Eval("priocolor") %>'><%# Eval("priority") %></td>
                        <td style='color:<%# Eval("statuscolor") %>'><%# Eval("status") %></td>
                        <td><%# formatDt(Eval("createdate")) %></td>
                        <td><%# formatDt(Eval("handledate")) %> <%# Eval("handleby") %></td>
                        <td><%# enableRate && Eval("isclose").ToString() == "1" && Eval("ispoint").ToString() == "0" ? "<a id='_img_" + Eval("id") + "' href='javascript:Rate(" + Eval("id") + ")'>评价</a>" : "" %></td>
                    </tr>
                </ItemTemplate>
                <EmptyDataTemplate>没有问题</EmptyDataTemplate>
            </asp:ListView>
            <asp:DataPager ID="DataPager1" runat="server" PagedControlID="lv_lists" PageSize="20">
                <Fields><asp:NumericPagerField /></Fields>
            </asp:DataPager>
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
