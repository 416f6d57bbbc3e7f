<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Users_Dept_Reset.aspx.cs" Inherits="Dotnet.Admin.Users_Dept_Reset" %>
<!DOCTYPE html>
<html>
<head runat="server" id="Head1"><meta charset="utf-8" /><title>重建部门</title></head>
<body>
<form id="form1" runat="server"><p>按用户资料中的部门重建部门列表。</p><asp:Button ID="Button2" runat="server" Text="重建" OnClick="Button1_Click" /></form>
</body>
</html>
