<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="File_Edit.aspx.cs" Inherits="Vote.Admin.File_Edit" %>
<!DOCTYPE html>
<html>
<head runat="server" id="Head1"><meta charset="utf-8" /><title>编辑文件</title></head>
<body>
<form id="form1" runat="server">
    <textarea id="txt_file" rows="30" cols="120"><asp:Literal ID="lt" runat="server" Mode="Encode" /></textarea>
    <asp:HiddenField ID="hf_value" runat="server" ClientIDMode="Static" />
    <asp:Button ID="btn_save" runat="server" Text="保存" OnClick="btnsave_Click" OnClientClick="document.getElementById('hf_value').value = document.getElementById('txt_file').value;" />
</form>
</body>
</html>
