<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="pclist_op.aspx.cs" Inherits="Helpdesk.ajax.pclist_op" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>批量修改</title></head>
<body>
    <form id="form1" runat="server">
        新值 <asp:DropDownList ID="ddl_oplist" runat="server" /><br />
        备注 <asp:TextBox ID="txt_comm" runat="server" /><br />
        <asp:Button ID="btnsubmit" runat="server" Text="确定" OnClick="btnsubmit_Click" />
    </form>
</body>
</html>
