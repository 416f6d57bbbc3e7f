<%@ Page Title="邮件设置" Language="C#" MasterPageFile="Admin.Master" AutoEventWireup="true" CodeBehind="Config_Email.aspx.cs" Inherits="Helpdesk.Admin.Config_Email" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <table>
        <tr><td></td><td><asp:CheckBox ID="cb_issendmail" runat="server" Text="发送邮件" /></td></tr>
        <tr><td>用户名</td><td><asp:TextBox ID="txt_username" runat="server" /></td></tr>
        <tr><td>密码</td><td><asp:TextBox ID="txt_pwd" runat="server" /></td></tr>
        <tr><td>SMTP服务器</td><td><asp:TextBox ID="txt_smtp" runat="server" /></td></tr>
        <tr><td>发件地址</td><td><asp:TextBox ID="txt_mail" runat="server" /></td></tr>
        <tr><td>发件人名称</td><td><asp:TextBox ID="txt_friendlyname" runat="server" /></td></tr>
        <tr><td>端口</td><td><asp:TextBox ID="txt_port" runat="server" /></td></tr>
        <tr><td></td><td><asp:CheckBox ID="cb_isssl" runat="server" Text="SSL" /></td></tr>
        <tr><td>组织者</td><td><asp:TextBox ID="txt_organizer" runat="server" /></td></tr>
    </table>
    <asp:Button ID="save" runat="server" Text="保存" OnClick="save_Click" />
    <p>测试收件人 <asp:TextBox ID="txt_testemail" runat="server" /> <asp:Button ID="test" runat="server" Text="发送测试邮件" OnClick="test_Click" /></p>
</asp:Content>
