<%@ Page Title="调查" Language="C#" MasterPageFile="Survery.Master" AutoEventWireup="true" CodeBehind="Survery_List.aspx.cs" Inherits="helpdesk.helpdesk.Survery_List" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder2" runat="server">
    <asp:GridView ID="GridView1" runat="server" DataSourceID="SqlDataSource1" AutoGenerateColumns="false" AllowPaging="true" PageSize="20" EmptyDataText="没有调查">
        <Columns>
            <asp:HyperLinkField DataTextField="title" DataNavigateUrlFields="id" DataNavigateUrlFormatString="Pages.aspx?activeid={0}" Target="_blank" HeaderText="调查" />
            <asp:BoundField DataField="begintime" HeaderText="开始" DataFormatString="{0:yyyy-MM-dd}" />
            <asp:BoundField DataField="endtime" HeaderText="结束" DataFormatString="{0:yyyy-MM-dd}" />
            <asp:TemplateField><ItemTemplate><asp:HyperLink runat="server" NavigateUrl='<%# "Voteresult.aspx?activeid=" + Eval("id") %>' Target="_blank" Text="结果" Visible='<%# Eval("ispublicresult").ToString() == "1" %>' /></ItemTemplate></asp:TemplateField>
        </Columns>
    </asp:GridView>
    <asp:SqlDataSource ID="SqlDataSource1" runat="server" ConnectionString="<%$ ConnectionStrings:connectionString %>" SelectCommand="select id, title, begintime, endtime, ispublicresult from survery_defineactive order by id desc" />
</asp:Content>
