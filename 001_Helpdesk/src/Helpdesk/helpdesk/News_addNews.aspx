<%@ Page Title="发布新闻" Language="C#" MasterPageFile="News.master" AutoEventWireup="true" CodeBehind="News_addNews.aspx.cs" Inherits="helpdesk.helpdesk.News_addNews" %>
<%@ Register Src="HtmlEdit.ascx" TagName="HtmlEdit" TagPrefix="uc" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder2" runat="server">
    <table>
        <tr><td>标题</td><td><asp:TextBox ID="txt_title" runat="server" Columns="60" /></td></tr>
        <tr><td>类别</td><td><asp:DropDownList ID="ddl_newscat" runat="server" /></td></tr>
        <tr><td>置顶</td><td><asp:DropDownList ID="ddl_top" runat="server"><asp:ListItem Value="0" Text="否" /><asp:ListItem Value="1" Text="是" /></asp:DropDownList></td></tr>
        <tr><td>内容</td><td><uc:HtmlEdit ID="txt_message" runat="server" HtmlModule="multiline" /></td></tr>
        <tr><td></td><td><asp:CheckBox ID="cb_autodownpic" runat="server" Text="下载远程图片" /></td></tr>
    </table>
    <asp:Button ID="btnsubmit" runat="server" Text="保存" OnClick="btnsubmit_Click" />
</asp:Content>
