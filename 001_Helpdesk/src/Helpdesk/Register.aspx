<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Register.aspx.cs" Inherits="Book.Register" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <meta charset="utf-8" />
    <title>用户注册</title>
    <script type="text/javascript">
        function PickDept(e) {
            var t = e.target || e.srcElement;
            if (t.className == 'menuItem') document.getElementById('<%= txt_department.ClientID %>').value = t.innerText || t.textContent;
        }
        function ResetImg(small, big) {
            document.getElementById('<%= image_small.ClientID %>').value = small;
            document.getElementById('<%= image_big.ClientID %>').value = big;
        }
    </script>
</head>
<body>
    <form id="form1" runat="server">
        <h2>用户注册</h2>
        <table>
            <tr><td>用户名</td><td><asp:TextBox ID="username" runat="server" />
                <asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="username" ErrorMessage="请输入用户名" /></td></tr>
            <tr><td>密码</td><td><asp:TextBox ID="password" runat="server" TextMode="Password" />
                <asp:RequiredFieldValidator ID="RequiredFieldValidator3" runat="server" ControlToValidate="password" ErrorMessage="请输入密码" /></td></tr>
            <tr><td>确认密码</td><td><asp:TextBox ID="confirmpassword" runat="server" TextMode="Password" />
                <asp:RequiredFieldValidator ID="RequiredFieldValidator4" runat="server" ControlToValidate="confirmpassword" ErrorMessage="请确认密码" />
                <asp:CompareValidator ID="cv_confirmpassword" runat="server" ControlToValidate="confirmpassword" ControlToCompare="password" ErrorMessage="两次密码不一致" /></td></tr>
            <tr><td>邮箱</td><td><asp:TextBox ID="email" runat="server" />
                <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="email" ErrorMessage="请输入邮箱" />
                <asp:RegularExpressionValidator ID="RegularExpressionValidator1" runat="server" ControlToValidate="email" ValidationExpression="\w+([-+.']\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*" ErrorMessage="邮箱格式不正确" /></td></tr>
            <tr><td>部门</td><td><asp:TextBox ID="txt_department" runat="server" />
                <div onclick="PickDept(event)"><asp:Literal ID="lt_dept" runat="server" /></div></td></tr>
            <tr><td>姓名</td><td><asp:TextBox ID="txt_displayname" runat="server" /></td></tr>
            <tr><td>电话</td><td><asp:TextBox ID="tel" runat="server" /></td></tr>
            <tr><td>传真</td><td><asp:TextBox ID="fax" runat="server" /></td></tr>
            <tr><td>办公室</td><td><asp:TextBox ID="office" runat="server" /></td></tr>
            <tr><td>职位</td><td><asp:TextBox ID="txt_title" runat="server" /></td></tr>
            <tr><td>工号</td><td><asp:TextBox ID="txt_staffcode" runat="server" /></td></tr>
            <tr><td>头像</td><td><asp:TextBox ID="image_small" runat="server" /><asp:TextBox ID="image_big" runat="server" />
                <a href="javascript:void(0)" onclick="window.open('admin/Upload.aspx','upload','width=600,height=500')">上传</a></td></tr>
            <tr><td>性别</td><td><asp:DropDownList ID="ddl_sex" runat="server"><asp:ListItem Value="" Text="" /><asp:ListItem Value="男" Text="男" /><asp:ListItem Value="女" Text="女" /></asp:DropDownList></td></tr>
            <tr><td>简介</td><td><asp:TextBox ID="txt_intro" runat="server" TextMode="MultiLine" /></td></tr>
        </table>
        <asp:Button ID="submit" runat="server" Text="注册" OnClick="submit_Click" />
        <a href="login.aspx">已有账户，登录</a>
    </form>
</body>
</html>
