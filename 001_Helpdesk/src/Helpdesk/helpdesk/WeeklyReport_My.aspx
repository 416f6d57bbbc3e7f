<%@ Page Title="我的报告" Language="C#" MasterPageFile="WeeklyReport.Master" AutoEventWireup="true" CodeBehind="WeeklyReport_My.aspx.cs" Inherits="helpdesk.helpdesk.WeeklyReport_My" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder2" runat="server">
    <script type="text/javascript">
        function Del(id) { if (!confirm('确定删除吗?')) return; var x = new XMLHttpRequest(); x.open('GET', 'ajax_delete.aspx?ids=' + id, true); x.onload = function () { location.href = location.href; }; x.send(); }
    </script>
    <asp:ListView ID="ListView1" runat="server" DataSourceID="SqlDataSource1">
        <LayoutTemplate><table><tr><th>主题</th><th>类型</th><th>时间</th><th></th></tr><tr id="itemPlaceholder" runat="server" /></table></LayoutTemplate>
        <ItemTemplate>
            <tr><td><a href='WeeklyReport_Detail.aspx?id=<%# Eval("id") %>'><%# Eval("subject") %></a></td><td><%# Eval("types") %></td><td><%# Eval("createdate") %></td>
                <td><a href='weeklyreport_edit.aspx?id=<%# Eval("id") %>'>编辑</a> <a href='weeklyreport_export.aspx?id=<%# Eval("id") %>'>导出</a> <a href="javascript:Del(<%# Eval("id") %>)">删除</a></td></tr>
        </ItemTemplate>
        <EmptyDataTemplate>没有报告</EmptyDataTemplate>
    </asp:ListView>
    <asp:SqlDataSource ID="SqlDataSource1" runat="server" ConnectionString="<%$ ConnectionStrings:connectionString %>" />
</asp:Content>
