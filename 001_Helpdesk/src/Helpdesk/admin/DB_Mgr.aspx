<%@ Page Title="数据库管理" Language="C#" MasterPageFile="Admin.Master" AutoEventWireup="true" CodeBehind="DB_Mgr.aspx.cs" Inherits="Vote.Admin.DB_Mgr" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:ListBox ID="lb_lists" runat="server" AutoPostBack="true" OnSelectedIndexChanged="lb_lists_SelectedIndexChanged" Rows="15" />
    <p><asp:TextBox ID="txt_sql" runat="server" TextMode="MultiLine" Columns="80" Rows="4" /> <asp:Button ID="btn_exe" runat="server" Text="执行" OnClick="btn_exe_Click" /></p>
    <asp:GridView ID="GridView1" runat="server" AllowPaging="true" PageSize="20" AutoGenerateColumns="true" OnPageIndexChanging="GridView1_PageIndexChanging" OnRowDeleting="GridView1_RowDeleting" />
</asp:Content>
