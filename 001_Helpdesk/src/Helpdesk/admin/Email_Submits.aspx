<%@ Page Title="邮件提交" Language="C#" MasterPageFile="Admin.Master" AutoEventWireup="true" CodeBehind="Email_Submits.aspx.cs" Inherits="Helpdesk.Admin.Email_Submits" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <p>邮件提交的问题由邮箱监控程序 MonitorEmail_EWS 转为工单。</p>
</asp:Content>
