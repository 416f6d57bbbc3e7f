<%@ Page Title="电脑分布" Language="C#" MasterPageFile="Reporting.Master" AutoEventWireup="true" CodeBehind="Reporting_Pc_Prop.aspx.cs" Inherits="helpdesk.helpdesk.Reporting_Pc_Prop" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder2" runat="server">
    <script type="text/javascript">
        function Chart(url, id) { var x = new XMLHttpRequest(); x.open("GET", url, true); x.onload = function () { var d = eval("(" + x.responseText + ")"), h = ""; for (var i = 0; i < d.length; i++) h += (d[i].group ? d[i].group + " " : "") + d[i].name + ": " + d[i].value + "<br/>"; document.getElementById(id).innerHTML = h; }; x.send(); }
    </script>
    <h4>按部门</h4><div id="c_dept"></div><h4>按操作系统</h4><div id="c_os"></div><h4>按办公软件</h4><div id="c_office"></div>
    <script type="text/javascript">Chart("ajax/ajax_pc_reports_data.aspx?types=dept", "c_dept"); Chart("ajax/ajax_pc_reports_data.aspx?types=os", "c_os"); Chart("ajax/ajax_pc_reports_data.aspx?types=office", "c_office");</script>
</asp:Content>
