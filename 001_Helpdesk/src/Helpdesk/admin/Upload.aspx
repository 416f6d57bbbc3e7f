<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Upload.aspx.cs" Inherits="Zennemex.Admin.Upload" %>
<!DOCTYPE html>
<html>
<head runat="server" id="Head1"><meta charset="utf-8" /><title>上传头像</title></head>
<body>
<form id="form1" runat="server" enctype="multipart/form-data"><asp:FileUpload ID="f" runat="server" /> <asp:Button ID="Button1" runat="server" Text="上传" OnClick="Button1_Click" /></form>
</body>
</html>
