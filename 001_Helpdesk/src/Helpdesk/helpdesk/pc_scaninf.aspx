<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="pc_scaninf.aspx.cs" Inherits="helpdesk.helpdesk.pc_scaninf" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>登录扫描说明</title></head>
<body>
    <form id="form1" runat="server">
        <h3>登录扫描</h3>
        <p>用户登录域时, 登录脚本扫描电脑的硬件和软件, 写入电脑资料(helpdesk_pc)和它的硬件、软件明细(helpdesk_pc_details)。</p>
        <p><a href="pc_login_scan.aspx">扫描到的硬件</a> | <a href="pc_login_scan_software.aspx">扫描到的软件</a> | <a href="pc_dataman.aspx">电脑管理</a></p>
    </form>
</body>
</html>
