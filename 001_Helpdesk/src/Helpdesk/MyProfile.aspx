<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="MyProfile.aspx.cs" Inherits="Book.MyProfile" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <meta charset="utf-8" />
    <title>我的资料</title>
    <script type="text/javascript">
        function PickDept(e) {
            var t = e.target || e.srcElement;
            if (t.className == 'menuItem') document.getElementById('<%= department.ClientID %>').value = t.innerText || t.textContent;
        }
        function ResetImg(small, big) {
            document.getElementById('<%= image_small.ClientID %>').value = small;
            document.getElementById('<%= image_big.ClientID %>').value = big;
        }
    </script>
</head>
<body>
    <form id="form1" runat="server">
        <h2>我的资料</h2>
        <table>
            <tr><td>用户名</td><td><asp:TextBox ID="username" runat="server" />
                <asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="username" ErrorMessage="请输入用户名" /></td></tr>
            <tr><td>密码</td><td><asp:TextBox ID="password" runat="server" TextMode="Password" />
（不修改请留空）</td></tr>
            <tr><td>手机</td><td><asp:TextBox ID="mobile" runat="server" /></td></tr>
            <tr><td>邮箱</td><td><asp:TextBox ID="email" runat="server" />
                <asp:RegularExpressionValidator ID="RegularExpressionValidator1" runat="server" ControlToValidate="email" ValidationExpression="\w+([-+.']\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*" ErrorMessage="邮箱格式不正确" /></td></tr>
            <tr><td>部门</td><td><asp:TextBox ID="department" runat="server" /></td></tr>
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
            <tr><td></td><td><asp:CheckBox ID="cb_ismgr" runat="server" Text="经理" Enabled="false" /> <asp:CheckBox ID="cb_issec" runat="server" Text="秘书" Enabled="false" /> <asp:CheckBox ID="cb_isstaff" runat="server" Text="员工" Enabled="false" /></td></tr>
        </table>
        <asp:Button ID="submit" runat="server" Text="保存" OnClick="submit_Click" />
        <a href="helpdesk/default.aspx">返回</a>
    </form>
</body>
</html>
