<%@ Page Title="编辑报告" Language="C#" MasterPageFile="WeeklyReport.Master" AutoEventWireup="true" CodeBehind="weeklyreport_edit.aspx.cs" Inherits="helpdesk.helpdesk.WeeklyReport_Edit" %>
<%@ Register Src="HtmlEdit.ascx" TagName="HtmlEdit" TagPrefix="uc" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder2" runat="server">
    <script type="text/javascript">
        function GetDates() {
            var t = document.getElementById('<%= ddl_types.ClientID %>').value, x = new XMLHttpRequest(), d = new Date();
            x.open('GET', 'ajax/weeklyreport_getdt.aspx?types=' + t + '&dt=' + d.getFullYear() + '-' + (d.getMonth() + 1) + '-' + d.getDate(), true);
            x.onload = function () {
                var r = eval('(' + x.responseText + ')');
                document.getElementById('<%= txt_reportstart.ClientID %>').value = r.d1; document.getElementById('<%= txt_reportend.ClientID %>').value = r.d2;
                document.getElementById('<%= txt_planstart.ClientID %>').value = r.d3; document.getElementById('<%= txt_planend.ClientID %>').value = r.d4;
            };
            x.send();
        }
        function AddRow(id, html) { var t = document.getElementById(id); var r = t.insertRow(-1); r.innerHTML = html; }
    </script>
    <table>
        <tr><td>类型</td><td><asp:DropDownList ID="ddl_types" runat="server" onchange="GetDates()"><asp:ListItem Value="weekly" Text="周报" /><asp:ListItem Value="monthly" Text="月报" /><asp:ListItem Value="quarterly" Text="季报" /><asp:ListItem Value="yearly" Text="年报" /></asp:DropDownList></td></tr>
        <tr><td>主题</td><td><asp:TextBox ID="txt_subject" runat="server" Columns="60" /><asp:RequiredFieldValidator ID="RequiredFieldValidator5" runat="server" ControlToValidate="txt_subject" ErrorMessage="请输入主题" /></td></tr>
        <tr><td>报告时间</td><td><asp:TextBox ID="txt_reportstart" runat="server" /><asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txt_reportstart" ErrorMessage="*" />
            ~ <asp:TextBox ID="txt_reportend" runat="server" /><asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="txt_reportend" ErrorMessage="*" /></td></tr>
    </table>
    <h4>工作要点</h4>
    <table id="tb_worklog"><asp:Literal ID="_lt_worklog" runat="server" /></table>
    <input type="button" value="添加一行" onclick="AddRow('tb_worklog', '<td><input type=text name=report size=60 /></td><td><select name=per><option value=0>0%</option><option value=10>10%</option><option value=20>20%</option><option value=30>30%</option><option value=40>40%</option><option value=50>50%</option><option value=60>60%</option><option value=70>70%</option><option value=80>80%</option><option value=90>90%</option><option value=100>100%</option></select></td>')" />
    <h4>工作总结</h4>
    <uc:HtmlEdit ID="txt_contents" runat="server" HtmlModule="simplemultiline" />
    <h4>下期计划</h4>
    <p><asp:TextBox ID="txt_planstart" runat="server" /><asp:RequiredFieldValidator ID="RequiredFieldValidator3" runat="server" ControlToValidate="txt_planstart" ErrorMessage="*" />
        ~ <asp:TextBox ID="txt_planend" runat="server" /><asp:RequiredFieldValidator ID="RequiredFieldValidator4" runat="server" ControlToValidate="txt_planend" ErrorMessage="*" /></p>
    <table id="tb_plan"><asp:Literal ID="_lt_plan" runat="server" /></table>
    <input type="button" value="添加一行" onclick="AddRow('tb_plan', '<td><input type=text name=plan size=60 /></td>')" />
    <p><asp:Button ID="btnSubmit" runat="server" Text="提交" OnClick="btnSubmit_Click" /></p>
</asp:Content>
