<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="default.aspx.cs" Inherits="helpdesk._default" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>IT服务台</title></head>
<body><form id="form1" runat="server"></form></body>
</html>
