<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="CoinAndText.aspx.cs" Inherits="Portal.Survery.CoinAndText" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>设定分值与文本</title></head>
<body>
    <form id="form1" runat="server">
        分值 <asp:DropDownList ID="coin" runat="server"><asp:ListItem>3</asp:ListItem><asp:ListItem Selected="True">5</asp:ListItem><asp:ListItem>7</asp:ListItem><asp:ListItem>10</asp:ListItem></asp:DropDownList><br />
        低 <asp:TextBox ID="bad" runat="server" /><br />中 <asp:TextBox ID="mid" runat="server" /><br />高 <asp:TextBox ID="good" runat="server" /><br />
        <asp:Button ID="Button1" runat="server" Text="保存" OnClick="Button1_Click" />
    </form>
</body>
</html>
