<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Pop_Users.aspx.cs" Inherits="Dotnet.Common.Pop_Users" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>选择用户</title></head>
<body>
    <form id="form1" runat="server">
        部门：<asp:DropDownList ID="ddl_dept" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddl_dept_SelectedIndexChanged" />
        <table>
            <asp:Repeater ID="rpt_user" runat="server">
                <ItemTemplate>
                    <tr><td><a href="javascript:void(0)" onclick="if(window.opener&&window.opener.SetOpValue){window.opener.SetOpValue('<%# Eval("uid") %>$<%# Eval("username") %>$<%# Eval("displayname") %>');}window.close();"><%# Eval("displayname") %></a></td>
                        <td><%# Eval("username") %></td><td><%# Eval("Department") %></td><td><%# Eval("Tel") %></td><td><%# Eval("email") %></td></tr>
                </ItemTemplate>
            </asp:Repeater>
        </table>
    </form>
</body>
</html>
