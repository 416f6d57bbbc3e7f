<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Users_Imports_AD_Dept.aspx.cs" Inherits="Dotnet.Admin.Users_Imports_AD_Dept" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>导入AD部门</title></head>
<body>
    <form id="form1" runat="server">
        <p>把AD用户的部门导入部门列表(已有的部门不重复导入)。</p>
        <asp:Button ID="btn_import" runat="server" Text="导入部门" OnClick="btn_import_Click" />
    </form>
</body>
</html>
