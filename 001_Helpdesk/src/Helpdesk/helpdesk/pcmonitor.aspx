<%@ Page Title="电脑字段" Language="C#" MasterPageFile="Pc.Master" AutoEventWireup="true" CodeBehind="pcmonitor.aspx.cs" Inherits="helpdesk.helpdesk.Pcmoniter" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder2" runat="server">
    <p>选中的电脑字段被批量修改时记入日志</p>
    <asp:CheckBoxList ID="cb_fileds" runat="server" RepeatColumns="4" />
    <asp:Button ID="btn_save" runat="server" Text="保存" OnClick="btn_save_Click" />
</asp:Content>
