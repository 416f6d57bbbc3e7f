<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Users_EditUser.aspx.cs" Inherits="Dotnet.Admin.Users_EditUser" %>
<!DOCTYPE html>
<html>
<head runat="server" id="Head1"><meta charset="utf-8" /><title>编辑用户</title></head>
<body>
<script type="text/javascript">function ResetImg(small, big) { document.getElementById('image_small').value = small; document.getElementById('image_big').value = big; }</script>
<form id="form1" runat="server">
    <table>
        <tr><td>用户名</td><td><asp:TextBox ID="username" runat="server" /><asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="username" ErrorMessage="*" /></td></tr>
        <asp:PlaceHolder ID="pl_pwd" runat="server"><tr><td>密码</td><td><asp:TextBox ID="password" runat="server" TextMode="Password" /><asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="password" ErrorMessage="*" /></td></tr></asp:PlaceHolder>
        <tr><td>头像</td><td><asp:TextBox ID="image_small" runat="server" ClientIDMode="Static" /><asp:TextBox ID="image_big" runat="server" ClientIDMode="Static" /> <a href="javascript:void(0)" onclick="window.open('Upload.aspx','upload','width=600,height=500')">上传</a></td></tr>
        <tr><td>邮箱</td><td><asp:TextBox ID="email" runat="server" /></td></tr>
        <tr><td>部门</td><td><asp:TextBox ID="department" runat="server" /></td></tr>
        <tr><td>姓名</td><td><asp:TextBox ID="displayname" runat="server" /></td></tr>
        <tr><td>电话</td><td><asp:TextBox ID="tel" runat="server" /></td></tr>
        <tr><td>办公室</td><td><asp:TextBox ID="office" runat="server" /></td></tr>
        <tr><td>职位</td><td><asp:TextBox ID="title" runat="server" /></td></tr>
        <tr><td>手机</td><td><asp:TextBox ID="mobile" runat="server" /></td></tr>
        <tr><td>工号</td><td><asp:TextBox ID="staffcode" runat="server" /></td></tr>
        <tr><td>性别</td><td><asp:DropDownList ID="sex" runat="server"><asp:ListItem Value="" Text="" /><asp:ListItem Value="男" Text="男" /><asp:ListItem Value="女" Text="女" /></asp:DropDownList></td></tr>
        <tr><td>传真</td><td><asp:TextBox ID="fax" runat="server" /></td></tr>
        <tr><td>简介</td><td><asp:TextBox ID="intro" runat="server" TextMode="MultiLine" /></td></tr>
        <tr><td></td><td><asp:CheckBox ID="ismgr" runat="server" Text="经理" /> <asp:CheckBox ID="issec" runat="server" Text="秘书" /> <asp:CheckBox ID="isstaff" runat="server" Text="员工" /></td></tr>
    </table>
    <asp:Button ID="update" runat="server" Text="更新" OnClick="update_Click" />
    <asp:Button ID="add" runat="server" Text="添加" OnClick="add_Click" />
    <asp:Button ID="del" runat="server" Text="删除" OnClick="del_Click" OnClientClick="return confirm('确定删除吗?');" />
    <a href="Userlists.aspx">返回用户列表</a>
</form>
</body>
</html>
