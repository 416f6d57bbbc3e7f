<%@ Page Title="新闻管理" Language="C#" MasterPageFile="News.master" AutoEventWireup="true" CodeBehind="News_mgr.aspx.cs" Inherits="helpdesk.helpdesk.News_mgr" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder2" runat="server">
    <asp:GridView ID="GridView1" runat="server" DataSourceID="SqlDataSource1" AutoGenerateColumns="false" DataKeyNames="id" AllowPaging="true" PageSize="20">
        <Columns>
            <asp:HyperLinkField DataTextField="title" DataNavigateUrlFields="id" DataNavigateUrlFormatString="News_addNews.aspx?id={0}" HeaderText="标题" />
            <asp:BoundField DataField="catname" HeaderText="类别" />
            <asp:BoundField DataField="istop" HeaderText="置顶" />
            <asp:BoundField DataField="createdate" HeaderText="时间" />
            <asp:CommandField ShowDeleteButton="true" DeleteText="删除" />
        </Columns>
    </asp:GridView>
    <asp:SqlDataSource ID="SqlDataSource1" runat="server" ConnectionString="<%$ ConnectionStrings:connectionString %>"
        SelectCommand="select helpdesk_news.id, title, catname, istop, createdate from helpdesk_news left join helpdesk_newscat on helpdesk_news.catid=helpdesk_newscat.id order by helpdesk_news.id desc"
        DeleteCommand="delete from helpdesk_news where id=@id">
        <DeleteParameters><asp:Parameter Name="id" Type="Int32" /></DeleteParameters>
    </asp:SqlDataSource>
</asp:Content>
