<%@ Page Title="知识库" Language="C#" MasterPageFile="kbase.Master" AutoEventWireup="true" CodeBehind="kbase_list.aspx.cs" Inherits="helpdesk.helpdesk.Kbase_list" %>
<%@ Register TagPrefix="su" Namespace="SiteUtils" Assembly="WebControls" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder2" runat="server">
    <ul class="breadcrumb"><li><a href="kbase_list.aspx">知识库</a></li><asp:Literal ID="breadcss" runat="server" /></ul>
    <asp:Repeater ID="rpt_cat" runat="server">
        <ItemTemplate><div><a href='kbase_list.aspx?kid=<%# Eval("id") %>'><%# HttpUtility.HtmlEncode(Eval("catname")) %></a></div></ItemTemplate>
        <FooterTemplate>
            <h4>最新文章</h4>
            <asp:Repeater ID="rpt_latest" runat="server" DataSource='<%# Helpdesk.BLL.KbaseHelper.GetKbaseList("") %>'>
                <ItemTemplate><div><a href='kbase_view.aspx?id=<%# Eval("id") %>&kid=<%# Eval("kcatid") %>'><%# Eval("title") %></a></div></ItemTemplate>
            </asp:Repeater>
        </FooterTemplate>
    </asp:Repeater>
    <h3><asp:Label ID="lbl_cat" runat="server" /></h3>
    <asp:DataList ID="dl_lists" runat="server">
        <ItemTemplate><a href='kbase_view.aspx?id=<%# Eval("id") %>&kid=<%# Eval("kcatid") %>'><%# Eval("title") %></a></ItemTemplate>
    </asp:DataList>
    <su:CollectionPager ID="pg1" runat="server" PageSize="20" />
</asp:Content>
