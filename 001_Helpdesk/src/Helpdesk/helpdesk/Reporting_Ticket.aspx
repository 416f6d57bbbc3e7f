<%@ Page Title="概况" Language="C#" MasterPageFile="Reporting.Master" AutoEventWireup="true" CodeBehind="Reporting_Ticket.aspx.cs" Inherits="helpdesk.helpdesk.Reporting_Ticket" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder2" runat="server">
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate>
        <asp:HiddenField ID="hf_dtfrom" runat="server" /><asp:HiddenField ID="hf_dtto" runat="server" />
        <asp:DropDownList ID="ddl_year" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddl_year_SelectedIndexChanged" />
        <asp:PlaceHolder ID="ph_month" runat="server"><asp:LinkButton ID="lb_m1" runat="server" Text="1月" CommandArgument="1" OnClick="lbm_click" /><asp:LinkButton ID="lb_m2" runat="server" Text="2月" CommandArgument="2" OnClick="lbm_click" /><asp:LinkButton ID="lb_m3" runat="server" Text="3月" CommandArgument="3" OnClick="lbm_click" /><asp:LinkButton ID="lb_m4" runat="server" Text="4月" CommandArgument="4" OnClick="lbm_click" /><asp:LinkButton ID="lb_m5" runat="server" Text="5月" CommandArgument="5" OnClick="lbm_click" /><asp:LinkButton ID="lb_m6" runat="server" Text="6月" CommandArgument="6" OnClick="lbm_click" /><asp:LinkButton ID="lb_m7" runat="server" Text="7月" CommandArgument="7" OnClick="lbm_click" /><asp:LinkButton ID="lb_m8" runat="server" Text="8月" CommandArgument="8" OnClick="lbm_click" /><asp:LinkButton ID="lb_m9" runat="server" Text="9月" CommandArgument="9" OnClick="lbm_click" /><asp:LinkButton ID="lb_m10" runat="server" Text="10月" CommandArgument="10" OnClick="lbm_click" /><asp:LinkButton ID="lb_m11" runat="server" Text="11月" CommandArgument="11" OnClick="lbm_click" /><asp:LinkButton ID="lb_m12" runat="server" Text="12月" CommandArgument="12" OnClick="lbm_click" /></asp:PlaceHolder>
        <p>解决并关闭率 <asp:Label ID="lbl_solvedclosed" runat="server" /> 问题总数 <asp:Label ID="lbl_totalticket" runat="server" /> <asp:Label ID="lbl_fs1" runat="server" /></p>
        <table border="1">
            <tr><th>月份</th><th>问题数</th><th>工时</th><th>工作日</th><th>日均问题</th><th>平均工时</th></tr>
            <tr><td><asp:Label ID="month1" runat="server" /></td><td><asp:Label ID="total1" runat="server" /></td><td><asp:Label ID="spend1" runat="server" /></td><td><asp:Label ID="workday1" runat="server" /></td><td><asp:Label ID="avgcount1" runat="server" /></td><td><asp:Label ID="avgtime1" runat="server" /></td></tr>
            <tr><td><asp:Label ID="month2" runat="server" /></td><td><asp:Label ID="total2" runat="server" /></td><td><asp:Label ID="spend2" runat="server" /></td><td><asp:Label ID="workday2" runat="server" /></td><td><asp:Label ID="avgcount2" runat="server" /></td><td><asp:Label ID="avgtime2" runat="server" /></td></tr>
        </table>
        <div id="div_last3month" runat="server">
            <table border="1">
                <tr><th>月份</th><td><asp:Literal ID="lm1" runat="server" /></td><td><asp:Literal ID="lm2" runat="server" /></td><td><asp:Literal ID="lm3" runat="server" /></td></tr>
                <tr><th>已解决</th><td><asp:Literal ID="ls1" runat="server" /></td><td><asp:Literal ID="ls2" runat="server" /></td><td><asp:Literal ID="ls3" runat="server" /></td></tr>
                <tr><th>未解决</th><td><asp:Literal ID="lus1" runat="server" /></td><td><asp:Literal ID="lus2" runat="server" /></td><td><asp:Literal ID="lus3" runat="server" /></td></tr>
                <tr><th>挂起</th><td><asp:Literal ID="lpd1" runat="server" /></td><td><asp:Literal ID="lpd2" runat="server" /></td><td><asp:Literal ID="lpd3" runat="server" /></td></tr>
                <tr><th>合计</th><td><asp:Literal ID="lt1" runat="server" /></td><td><asp:Literal ID="lt2" runat="server" /></td><td><asp:Literal ID="lt3" runat="server" /></td></tr>
            </table>
        </div>
    </ContentTemplate></asp:UpdatePanel>
</asp:Content>
