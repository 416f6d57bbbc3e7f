<%@ Page Title="IT服务台" Language="C#" MasterPageFile="m.master" AutoEventWireup="true" CodeBehind="default.aspx.cs" Inherits="helpdesk.m._default" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h3>IT服务台</h3>
    <ul>
        <li><a href="../helpdesk/ticket_new.aspx">提交问题</a></li>
        <li><a href="../helpdesk/Ticket_My.aspx">我的问题</a></li>
        <li><a href="../MyProfile.aspx">我的资料</a></li>
        <li><a href="../Logout.aspx">退出</a></li>
    </ul>
</asp:Content>
