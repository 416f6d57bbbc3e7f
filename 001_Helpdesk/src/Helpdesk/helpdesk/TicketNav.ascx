<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="TicketNav.ascx.cs" Inherits="helpdesk.helpdesk.TicketNav" %>
<ul>
    <li class='<%= IsHover(1) %>'><a href="ticket_new.aspx">提交问题</a></li>
    <li class='<%= IsHover(0) %>'><a href="Ticket_My.aspx">我的问题 (<asp:Label ID="lbl_total" runat="server" />)</a></li>
    <li class='<%= IsHover(2) %>'><a href="Ticket_My.aspx?processstatus=unsolved">未解决 (<asp:Label ID="lbl_unsolved" runat="server" />)</a></li>
    <li class='<%= IsHover(3) %>'><a href="Ticket_My.aspx?processstatus=solved">已解决 (<asp:Label ID="lbl_solved" runat="server" />)</a></li>
    <li class='<%= IsHover(4) %>'><a href="Ticket_My.aspx?processstatus=pending">挂起 (<asp:Label ID="lbl_pending" runat="server" />)</a></li>
    <li class='<%= IsHover(5) %>'><a href="Ticket_My.aspx?isclose=1">已关闭 (<asp:Label ID="lbl_closed" runat="server" />)</a></li>
    <li class='<%= IsHover(6) %>'><a href="Ticket_My.aspx?isclose=0">未关闭 (<asp:Label ID="lbl_unclosed" runat="server" />)</a></li>
</ul>
