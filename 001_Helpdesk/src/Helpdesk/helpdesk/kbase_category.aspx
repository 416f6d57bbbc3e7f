<%@ Page Title="知识库类别" Language="C#" MasterPageFile="kbase.Master" AutoEventWireup="true" CodeBehind="kbase_category.aspx.cs" Inherits="helpdesk.helpdesk.Kbase_category" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder2" runat="server">
    <asp:HiddenField ID="hf_catname" runat="server" /><asp:HiddenField ID="hf_types" runat="server" /><asp:HiddenField ID="hf_pid" runat="server" />
    <table>
        <tr><td>类别名称</td><td><asp:TextBox ID="catname" runat="server" /></td></tr>
        <tr><td>上级类别</td><td><asp:DropDownList ID="parentname" runat="server"><asp:ListItem Value="0" Text="顶级类别" /></asp:DropDownList></td></tr>
        <tr><td>可见角色</td><td><asp:CheckBoxList ID="cbl_role" runat="server" RepeatDirection="Horizontal" /></td></tr>
        <tr><td>排序</td><td><asp:TextBox ID="orderid" runat="server" Text="0" /></td></tr>
    </table>
    <asp:Button ID="add" runat="server" Text="添加类别" OnClick="btnAdd_Click" />
    <asp:Button ID="del" runat="server" Text="删除" Visible="false" OnClick="del_Click" OnClientClick="return confirm('确定删除吗?');" />
    <asp:Button ID="Button1" runat="server" Text="返回" OnClick="Button1_Click" />
</asp:Content>
