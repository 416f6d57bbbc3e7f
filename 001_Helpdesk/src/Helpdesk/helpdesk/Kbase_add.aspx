<%@ Page Title="添加文章" Language="C#" MasterPageFile="kbase.Master" AutoEventWireup="true" CodeBehind="Kbase_add.aspx.cs" Inherits="helpdesk.helpdesk.Kbase_add" %>
<%@ Register Src="HtmlEdit.ascx" TagName="HtmlEdit" TagPrefix="uc" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder2" runat="server">
    <table>
        <tr><td>类别</td><td><asp:DropDownList ID="parentname" runat="server" /></td></tr>
        <tr><td>标题</td><td><asp:TextBox ID="title" runat="server" Columns="60" /></td></tr>
        <tr><td>关键字</td><td><asp:TextBox ID="keyword" runat="server" /></td></tr>
        <tr><td>简介</td><td><asp:TextBox ID="intro" runat="server" TextMode="MultiLine" Columns="60" /></td></tr>
        <tr><td>内容</td><td><uc:HtmlEdit ID="message" runat="server" HtmlModule="multiline" /></td></tr>
        <tr><td></td><td><asp:CheckBox ID="cb_autodownpic" runat="server" Text="下载远程图片" /></td></tr>
    </table>
    <asp:Button ID="btnsubmit" runat="server" Text="保存" OnClick="btnsubmit_Click" />
</asp:Content>
