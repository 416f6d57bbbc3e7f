<%@ Page Title="新建调查" Language="C#" MasterPageFile="Survery.Master" AutoEventWireup="true" CodeBehind="Survery_New.aspx.cs" Inherits="helpdesk.helpdesk.Survery_New" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder2" runat="server">
    <p>第一步: <a href="Step_Survey_0.aspx">设定调查的标题、时间和选项</a>; 第二步: 添加问题。</p>
</asp:Content>
