<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Import_Data.aspx.cs" Inherits="helpdesk.helpdesk.Import_Data" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>导入数据</title></head>
<body>
    <form id="form1" runat="server">
        <h3><asp:Label ID="lbl_title" runat="server" /></h3>
        <asp:HiddenField ID="hf_tablename" runat="server" />
        <p>Excel 文件(第一个工作表, 第一行为列名): <asp:FileUpload ID="FileUpload1" runat="server" /></p>
        <p><asp:CheckBox ID="cb_del" runat="server" Text="导入前清空原有数据" /></p>
        <asp:Button ID="Button1" runat="server" Text="导入" OnClick="Button1_Click" /> <asp:Button ID="Button2" runat="server" Text="关闭" OnClientClick="window.close(); return false;" />
    </form>
</body>
</html>
