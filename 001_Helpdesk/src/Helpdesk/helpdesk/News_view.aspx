<%@ Page Title="新闻" Language="C#" MasterPageFile="News.master" AutoEventWireup="true" CodeBehind="News_view.aspx.cs" Inherits="helpdesk.helpdesk.News_view" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder2" runat="server">
    <asp:FormView ID="FormView1" runat="server">
        <ItemTemplate><h3><%# Eval("title") %></h3><p><%# Eval("addby") %> <%# Eval("createdate") %></p><div><%# Eval("contents") %></div></ItemTemplate>
    </asp:FormView>
</asp:Content>
