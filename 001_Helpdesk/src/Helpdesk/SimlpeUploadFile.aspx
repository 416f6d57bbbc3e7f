<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="SimlpeUploadFile.aspx.cs" Inherits="SimlpeUploadFile" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>上传文件</title></head>
<body>
    <form id="form1" runat="server" enctype="multipart/form-data">
        <asp:FileUpload ID="f" runat="server" />
        显示名称：<asp:TextBox ID="TextBox1" runat="server" />
        <asp:Button ID="Button1" runat="server" Text="上传" OnClick="Button1_Click" />
    </form>
</body>
</html>
