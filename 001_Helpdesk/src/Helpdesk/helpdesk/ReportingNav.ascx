<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ReportingNav.ascx.cs" Inherits="helpdesk.helpdesk.ReportingNav" %>
<ul>
    <li class='<%= IsHover(0) %>'><a href="Reporting_Ticket.aspx">概况</a></li>
    <li class='<%= IsHover(1) %>'><a href="Reporting_Ticket_Prop.aspx">问题分布</a></li>
    <li class='<%= IsHover(2) %>'><a href="Reporting_Ticket_Category.aspx">按分类</a></li>
    <li class='<%= IsHover(25) %>'><a href="Reporting_Ticket_Dept.aspx">按部门</a></li>
    <li class='<%= IsHover(3) %>'><a href="Reporting_Ticket_Count.aspx">处理数</a> <a href="Reporting_Ticket_Process.aspx">(按处理人)</a></li>
    <li class='<%= IsHover(20) %>'><a href="Reporting_Ticket_Hours.aspx">工时</a></li>
    <li class='<%= IsHover(4) %>'><a href="Reporting_Trending.aspx">趋势</a></li>
    <li class='<%= IsHover(5) %>'><a href="Reporting_Trending_Cat.aspx">分类趋势</a></li>
    <li class='<%= IsHover(16) %>'><a href="manyidu.aspx">满意度</a></li>
    <li class='<%= IsHover(7) %>'><a href="Report_PC_Intro.aspx">电脑概况</a></li>
    <li class='<%= IsHover(8) %>'><a href="Reporting_Pc_Prop.aspx">电脑分布</a></li>
    <li class='<%= IsHover(9) %>'><a href="Report_PC_InOut.aspx">电脑采购与报废</a></li>
    <li class='<%= IsHover(10) %>'><a href="Report_Export.aspx">导出</a></li>
</ul>
