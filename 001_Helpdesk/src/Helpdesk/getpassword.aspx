<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="getpassword.aspx.cs" Inherits="Worklog.getpassword" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>找回密码</title></head>
<body>
    <form id="form1" runat="server">
        您的邮箱 <asp:TextBox ID="myemail" runat="server" />
        <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="myemail" ErrorMessage="*" ForeColor="Red" Display="Dynamic" />
        <asp:RegularExpressionValidator ID="RegularExpressionValidator1" runat="server" ControlToValidate="myemail" ErrorMessage="邮箱格式不正确" ForeColor="Red" Display="Dynamic" ValidationExpression="\w+([-+.']\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*" />
        <asp:Button ID="btn_getpassword" runat="server" Text="发送账户" OnClick="btn_getpassword_Click" />
        <p><a href="login.aspx">返回登录</a></p>
    </form>
</body>
</html>
