<%@ Page Title="管理调查" Language="C#" MasterPageFile="Survery.Master" AutoEventWireup="true" CodeBehind="Survey_Mgr.aspx.cs" Inherits="helpdesk.helpdesk.Survey_Mgr" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder2" runat="server">
    <asp:GridView ID="GridView1" runat="server" DataSourceID="SqlDataSource1" DataKeyNames="id" AutoGenerateColumns="false" AllowPaging="true" PageSize="20" EmptyDataText="没有调查">
        <Columns>
            <asp:BoundField DataField="title" HeaderText="调查" />
            <asp:BoundField DataField="username" HeaderText="创建人" />
            <asp:BoundField DataField="answers" HeaderText="答卷" />
            <asp:HyperLinkField Text="设置" DataNavigateUrlFields="id" DataNavigateUrlFormatString="Step_Survey_0.aspx?activeid={0}" />
            <asp:HyperLinkField Text="问题" DataNavigateUrlFields="id" DataNavigateUrlFormatString="Step_Survey_1.aspx?activeid={0}&op=edit" />
            <asp:HyperLinkField Text="结果" DataNavigateUrlFields="id" DataNavigateUrlFormatString="Voteresult.aspx?activeid={0}" Target="_blank" />
            <asp:CommandField ShowDeleteButton="true" DeleteText="删除" />
        </Columns>
    </asp:GridView>
    <asp:SqlDataSource ID="SqlDataSource1" runat="server" ConnectionString="<%$ ConnectionStrings:connectionString %>"
        SelectCommand="select id, title, username, (select count(*) from survery_lists l where l.activeid = a.id) as answers from survery_defineactive a order by id desc"
        DeleteCommand="delete from survery_lists where activeid=@id delete from survery_options where activeid=@id delete from survery_subjects where activeid=@id delete from survery_defineactive where id=@id">
        <DeleteParameters><asp:Parameter Name="id" Type="Int32" /></DeleteParameters>
    </asp:SqlDataSource>
</asp:Content>
