<%@ Page Title="电脑概况" Language="C#" MasterPageFile="Reporting.Master" AutoEventWireup="true" CodeBehind="Report_PC_Intro.aspx.cs" Inherits="helpdesk.helpdesk.Report_PC_Intro" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder2" runat="server">
    <p><asp:Label ID="lbl_total" runat="server" /> 过保 <span id="gb"></span><asp:HiddenField ID="hf_gb" runat="server" /> 正常 <span id="normal"></span><asp:HiddenField ID="hf_normal" runat="server" /></p>
    <script type="text/javascript">document.getElementById('gb').innerHTML = document.getElementById('<%= hf_gb.ClientID %>').value; document.getElementById('normal').innerHTML = document.getElementById('<%= hf_normal.ClientID %>').value;</script>
    <table border="1">
        <tr><th>部门</th><th>在用</th><th>在库</th><th>维护</th><th>报废</th></tr>
        <asp:Repeater ID="rpt_pc" runat="server"><ItemTemplate><tr><td><%# Eval("部门") %></td><td><%# Eval("在用") %></td><td><%# Eval("在库") %></td><td><%# Eval("维护") %></td><td><%# Eval("报废") %></td></tr></ItemTemplate></asp:Repeater>
    </table>
</asp:Content>
