<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="pc_login_scan.aspx.cs" Inherits="Helpdesk.Helpdesk.pc_login_scan_hardware" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>扫描到的硬件</title></head>
<body>
    <form id="form1" runat="server">
        <p><a href="pc_login_scan_export.aspx">导出</a> | <a href="pc_login_scan_software.aspx">扫描到的软件</a></p>
        <asp:GridView ID="gv_list" runat="server" DataSourceID="SqlDataSource1" AutoGenerateColumns="false" AllowPaging="true" PageSize="50">
            <Columns>
                <asp:HyperLinkField DataTextField="pcname" DataNavigateUrlFields="id" DataNavigateUrlFormatString="pc_detail.aspx?id={0}" HeaderText="机器名" />
                <asp:BoundField DataField="ip" HeaderText="IP" /><asp:BoundField DataField="mac" HeaderText="MAC" /><asp:BoundField DataField="cpu" HeaderText="CPU" />
                <asp:BoundField DataField="mem" HeaderText="内存" /><asp:BoundField DataField="harddisk" HeaderText="硬盘" /><asp:BoundField DataField="os" HeaderText="操作系统" />
                <asp:BoundField DataField="enduser" HeaderText="使用者" /><asp:BoundField DataField="scantime" HeaderText="扫描时间" />
            </Columns>
        </asp:GridView>
        <asp:SqlDataSource ID="SqlDataSource1" runat="server" ConnectionString="<%$ ConnectionStrings:connectionString %>" SelectCommand="select id, pcname, ip, mac, cpu, mem, harddisk, os, enduser, dept, replace(replace(replace(convert(varchar(19), lastupdatedate, 120), '-', ''), ' ', ''), ':', '') as scantime from helpdesk_pc order by id desc" />
    </form>
</body>
</html>
