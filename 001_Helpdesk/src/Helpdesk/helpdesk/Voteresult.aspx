<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Voteresult.aspx.cs" Inherits="Helpdesk.Helpdesk.Voteresult" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>调查结果</title></head>
<body>
    <form id="Form1" runat="server">
        <asp:Button ID="Button2" runat="server" Text="导出Excel" OnClick="Button2_Click" />
        <table><tr><th>姓名</th><th>部门</th><th>Email</th><th>手机</th><asp:Literal ID="lt" runat="server" /></tr></table>
        <asp:GridView ID="GridView2" runat="server" AutoGenerateColumns="true" ShowHeader="false" EmptyDataText="还没有答卷" />
    </form>
</body>
</html>
