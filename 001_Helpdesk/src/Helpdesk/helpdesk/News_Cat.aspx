<%@ Page Title="新闻类别" Language="C#" MasterPageFile="News.master" AutoEventWireup="true" CodeBehind="News_Cat.aspx.cs" Inherits="helpdesk.helpdesk.News_Cat" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder2" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server" />
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate>
        <asp:DetailsView ID="DetailsView1" runat="server" DataSourceID="SqlDataSource1" DefaultMode="Insert" AutoGenerateRows="false">
            <Fields>
                <asp:BoundField DataField="catname" HeaderText="类别名称" />
                <asp:BoundField DataField="orderid" HeaderText="排序" />
                <asp:CommandField ShowInsertButton="true" InsertText="添加" />
            </Fields>
        </asp:DetailsView>
        <asp:GridView ID="GridView1" runat="server" DataSourceID="SqlDataSource1" AutoGenerateColumns="false" DataKeyNames="id">
            <Columns>
                <asp:BoundField DataField="id" HeaderText="编号" ReadOnly="true" />
                <asp:BoundField DataField="catname" HeaderText="类别名称" />
                <asp:BoundField DataField="orderid" HeaderText="排序" />
                <asp:CommandField ShowEditButton="true" ShowDeleteButton="true" />
            </Columns>
        </asp:GridView>
    </ContentTemplate></asp:UpdatePanel>
    <asp:SqlDataSource ID="SqlDataSource1" runat="server" ConnectionString="<%$ ConnectionStrings:connectionString %>"
        SelectCommand="select id, catname, orderid from helpdesk_newscat order by orderid asc"
        InsertCommand="insert into helpdesk_newscat(catname, orderid) values(@catname, @orderid)"
        UpdateCommand="update helpdesk_newscat set catname=@catname, orderid=@orderid where id=@id"
        DeleteCommand="delete from helpdesk_newscat where id=@id">
        <InsertParameters><asp:Parameter Name="catname" Type="String" /><asp:Parameter Name="orderid" Type="Int32" DefaultValue="0" /></InsertParameters>
        <UpdateParameters><asp:Parameter Name="catname" Type="String" /><asp:Parameter Name="orderid" Type="Int32" DefaultValue="0" /><asp:Parameter Name="id" Type="Int32" /></UpdateParameters>
        <DeleteParameters><asp:Parameter Name="id" Type="Int32" /></DeleteParameters>
    </asp:SqlDataSource>
</asp:Content>
