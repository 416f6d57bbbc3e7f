<%@ Page Title="Exchange邮件设置" Language="C#" MasterPageFile="Admin.Master" AutoEventWireup="true" CodeBehind="Config_Email_EWS.aspx.cs" Inherits="Appform.Admin.Config_Email_EWS" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <table>
        <tr><td></td><td><asp:CheckBox ID="cb_issendmail" runat="server" Text="发送邮件" /></td></tr>
        <tr><td>用户名</td><td><asp:TextBox ID="txt_ews_username" runat="server" /></td></tr>
        <tr><td>密码</td><td><asp:TextBox ID="txt_ews_password" runat="server" /></td></tr>
        <tr><td>域</td><td><asp:TextBox ID="txt_ews_domain" runat="server" /></td></tr>
        <tr><td>发件地址</td><td><asp:TextBox ID="txt_ews_mail" runat="server" /></td></tr>
        <tr><td>组织者</td><td><asp:TextBox ID="txt_organizer" runat="server" /></td></tr>
        <tr><td>Exchange版本</td><td><asp:DropDownList ID="ddl_ews_exchangeversion" runat="server">
            <asp:ListItem Value="Exchange2007_SP1" /><asp:ListItem Value="Exchange2010" /><asp:ListItem Value="Exchange2010_SP1" /><asp:ListItem Value="Exchange2010_SP2" /><asp:ListItem Value="Exchange2013" />
        </asp:DropDownList></td></tr>
        <tr><td>EWS地址</td><td><asp:TextBox ID="txt_ews_exchangewebservice" runat="server" Columns="50" /></td></tr>
    </table>
    <asp:Button ID="Button1" runat="server" Text="保存" OnClick="Button1_Click" />
    <p>测试收件人 <asp:TextBox ID="txt_text" runat="server" /> <asp:Button ID="btn_test" runat="server" Text="发送测试邮件" OnClick="btn_test_Click" /></p>
</asp:Content>
