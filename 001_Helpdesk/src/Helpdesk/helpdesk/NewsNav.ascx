<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="NewsNav.ascx.cs" Inherits="helpdesk.helpdesk.NewsNav" %>
<ul>
    <li class='<%= IsCurrent(_currentcatid, "0") %>'><a href="News_list.aspx">全部新闻</a></li>
    <asp:Repeater ID="rpt_news_nav" runat="server">
        <ItemTemplate><li class='<%# IsCurrent(_currentcatid, Eval("id")) %>'><a href='News_list.aspx?catid=<%# Eval("id") %>'><%# Eval("catname") %></a></li></ItemTemplate>
    </asp:Repeater>
</ul>
<asp:PlaceHolder ID="PlaceHolder1" runat="server" Visible="false">
    <ul>
        <li class='<%= IsHover(97) %>'><a href="News_addNews.aspx">发布新闻</a></li>
        <li class='<%= IsHover(98) %>'><a href="News_mgr.aspx">新闻管理</a></li>
        <li class='<%= IsHover(99) %>'><a href="News_Cat.aspx">新闻类别</a></li>
    </ul>
</asp:PlaceHolder>
