<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="pc_detail.aspx.cs" Inherits="helpdesk.helpdesk.pc_detail" %>
<%@ Register Src="UserControls/pc_bottom.ascx" TagName="pc_bottom" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>电脑详情</title></head>
<body>
    <form id="form1" runat="server">
        <asp:Panel ID="pnl_contents" runat="server">
        <table>
            <tr><td>电脑名</td><td><asp:Label ID="lbl_pcname" runat="server" /></td></tr>
            <tr><td>资产编号</td><td><asp:Label ID="lbl_assettag" runat="server" /></td></tr>
            <tr><td>型号</td><td><asp:Label ID="lbl_spec" runat="server" /></td></tr>
            <tr><td>序列号</td><td><asp:Label ID="lbl_serial" runat="server" /></td></tr>
            <tr><td>使用人</td><td><asp:Label ID="lbl_enduser" runat="server" /></td></tr>
            <tr><td>部门</td><td><asp:Label ID="lbl_dept" runat="server" /></td></tr>
            <tr><td>类型</td><td><asp:Label ID="ddl_usetype" runat="server" /></td></tr>
            <tr><td>状态</td><td><asp:Label ID="ddl_usestatus" runat="server" /></td></tr>
            <tr><td>操作系统</td><td><asp:Label ID="ddl_os" runat="server" /></td></tr>
            <tr><td>办公软件</td><td><asp:Label ID="ddl_office" runat="server" /></td></tr>
            <tr><td>归属</td><td><asp:Label ID="lbl_belongto" runat="server" /></td></tr>
            <tr><td>存放地点</td><td><asp:Label ID="lbl_storeplace" runat="server" /></td></tr>
            <tr><td>IP</td><td><asp:Label ID="txt_ip" runat="server" /></td></tr>
            <tr><td>MAC</td><td><asp:Label ID="lbl_mac" runat="server" /></td></tr>
            <tr><td>主板序列号</td><td><asp:Label ID="txt_mainboardserialno" runat="server" /></td></tr>
            <tr><td>主板厂商</td><td><asp:Label ID="lbl_mainboardmanufacture" runat="server" /></td></tr>
            <tr><td>购买日期</td><td><asp:Label ID="dt_buydate" runat="server" /></td></tr>
            <tr><td>过保日期</td><td><asp:Label ID="dt_expiredate" runat="server" /></td></tr>
            <tr><td>备用1</td><td><asp:Label ID="txt_prezver1" runat="server" /></td></tr>
            <tr><td>备用2</td><td><asp:Label ID="txt_prezver2" runat="server" /></td></tr>
            <tr><td>显示器</td><td><asp:Label ID="lbl_display" runat="server" /></td></tr>
            <tr><td>CPU</td><td><asp:Label ID="lbl_cpu" runat="server" /></td></tr>
            <tr><td>内存</td><td><asp:Label ID="lbl_mem" runat="server" /></td></tr>
            <tr><td>硬盘</td><td><asp:Label ID="lbl_harddisk" runat="server" /></td></tr>
            <tr><td>鼠标</td><td><asp:Label ID="lbl_mouse" runat="server" /></td></tr>
            <tr><td>键盘</td><td><asp:Label ID="lbl_keyboard" runat="server" /></td></tr>
            <tr><td>光驱</td><td><asp:Label ID="lbl_cd" runat="server" /></td></tr>
            <tr><td>网卡</td><td><asp:Label ID="lbl_netcard" runat="server" /></td></tr>
            <tr><td>声卡</td><td><asp:Label ID="lbl_sound" runat="server" /></td></tr>
            <tr><td>备注</td><td><asp:Label ID="lbl_note" runat="server" /></td></tr>
        </table>
        </asp:Panel>
        <h4>硬件</h4><asp:Table ID="tb_hardware" runat="server" />
        <h4>软件</h4><asp:Table ID="tb_software" runat="server" />
        <uc:pc_bottom ID="pc_bottom1" runat="server" />
    </form>
</body>
</html>
