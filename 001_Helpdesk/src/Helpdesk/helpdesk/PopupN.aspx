<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="PopupN.aspx.cs" Inherits="Helpdesk.helpdesk.PopupN" %>
<%@ Register TagPrefix="dc" Namespace="Dotnetcms.Controls" Assembly="WebControls" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>选择用户</title></head>
<body>
    <form id="form1" runat="server">
        <asp:HiddenField ID="hf_auto_showall" runat="server" Value="1" />
        <asp:HiddenField ID="hf_ismul" runat="server" Value="1" />
        <asp:TextBox ID="txtAD" runat="server" /> <asp:Button ID="Search" runat="server" Text="查找" OnClick="Search_Click" />
        <dc:xMover ID="BhMover1" runat="server" />
        <asp:Button ID="Add" runat="server" Text="确定" OnClick="Add_Click" />
    </form>
</body>
</html>
