<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="KBaseNav.ascx.cs" Inherits="helpdesk.helpdesk.KBaseNav" %>
<asp:Literal ID="lt_tree" runat="server" />
<asp:PlaceHolder ID="PlaceHolder1" runat="server" Visible="false">
    <ul>
        <li class='<%= IsHover(1) %>'><a href="Kbase_add.aspx">添加文章</a></li>
        <li class='<%= IsHover(2) %>'><a href="kbase_mgr.aspx">文章管理</a></li>
        <li class='<%= IsHover(3) %>'><a href="kbase_category.aspx">添加类别</a></li>
        <li class='<%= IsHover(4) %>'><a href="kbase_catlist.aspx">类别管理</a></li>
    </ul>
</asp:PlaceHolder>
