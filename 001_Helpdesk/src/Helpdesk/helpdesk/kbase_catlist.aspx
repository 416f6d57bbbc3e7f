<%@ Page Title="类别管理" Language="C#" MasterPageFile="kbase.Master" AutoEventWireup="true" CodeBehind="kbase_catlist.aspx.cs" Inherits="helpdesk.helpdesk.Kbase_catlist" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder2" runat="server">
    <asp:TreeView ID="TreeView1" runat="server" ExpandDepth="-1" />
</asp:Content>
