<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="DashboardNav.ascx.cs" Inherits="helpdesk.helpdesk.DashboardNav" %>
<ul>
    <li class='<%= IsHover(0) %>'><a href="dashboard_my.aspx">全部问题 (<asp:Label ID="hl_total" runat="server" />)</a></li>
    <li class='<%= IsHover(1) %>'><a href="dashboard_my.aspx?status=solved">我回复的 (<asp:Label ID="hl_solved" runat="server" />)</a></li>
    <li class='<%= IsHover(2) %>'><a href="dashboard_my.aspx?status=unsolved">我的未解决 (<asp:Label ID="hl_unsolved" runat="server" />)</a></li>
    <li class='<%= IsHover(3) %>'><a href="dashboard_my.aspx?status=assignme">指派给我的 (<asp:Label ID="hl_assigntome" runat="server" />)</a></li>
    <li class='<%= IsHover(4) %>'><a href="dashboard_my.aspx?status=closed">已关闭 (<asp:Label ID="hl_closed" runat="server" />)</a></li>
    <li class='<%= IsHover(5) %>'><a href="dashboard_my.aspx?status=unclosed">未关闭 (<asp:Label ID="hl_unclosed" runat="server" />)</a></li>
    <li class='<%= IsHover(6) %>'><a href="dashboard_assign.aspx?types=assignme">分配给我的 (<asp:Label ID="hl_assignme" runat="server" />)</a></li>
    <li class='<%= IsHover(7) %>'><a href="dashboard_assign.aspx?types=iassign">我分配的 (<asp:Label ID="hl_iassign" runat="server" />)</a></li>
    <li class='<%= IsHover(8) %>'><a href="dashboard_myfav.aspx">我的收藏 (<asp:Label ID="hf_myfav" runat="server" />)</a></li>
    <li class='<%= IsHover(9) %>'><a href="dashboard_unsatisfy.aspx">不满意 (<asp:Label ID="lbl_unsat" runat="server" />)</a></li>
</ul>
