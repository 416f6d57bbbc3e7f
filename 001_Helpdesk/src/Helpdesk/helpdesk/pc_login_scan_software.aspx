<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="pc_login_scan_software.aspx.cs" Inherits="Helpdesk.Helpdesk.pc_login_scan_software" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>扫描到的软件</title></head>
<body>
    <form id="form1" runat="server">
        <p><a href="pc_login_scan_software_export.aspx">导出</a> | <a href="pc_login_scan.aspx">扫描到的硬件</a></p>
        <asp:GridView ID="GridView1" runat="server" DataSourceID="SqlDataSource1" AutoGenerateColumns="false" AllowPaging="true" PageSize="50">
            <Columns><asp:BoundField DataField="pcname" HeaderText="机器名" /><asp:BoundField DataField="enduser" HeaderText="使用者" /><asp:BoundField DataField="pname" HeaderText="软件" /><asp:BoundField DataField="pvalue" HeaderText="版本" /></Columns>
        </asp:GridView>
        <asp:SqlDataSource ID="SqlDataSource1" runat="server" ConnectionString="<%$ ConnectionStrings:connectionString %>" SelectCommand="select p.pcname, p.enduser, d.pname, d.pvalue from helpdesk_pc_details d join helpdesk_pc p on p.id = d.pcid where d.types = 'software' order by p.pcname, d.pname" />
    </form>
</body>
</html>
