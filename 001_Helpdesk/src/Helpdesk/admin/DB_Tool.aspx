<%@ Page Title="系统工具" Language="C#" MasterPageFile="Admin.Master" AutoEventWireup="true" CodeBehind="DB_Tool.aspx.cs" Inherits="Helpdesk.Admin.DB_Tool" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <p><asp:CheckBox ID="cb_view" runat="server" Text="所有支持人员可查看全部问题" /> <asp:Button ID="btn_save_viewall" runat="server" Text="保存" OnClick="btn_save_viewall_Click" /></p>
    <p><asp:CheckBox ID="cb_rate" runat="server" Text="启用评价" /> <asp:Button ID="btn_rate" runat="server" Text="保存" OnClick="btn_rate_Click" /></p>
    <p>总是抄送 <asp:TextBox ID="txt_alwayto" runat="server" Columns="50" /> <asp:Button ID="btn_alwayto" runat="server" Text="保存" OnClick="btn_alwayto_Click" /></p>
    <p>允许上传的附件 <asp:TextBox ID="txt_attach" runat="server" Columns="50" /> <asp:Button ID="btn_save_ext" runat="server" Text="保存" OnClick="btn_save_ext_Click" /></p>
    <p><asp:Button ID="btn_back" runat="server" Text="备份数据库" OnClick="btn_back_ext_Click" />
       <asp:Button ID="btn_del" runat="server" Text="清空数据" OnClick="btn_del_ext_Click" OnClientClick="return confirm(确定清空数据吗?);" />
       <asp:Button ID="btn_clear" runat="server" Text="清空临时文件" OnClick="btn_clear_ext_Click" />
       <asp:Button ID="btn_install" runat="server" Text="执行数据库脚本" OnClick="btn_install_ext_Click" OnClientClick="return confirm('确定执行吗?');" /></p>
</asp:Content>
