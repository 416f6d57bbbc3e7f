<%@ Page Title="问题分布" Language="C#" MasterPageFile="Reporting.Master" AutoEventWireup="true" CodeBehind="Reporting_Ticket_Prop.aspx.cs" Inherits="helpdesk.helpdesk.Reporting_Ticket_Prop" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder2" runat="server">
    <script type="text/javascript">
        function Chart(url, id) { var x = new XMLHttpRequest(); x.open("GET", url, true); x.onload = function () { var d = eval("(" + x.responseText + ")"), h = ""; for (var i = 0; i < d.length; i++) h += (d[i].group ? d[i].group + " " : "") + d[i].name + ": " + d[i].value + "<br/>"; document.getElementById(id).innerHTML = h; }; x.send(); }
    </script>
    <p>从 <input type="text" id="dt1" /> 到 <input type="text" id="dt2" /> <input type="button" value="统计" onclick="Load()" /></p>
    <h4>按部门</h4><div id="c_dept"></div><h4>按一级分类</h4><div id="c_cat1"></div><h4>按二级分类</h4><div id="c_cat2"></div>
    <h4>按优先级</h4><div id="c_prio"></div><h4>按状态</h4><div id="c_status"></div><h4>关闭情况</h4><div id="c_close"></div>
    <script type="text/javascript">
        function Load() {
            var q = '&dt1=' + document.getElementById('dt1').value + '&dt2=' + document.getElementById('dt2').value, u = 'ajax/ajax_ticket_reports_data.aspx?types=';
            Chart(u + 'contactdept' + q, 'c_dept'); Chart(u + 'category1name' + q, 'c_cat1'); Chart(u + 'category2name' + q, 'c_cat2');
            Chart(u + 'priority' + q, 'c_prio'); Chart(u + 'status' + q, 'c_status'); Chart('ajax/ajax_pc_reports_data.aspx?types=close', 'c_close');
        }
        var d = new Date(); document.getElementById('dt1').value = d.getFullYear() + '-' + (d.getMonth() + 1) + '-1'; document.getElementById('dt2').value = d.getFullYear() + '-' + (d.getMonth() + 1) + '-' + d.getDate(); Load();
    </script>
</asp:Content>
