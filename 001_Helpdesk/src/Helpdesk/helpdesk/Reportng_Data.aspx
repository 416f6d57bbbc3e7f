<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Reportng_Data.aspx.cs" Inherits="helpdesk.helpdesk.Reportng_Data" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>问题数据</title></head>
<body>
    <form id="form1" runat="server">
        <asp:GridView ID="gv_data" runat="server" DataSourceID="sds_data" AutoGenerateColumns="true" />
        <asp:SqlDataSource ID="sds_data" runat="server" ConnectionString="<%$ ConnectionStrings:connectionString %>"
            SelectCommand="select id, createdate, title, category1name, category2name, category3name, priority, status, contactname, contactdept, handleby, hour, isclose from helpdesk_lists order by id desc" />
    </form>
</body>
</html>
