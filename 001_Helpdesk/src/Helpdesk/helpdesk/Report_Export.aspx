<%@ Page Title="导出" Language="C#" MasterPageFile="Reporting.Master" AutoEventWireup="true" CodeBehind="Report_Export.aspx.cs" Inherits="helpdesk.helpdesk.Report_Export" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder2" runat="server">
    <ul><li><a href="Reportng_Data.aspx" target="_blank">问题数据</a></li><li><a href="pc_dataman.aspx" target="_blank">电脑数据</a></li><li><a href="../admin/User_Export_Data.aspx?types=users" target="_blank">用户数据</a></li></ul>
</asp:Content>
