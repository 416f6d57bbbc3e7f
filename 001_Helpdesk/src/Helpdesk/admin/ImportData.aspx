<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ImportData.aspx.cs" Inherits="Appleave.AppLeave.ImportData" %>
<!DOCTYPE html>
<html>
<head runat="server" id="Head1"><meta charset="utf-8" /><title>导入假期</title></head>
<body>
<form id="Form1" runat="server" enctype="multipart/form-data"><p>Excel (.xlsx) 列：登录名、员工号、所属年份、年休假天数、带薪病假天数</p><asp:FileUpload ID="fudExcel" runat="server" /> <asp:Button ID="Button1" runat="server" Text="导入" OnClick="btnUpload_Click" /></form>
</body>
</html>
