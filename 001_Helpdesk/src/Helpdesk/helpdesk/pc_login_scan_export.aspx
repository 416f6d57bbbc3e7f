<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="pc_login_scan_export.aspx.cs" Inherits="Helpdesk.Helpdesk.pc_login_scan_hardware_export" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>导出扫描到的硬件</title></head>
<body>
    <form id="form1" runat="server">
        <asp:TextBox ID="txt_search" runat="server" /> <asp:Button ID="Button2" runat="server" Text="查找" /> <asp:Button ID="Button1" runat="server" Text="导出Excel" OnClick="Button1_Click" />
        <asp:GridView ID="gv_list" runat="server" DataSourceID="SqlDataSource1" AutoGenerateColumns="false" AllowPaging="true" PageSize="50" OnRowDataBound="gv_list_RowDataBound">
            <Columns>
                <asp:BoundField DataField="pcname" HeaderText="机器名" /><asp:BoundField DataField="ip" HeaderText="IP" /><asp:BoundField DataField="mac" HeaderText="MAC" />
                <asp:BoundField DataField="cpu" HeaderText="CPU" /><asp:BoundField DataField="mem" HeaderText="内存" /><asp:BoundField DataField="harddisk" HeaderText="硬盘" />
                <asp:BoundField DataField="os" HeaderText="操作系统" /><asp:BoundField DataField="enduser" HeaderText="使用者" /><asp:BoundField DataField="dept" HeaderText="部门" />
                <asp:TemplateField HeaderText="扫描时间"><ItemTemplate><%# getdate(Eval("scantime")) %></ItemTemplate></asp:TemplateField>
            </Columns>
        </asp:GridView>
        <asp:SqlDataSource ID="SqlDataSource1" runat="server" ConnectionString="<%$ ConnectionStrings:connectionString %>"
            SelectCommand="select id, pcname, ip, mac, cpu, mem, harddisk, os, enduser, dept, replace(replace(replace(convert(varchar(19), lastupdatedate, 120), '-', ''), ' ', ''), ':', '') as scantime from helpdesk_pc where pcname like '%' + @key + '%' or enduser like '%' + @key + '%' or ip like '%' + @key + '%' order by id desc">
            <SelectParameters><asp:ControlParameter Name="key" ControlID="txt_search" PropertyName="Text" Type="String" ConvertEmptyStringToNull="false" /></SelectParameters>
        </asp:SqlDataSource>
    </form>
</body>
</html>
