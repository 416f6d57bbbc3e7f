<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="User_Export_Data.aspx.cs" Inherits="Dotnet.Admin.User_Export_Data" %>
<!DOCTYPE html>
<html>
<head runat="server" id="Head1"><meta charset="utf-8" /><title>导出</title></head>
<body>
<form id="form1" runat="server"><h3><asp:Label ID="lbl_title" runat="server" /></h3><asp:HiddenField ID="hf_sql" runat="server" />
<asp:Button ID="Button1" runat="server" Text="导出Excel" OnClick="Button1_Click" /> <asp:Button ID="Button2" runat="server" Text="关闭" OnClientClick="window.close(); return false;" /></form>
</body>
</html>
