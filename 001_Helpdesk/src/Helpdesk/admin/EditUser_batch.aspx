<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="EditUser_batch.aspx.cs" Inherits="Vote.Admin.EditUser_batch" %>
<!DOCTYPE html>
<html>
<head runat="server" id="Head1"><meta charset="utf-8" /><title>批量编辑用户</title></head>
<body>
<script type="text/javascript">function ResetImg(small, big) { document.getElementById('image_small').value = small; document.getElementById('image_big').value = big; }</script>
<form id="form1" runat="server">
    <p>为选中的用户统一修改以下信息（留空的不修改）</p>
    <table>
        <tr><td>用户名</td><td><asp:TextBox ID="username" runat="server" Enabled="false" /></td></tr>
        <tr><td>密码</td><td><asp:TextBox ID="password" runat="server" TextMode="Password" /> 确认 <asp:TextBox ID="confirmpassword" runat="server" TextMode="Password" /></td></tr>
        <tr><td>邮箱</td><td><asp:TextBox ID="email" runat="server" /></td></tr>
        <tr><td>部门</td><td><asp:TextBox ID="txt_department" runat="server" /><ul><asp:Literal ID="lt_dept" runat="server" /></ul></td></tr>
        <tr><td>姓名</td><td><asp:TextBox ID="txt_displayname" runat="server" /></td></tr>
        <tr><td>电话</td><td><asp:TextBox ID="tel" runat="server" /></td></tr>
        <tr><td>传真</td><td><asp:TextBox ID="fax" runat="server" /></td></tr>
        <tr><td>办公室</td><td><asp:TextBox ID="office" runat="server" /></td></tr>
        <tr><td>职位</td><td><asp:TextBox ID="txt_title" runat="server" /></td></tr>
        <tr><td>工号</td><td><asp:TextBox ID="txt_staffcode" runat="server" /></td></tr>
        <tr><td>头像</td><td><asp:TextBox ID="image_small" runat="server" ClientIDMode="Static" /><asp:TextBox ID="image_big" runat="server" ClientIDMode="Static" /></td></tr>
    </table>
    <asp:Button ID="update" runat="server" Text="更新" OnClick="update_Click" />
</form>
</body>
</html>
