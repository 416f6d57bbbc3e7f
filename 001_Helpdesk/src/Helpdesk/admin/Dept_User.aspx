<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Dept_User.aspx.cs" Inherits="Appform.Admin.Dept_User" %>
<!DOCTYPE html>
<html>
<head runat="server" id="Head1"><meta charset="utf-8" /><title>通讯录</title></head>
<body>
<form id="form1" runat="server">
    <asp:RadioButtonList ID="rbl_types" runat="server" AutoPostBack="true" OnSelectedIndexChanged="rbl_types_SelectedIndexChanged" RepeatDirection="Horizontal">
        <asp:ListItem Value="dept" Text="按部门" /><asp:ListItem Value="office" Text="按办公室" /><asp:ListItem Value="title" Text="按职位" />
    </asp:RadioButtonList>
    <asp:Repeater ID="rpt_cat" runat="server"><ItemTemplate><a href='#<%# Eval("name") %>'><%# Eval("name") %></a> </ItemTemplate></asp:Repeater>
    <table>
        <asp:Repeater ID="rpt_lists" runat="server"><ItemTemplate><tr><td><a name='<%# Eval("keys") %>'></a><%# Eval("keys") %></td><td><%# Eval("displayname") %></td><td><%# Eval("username") %></td><td><%# Eval("staffcode") %></td><td><%# Eval("tel") %></td><td><%# Eval("email") %></td><td><%# Eval("dept") %></td></tr></ItemTemplate></asp:Repeater>
    </table>
</form>
</body>
</html>
