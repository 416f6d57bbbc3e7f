<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="pc_login_scan_software_export.aspx.cs" Inherits="Helpdesk.Helpdesk.pc_login_scan_software_export" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>导出扫描到的软件</title></head>
<body>
    <form id="form1" runat="server">
        <asp:TextBox ID="txt_search" runat="server" /> <asp:Button ID="Button2" runat="server" Text="查找" /> <asp:Button ID="Button1" runat="server" Text="导出Excel" OnClick="Button1_Click" />
        <asp:GridView ID="gv_list" runat="server" DataSourceID="SqlDataSource1" AutoGenerateColumns="false" AllowPaging="true" PageSize="50" OnRowDataBound="gv_list_RowDataBound">
            <Columns><asp:BoundField DataField="pcname" HeaderText="机器名" /><asp:BoundField DataField="enduser" HeaderText="使用者" /><asp:BoundField DataField="pname" HeaderText="软件" /><asp:BoundField DataField="pvalue" HeaderText="版本" /></Columns>
        </asp:GridView>
        <asp:SqlDataSource ID="SqlDataSource1" runat="server" ConnectionString="<%$ ConnectionStrings:connectionString %>"
            SelectCommand="select p.pcname, p.enduser, d.pname, d.pvalue from helpdesk_pc_details d join helpdesk_pc p on p.id = d.pcid where d.types = 'software' and (p.pcname like '%' + @key + '%' or d.pname like '%' + @key + '%') order by p.pcname, d.pname">
            <SelectParameters><asp:ControlParameter Name="key" ControlID="txt_search" PropertyName="Text" Type="String" ConvertEmptyStringToNull="false" /></SelectParameters>
        </asp:SqlDataSource>
    </form>
</body>
</html>
