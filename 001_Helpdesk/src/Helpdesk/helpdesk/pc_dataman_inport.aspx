<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="pc_dataman_inport.aspx.cs" Inherits="Helpdesk.Helpdesk.pc_dataman_inport" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>导入电脑</title></head>
<body>
    <form id="form1" runat="server">
        <p>Excel 文件(工作表 PClist): <asp:FileUpload ID="fudExcel" runat="server" /></p>
        <asp:RadioButtonList ID="rbl_exptype" runat="server" RepeatDirection="Horizontal">
            <asp:ListItem Value="full" Text="清空后全部导入" /><asp:ListItem Value="part" Text="追加导入" Selected="True" />
        </asp:RadioButtonList>
        <asp:Button ID="btn_partinport" runat="server" Text="导入" OnClick="btn_partinport_Click" /> <asp:Button ID="btn_back" runat="server" Text="返回" OnClick="btn_back_Click" />
    </form>
</body>
</html>
