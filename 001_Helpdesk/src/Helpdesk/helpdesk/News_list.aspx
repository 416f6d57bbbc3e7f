<%@ Page Title="新闻" Language="C#" MasterPageFile="News.master" AutoEventWireup="true" CodeBehind="News_list.aspx.cs" Inherits="helpdesk.helpdesk.News_list" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder2" runat="server">
    <asp:DataList ID="ds_searchresult" runat="server" DataSourceID="SqlDataSource1">
        <ItemTemplate><a href='News_view.aspx?id=<%# Eval("id") %>'><%# Eval("title") %></a><%# Eval("istop").ToString() == "1" ? " [置顶]" : "" %> <%# Eval("createdate") %></ItemTemplate>
    </asp:DataList>
    <asp:SqlDataSource ID="SqlDataSource1" runat="server" ConnectionString="<%$ ConnectionStrings:connectionString %>"
        SelectCommand="select id, title, istop, createdate from helpdesk_news where (@catid='0' or catid=@catid) order by istop desc, id desc">
        <SelectParameters><asp:QueryStringParameter Name="catid" QueryStringField="catid" DefaultValue="0" Type="String" /></SelectParameters>
    </asp:SqlDataSource>
</asp:Content>
