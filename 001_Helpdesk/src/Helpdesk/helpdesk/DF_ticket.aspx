<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="DF_ticket.aspx.cs" Inherits="Helpdesk.helpdesk.DF_Ticket" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>服务评价</title></head>
<body>
    <form id="form1" runat="server">
        <h3><asp:Label ID="title" runat="server" /></h3>
        <asp:RadioButtonList ID="ddl_totalpoint" runat="server" RepeatDirection="Horizontal">
            <asp:ListItem Value="5" Text="非常满意" />
            <asp:ListItem Value="4" Text="满意" />
            <asp:ListItem Value="3" Text="一般" />
            <asp:ListItem Value="2" Text="不满意" />
            <asp:ListItem Value="1" Text="非常不满意" />
        </asp:RadioButtonList>
        <p>意见：<asp:TextBox ID="txt_note" runat="server" TextMode="MultiLine" Columns="50" Rows="4" /></p>
        <asp:Button ID="btnSubmit" runat="server" Text="提交" OnClick="btnSubmit_Click" />
    </form>
</body>
</html>
