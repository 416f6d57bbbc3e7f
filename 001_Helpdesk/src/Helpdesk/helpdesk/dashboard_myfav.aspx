<%@ Page Title="我的收藏" Language="C#" MasterPageFile="dashboard.Master" AutoEventWireup="true" CodeBehind="dashboard_myfav.aspx.cs" Inherits="helpdesk.helpdesk.Dashboard_myfav" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder2" runat="server">
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate>
        <asp:ListView ID="lv_lists" runat="server" DataSourceID="sds">
            <LayoutTemplate>
                <table>
                    <tr><th>问题</th><th>提交人</th><th>收藏时间</th></tr>
                    <tr id="itemPlaceholder" runat="server" />
                </table>
            </LayoutTemplate>
            <ItemTemplate>
                <tr><td><a href='ticket_view.aspx?id=<%# Eval("tid") %>'><%# Eval("favtitle") %></a></td><td><%# Eval("subname") %></td><td><%# Eval("createdate") %></td></tr>
            </ItemTemplate>
            <EmptyDataTemplate>没有收藏</EmptyDataTemplate>
        </asp:ListView>
        <asp:DataPager ID="Pager1" runat="server" PagedControlID="lv_lists" PageSize="20"><Fields><asp:NumericPagerField /></Fields></asp:DataPager>
    </ContentTemplate></asp:UpdatePanel>
    <asp:SqlDataSource ID="sds" runat="server" ConnectionString="<%$ ConnectionStrings:connectionString %>" OnSelecting="sds_Selecting"
        SelectCommand="select id, tid, favtitle, priority, subname, createdate from helpdesk_favourite where uid=@uid order by id desc">
        <SelectParameters><asp:Parameter Name="uid" Type="Int32" /></SelectParameters>
    </asp:SqlDataSource>
</asp:Content>
