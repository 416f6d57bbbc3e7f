<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Imports_Excel_Users.aspx.cs" Inherits="Vote.Admin.Imports_Excel_Users" %>
<!DOCTYPE html>
<html>
<head runat="server" id="Head1"><meta charset="utf-8" /><title>导入用户</title></head>
<body>
<form id="form1" runat="server" enctype="multipart/form-data"><p>Excel 工作表“员工模板”（需要 Windows 的 OLE DB 提供程序）</p><asp:CheckBox ID="cb_deletemember" runat="server" Text="删除原有用户" /> <asp:FileUpload ID="fudExcel" runat="server" /> <asp:Button ID="Button1" runat="server" Text="导入" OnClick="btnUpload_Click" /></form>
</body>
</html>
