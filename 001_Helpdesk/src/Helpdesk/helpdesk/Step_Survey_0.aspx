<%@ Page Title="调查设置" Language="C#" MasterPageFile="Survery.Master" AutoEventWireup="true" CodeBehind="Step_Survey_0.aspx.cs" Inherits="helpdesk.helpdesk.Step_Survey_0" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder2" runat="server">
    <table>
        <tr><td>标题</td><td><asp:TextBox ID="title" runat="server" Columns="60" /><asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="title" ErrorMessage="*" ForeColor="Red" /></td></tr>
        <tr><td>开始日期</td><td><asp:TextBox ID="txt_startdate" runat="server" /> (yyyy-MM-dd, 空为不限)</td></tr>
        <tr><td>结束日期</td><td><asp:TextBox ID="txt_enddate" runat="server" /></td></tr>
        <tr><td></td><td><asp:CheckBox ID="cb_allowmultivote" runat="server" Text="允许多次提交" /> <asp:CheckBox ID="cb_ispublicresult" runat="server" Text="公开结果" /></td></tr>
        <tr><td></td><td><asp:LinkButton ID="LinkButton1" runat="server" Text="下一步" OnClick="LinkButton1_Click" /></td></tr>
    </table>
</asp:Content>
