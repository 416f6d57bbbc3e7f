<%@ Page Title="趋势" Language="C#" MasterPageFile="Reporting.Master" AutoEventWireup="true" CodeBehind="Reporting_Trending.aspx.cs" Inherits="helpdesk.helpdesk.Reporting_Trending" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder2" runat="server">
    <asp:PlaceHolder ID="ph_year" runat="server"><asp:LinkButton ID="lb_m1" runat="server" CommandArgument="-5" OnClick="lby_click" /><asp:LinkButton ID="lb_m2" runat="server" CommandArgument="-4" OnClick="lby_click" /><asp:LinkButton ID="lb_m3" runat="server" CommandArgument="-3" OnClick="lby_click" /><asp:LinkButton ID="lb_m4" runat="server" CommandArgument="-2" OnClick="lby_click" /><asp:LinkButton ID="lb_m5" runat="server" CommandArgument="-1" OnClick="lby_click" /><asp:LinkButton ID="lb_m6" runat="server" CommandArgument="0" OnClick="lby_click" /><asp:LinkButton ID="lb_m7" runat="server" CommandArgument="1" OnClick="lby_click" /><asp:LinkButton ID="lb_m8" runat="server" CommandArgument="2" OnClick="lby_click" /></asp:PlaceHolder>
    <h4><asp:Label ID="Label1" runat="server" Text="每月问题数" /> <asp:Label ID="lbl_month" runat="server" /></h4>
    <asp:Label ID="lbl_data" runat="server" />
    <div id="chart"></div>
    <script type="text/javascript">if (window.data) { var h = ''; for (var i = 0; i < data.length; i++) h += data[i].name + '月: ' + data[i].value + '<br/>'; document.getElementById('chart').innerHTML = h; }</script>
</asp:Content>
