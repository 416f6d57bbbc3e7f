<%@ Page Title="分类趋势" Language="C#" MasterPageFile="Reporting.Master" AutoEventWireup="true" CodeBehind="Reporting_Trending_Cat.aspx.cs" Inherits="helpdesk.helpdesk.Reporting_Trending_Cat" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder2" runat="server">
    <script type="text/javascript">
        function Chart(url, id) { var x = new XMLHttpRequest(); x.open("GET", url, true); x.onload = function () { var d = eval("(" + x.responseText + ")"), h = ""; for (var i = 0; i < d.length; i++) h += (d[i].group ? d[i].group + " " : "") + d[i].name + ": " + d[i].value + "<br/>"; document.getElementById(id).innerHTML = h; }; x.send(); }
    </script>
    <asp:GridView ID="gv_cat" runat="server" AutoGenerateColumns="false">
        <Columns>
            <asp:BoundField DataField="catname" HeaderText="一级分类" />
            <asp:TemplateField HeaderText="二级分类"><ItemTemplate>
                <asp:Repeater runat="server" DataSource='<%# GetSub(Eval("id")) %>'><ItemTemplate><label><input type="checkbox" name="cb_cat" value='<%# Eval("id") %>' /><%# Eval("catname") %></label> </ItemTemplate></asp:Repeater>
            </ItemTemplate></asp:TemplateField>
        </Columns>
    </asp:GridView>
    <p>从 <input type="text" id="dt1" /> 到 <input type="text" id="dt2" /> <input type="button" value="统计" onclick="Load()" /></p>
    <div id="c_trend"></div>
    <script type="text/javascript">
        function Load() { var ids = [], b = document.getElementsByName('cb_cat'); for (var i = 0; i < b.length; i++) if (b[i].checked) ids.push(b[i].value); Chart('ajax/ajax_ticket_reports_treading_cat_data.aspx?ids=' + ids.join(',') + '&dt1=' + document.getElementById('dt1').value + '&dt2=' + document.getElementById('dt2').value, 'c_trend'); }
    </script>
</asp:Content>
