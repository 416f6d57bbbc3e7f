<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="pc_note.aspx.cs" Inherits="helpdesk.helpdesk.ajax.pc_note" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>备注</title></head>
<body>
    <form id="form1" runat="server">
        <asp:Label ID="lbl_name" runat="server" />
        <asp:TextBox ID="txt_note" runat="server" TextMode="MultiLine" Columns="60" Rows="8" />
        <asp:Button ID="btn_save" runat="server" Text="保存" OnClick="btn_save_Click" />
    </form>
</body>
</html>
