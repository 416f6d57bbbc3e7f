<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="default.aspx.cs" Inherits="helpdesk.helpdesk._default" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>IT服务台</title></head>
<body>
    <form id="form1" runat="server">
        <h2>IT服务台</h2>
        <ul>
            <li><a href="ticket_new.aspx">提交问题</a></li>
            <li><a href="Ticket_My.aspx">我的问题</a></li>
            <li><a href="kbase_list.aspx">知识库</a></li>
            <li><a href="../MyProfile.aspx">我的资料</a></li>
            <li><a href="../Logout.aspx">退出</a></li>
        </ul>
    </form>
</body>
</html>
