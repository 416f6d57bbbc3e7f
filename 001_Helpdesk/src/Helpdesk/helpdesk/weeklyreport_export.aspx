<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="weeklyreport_export.aspx.cs" Inherits="Worklog.Weekly_Export" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>导出报告</title></head>
<body><form id="form1" runat="server"><asp:Button ID="Button1" runat="server" Text="导出Excel" OnClick="Button1_Click" /></form></body>
</html>
