<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="WeeklyReportNav.ascx.cs" Inherits="helpdesk.helpdesk.WeeklyReportNav" %>
<ul>
    <li class='<%= IsHover(0) %>'><a href="WeeklyReport_My.aspx">我的报告</a></li>
    <li class='<%= IsHover(1) %>'><a href="weeklyreport_new.aspx">写报告</a></li>
    <li><a href="Weekly_Report.aspx">周报（旧版）</a></li>
</ul>
