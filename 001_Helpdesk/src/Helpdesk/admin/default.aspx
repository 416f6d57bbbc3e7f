<%@ Page Title="管理首页" Language="C#" MasterPageFile="Admin.Master" AutoEventWireup="true" CodeBehind="default.aspx.cs" Inherits="Helpdesk.Admin.Default" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <p>版本：<asp:Label ID="lt_copyright" runat="server" /></p>
    <p>站点路径：<asp:Label ID="lb_path" runat="server" /></p>
</asp:Content>
