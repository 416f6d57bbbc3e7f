<%@ Page Title="文件管理" Language="C#" MasterPageFile="Admin.Master" AutoEventWireup="true" CodeBehind="File_Mgr.aspx.cs" Inherits="Vote.Admin.File_Mgr" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <p>当前目录：<asp:Label ID="lbl_currentpath" runat="server" /> <asp:Label ID="lb_root" runat="server" /></p>
    <table><tr><td valign="top">
        <asp:TreeView ID="tvFolders" runat="server" OnTreeNodePopulate="PopulateNode" OnSelectedNodeChanged="TvFolders_SelectedNodeChanged" />
    </td><td valign="top">
        <asp:GridView ID="gvFolderItems" runat="server" AutoGenerateColumns="false" OnRowDataBound="GvFolderItems_RowDataBound" OnRowCommand="GvFolderItems_RowCommand">
            <Columns>
                <asp:TemplateField HeaderText="名称"><ItemTemplate>
                    <asp:ImageButton ID="btnItemIcon" runat="server" CommandArgument='<%# Eval("Name") %>' />
                    <asp:LinkButton ID="btnItemName" runat="server" Text='<%# Eval("Name") %>' CommandArgument='<%# Eval("Name") %>' />
                    <asp:HiddenField ID="hf_isfolder" runat="server" />
                </ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="大小"><ItemTemplate><asp:Label ID="lblSize" runat="server" /></ItemTemplate></asp:TemplateField>
                <asp:BoundField DataField="LastWriteTime" HeaderText="修改时间" />
                <asp:TemplateField><ItemTemplate>
                    <asp:ImageButton ID="ib_edit" runat="server" ImageUrl="~/admin/icon/txt.gif" AlternateText="编辑" OnClientClick='<%# "window.open(\"File_Edit.aspx?f=\" + encodeURIComponent(document.getElementById(\"" + lbl_currentpath.ClientID + "\").innerText + \"/" + Eval("Name") + "\")); return false;" %>' />
                    <asp:ImageButton ID="ib_del" runat="server" ImageUrl="~/admin/icon/file.gif" AlternateText="删除" CommandName="DeleteFolder" CommandArgument='<%# Eval("Name") %>' OnClientClick="return confirm('确定删除吗?');" />
                </ItemTemplate></asp:TemplateField>
            </Columns>
        </asp:GridView>
    </td></tr></table>
</asp:Content>
