<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="SurveryNav.ascx.cs" Inherits="helpdesk.helpdesk.SurveryNav" %>
<ul>
    <li class='<%= IsHover(0) %>'><a href="Survery_List.aspx">调查列表</a></li>
    <asp:PlaceHolder ID="PlaceHolder1" runat="server" Visible="false">
        <li class='<%= IsHover(1) %>'><a href="Survery_New.aspx">新建调查</a></li>
        <li class='<%= IsHover(2) %>'><a href="Survey_Mgr.aspx">管理调查</a></li>
    </asp:PlaceHolder>
</ul>
