<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="user.aspx.cs" Inherits="Helpdesk.helpdesk.user" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>用户资料</title></head>
<body>
    <form id="form1" runat="server">
        <asp:Image ID="img_avtor" runat="server" Width="100" />
        <table>
            <tr><td>用户名</td><td><asp:TextBox ID="username" runat="server" ReadOnly="true" /><asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="username" Enabled="false" /></td></tr>
            <tr><td>密码</td><td><asp:TextBox ID="password" runat="server" ReadOnly="true" TextMode="Password" /></td></tr>
            <tr><td>邮箱</td><td><asp:TextBox ID="email" runat="server" ReadOnly="true" /></td></tr>
            <tr><td>部门</td><td><asp:TextBox ID="txt_department" runat="server" ReadOnly="true" /><asp:Literal ID="lt_dept" runat="server" /></td></tr>
            <tr><td>姓名</td><td><asp:TextBox ID="txt_displayname" runat="server" ReadOnly="true" /></td></tr>
            <tr><td>电话</td><td><asp:TextBox ID="tel" runat="server" ReadOnly="true" /></td></tr>
            <tr><td>办公室</td><td><asp:TextBox ID="office" runat="server" ReadOnly="true" /></td></tr>
            <tr><td>职位</td><td><asp:TextBox ID="txt_title" runat="server" ReadOnly="true" /></td></tr>
            <tr><td>传真</td><td><asp:TextBox ID="fax" runat="server" ReadOnly="true" /></td></tr>
            <tr><td>工号</td><td><asp:TextBox ID="txt_staffcode" runat="server" ReadOnly="true" /></td></tr>
            <tr><td>性别</td><td><asp:DropDownList ID="ddl_sex" runat="server" Enabled="false"><asp:ListItem Value="" Text="" /><asp:ListItem Value="男" Text="男" /><asp:ListItem Value="女" Text="女" /></asp:DropDownList></td></tr>
            <tr><td></td><td><asp:CheckBox ID="cb_ismgr" runat="server" Text="经理" Enabled="false" /> <asp:CheckBox ID="cb_issec" runat="server" Text="秘书" Enabled="false" /> <asp:CheckBox ID="cb_isstaff" runat="server" Text="员工" Enabled="false" /></td></tr>
            <tr><td>简介</td><td><asp:TextBox ID="txt_intro" runat="server" TextMode="MultiLine" ReadOnly="true" /></td></tr>
        </table>
    </form>
</body>
</html>
