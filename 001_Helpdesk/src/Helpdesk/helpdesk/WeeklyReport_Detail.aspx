<%@ Page Title="报告" Language="C#" MasterPageFile="WeeklyReport.Master" AutoEventWireup="true" CodeBehind="WeeklyReport_Detail.aspx.cs" Inherits="helpdesk.helpdesk.WeeklyReport_Detail" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder2" runat="server">
    <h3><asp:Label ID="lbl_subject" runat="server" /> (<asp:Label ID="lbl_types" runat="server" />)</h3>
    <p><asp:Label ID="lbl_reportstart" runat="server" /> ~ <asp:Label ID="lbl_reportend" runat="server" /></p>
    <h4>工作要点</h4>
    <asp:Repeater ID="rpt_report" runat="server"><ItemTemplate><div><%# HttpUtility.HtmlEncode(Eval("contents")) %> <%# GetProcess(Eval("per")) %></div></ItemTemplate></asp:Repeater>
    <h4>工作总结</h4>
    <div><asp:Label ID="lbl_contents" runat="server" /></div>
    <h4>下期计划 <asp:Label ID="lbl_planstart" runat="server" /> ~ <asp:Label ID="lbl_planend" runat="server" /></h4>
    <asp:Repeater ID="rpt_plan" runat="server"><ItemTemplate><div><%# HttpUtility.HtmlEncode(Eval("contents")) %></div></ItemTemplate></asp:Repeater>
</asp:Content>
