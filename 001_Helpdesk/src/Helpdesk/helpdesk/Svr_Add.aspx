<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Svr_Add.aspx.cs" Inherits="helpdesk.helpdesk.Svr_Add" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>服务器</title></head>
<body>
    <form id="form1" runat="server">
        <table>
            <tr><td>IP</td><td><asp:TextBox ID="txt_ip" runat="server" /><asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txt_ip" ErrorMessage="*" /></td></tr>
            <tr><td>名称</td><td><asp:TextBox ID="txt_friendname" runat="server" /></td></tr>
            <tr><td>类型</td><td><asp:DropDownList ID="ddl_svrtype" runat="server" /><asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="ddl_svrtype" ErrorMessage="*" /></td></tr>
            <tr><td>备注</td><td><asp:TextBox ID="txt_note" runat="server" TextMode="MultiLine" /></td></tr>
        </table>
        <asp:Button ID="btn_add" runat="server" Text="添加" OnClick="btn_add_Click" />
        <asp:Button ID="update" runat="server" Text="更新" Visible="false" OnClick="btn_update_Click" />
        <asp:Button ID="btn_del" runat="server" Text="删除" Visible="false" OnClick="btn_del_Click" OnClientClick="return confirm('确定删除吗?');" />
    </form>
</body>
</html>
