<%@ Page Title="关于" Language="C#" MasterPageFile="Admin.Master" AutoEventWireup="true" CodeBehind="About_Intro.aspx.cs" Inherits="Vote.Admin.About_Intro" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <p>IT服务台 —— 工单、知识库、资产、报表与问卷。</p>
</asp:Content>
