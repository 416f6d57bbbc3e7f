<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="PCNav.ascx.cs" Inherits="helpdesk.helpdesk.PCNav" %>
<ul>
    <li class='<%= IsHover(2) %>'><a href="pcparam.aspx">参数设置</a></li>
    <li class='<%= IsHover(3) %>'><a href="pcmonitor.aspx">电脑字段</a></li>
    <li class='<%= IsHover(5) %>'><a href="pc_listasset.aspx">外设列表</a></li>
    <li class='<%= IsHover(6) %>'><a href="pc_addeditasset.aspx">添加外设</a></li>
    <li class='<%= IsHover(7) %>'><a href="pcparam.aspx?types=assettype">外设类型</a></li>
    <li class='<%= IsHover(8) %>'><a href="pc_listsoft.aspx">软件列表</a></li>
    <li class='<%= IsHover(9) %>'><a href="pc_addeditsoftware.aspx">添加软件</a></li>
    <li class='<%= IsHover(11) %>'><a href="pc_ip.aspx">IP概况</a></li>
    <li><a href="pc_dataman.aspx" target="_blank">电脑管理</a> <a href="Svr_List.aspx" target="_blank">服务器</a></li>
</ul>
