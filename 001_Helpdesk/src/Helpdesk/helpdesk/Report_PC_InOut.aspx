<%@ Page Title="电脑采购与报废" Language="C#" MasterPageFile="Reporting.Master" AutoEventWireup="true" CodeBehind="Report_PC_InOut.aspx.cs" Inherits="helpdesk.helpdesk.Report_PC_InOut" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder2" runat="server">
    <script type="text/javascript">
        function Chart(url, id) { var x = new XMLHttpRequest(); x.open("GET", url, true); x.onload = function () { var d = eval("(" + x.responseText + ")"), h = ""; for (var i = 0; i < d.length; i++) h += (d[i].group ? d[i].group + " " : "") + d[i].name + ": " + d[i].value + "<br/>"; document.getElementById(id).innerHTML = h; }; x.send(); }
    </script>
    年份 <asp:TextBox ID="txt_year" runat="server" /> <asp:Button ID="Button1" runat="server" Text="统计" OnClick="Button1_Click" />
    <div id="c_inout"></div>
    <script type="text/javascript">Chart("ajax/ajax_pc_reports_data.aspx?types=inout&year=<%= year %>", "c_inout");</script>
</asp:Content>
