<%@ Page Title="满意度" Language="C#" MasterPageFile="Reporting.Master" AutoEventWireup="true" CodeBehind="manyidu.aspx.cs" Inherits="helpdesk.helpdesk.manyidu" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder2" runat="server">
    <asp:DropDownList ID="ddl_year" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddl_year_SelectedIndexChanged" />
    <asp:DropDownList ID="ddl_cat" runat="server" AutoPostBack="true" AppendDataBoundItems="true" OnSelectedIndexChanged="ddl_cat_SelectedIndexChanged"><asp:ListItem Value="" Text="全部分类" /></asp:DropDownList>
    <asp:LinkButton ID="lb_month" runat="server" Text="按月" OnClick="lb_month_Click" /> <asp:LinkButton ID="lb_quarter" runat="server" Text="按季" OnClick="lb_quarter_Click" /> <asp:LinkButton ID="lb_year" runat="server" Text="按年" OnClick="lb_year_Click" />
    <asp:Label ID="lbl_month" runat="server" />
    <asp:Label ID="lbl_data" runat="server" />
</asp:Content>
