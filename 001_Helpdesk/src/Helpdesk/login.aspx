<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="login.aspx.cs" Inherits="Helpdesk.Login" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <meta charset="utf-8" />
    <title>用户登录</title>
</head>
<body>
    <form id="form1" runat="server">
        <h2>IT服务台 用户登录</h2>
        <p>用户名：<asp:TextBox ID="txt_username" runat="server" />
            <asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="txt_username" ErrorMessage="请输入用户名" /></p>
        <p>密　码：<asp:TextBox ID="txt_pwd" runat="server" TextMode="Password" />
            <asp:RequiredFieldValidator ID="RequiredFieldValidator3" runat="server" ControlToValidate="txt_pwd" ErrorMessage="请输入密码" /></p>
        <p><asp:Button ID="Button1" runat="server" Text="登录" OnClick="Button1_Click" />
            <a href="Register.aspx">注册</a> <a href="getpassword.aspx">忘记密码</a></p>
    </form>
</body>
</html>
