<%@ Page Title="参数设置" Language="C#" MasterPageFile="Pc.Master" AutoEventWireup="true" CodeBehind="pcparam.aspx.cs" Inherits="helpdesk.helpdesk.Pcparam" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder2" runat="server">
    <div id="div_1" runat="server"><a class='<%= IsHover("usestatus") %>' href="pcparam.aspx?types=usestatus">使用状态</a> <a class='<%= IsHover("usetype") %>' href="pcparam.aspx?types=usetype">电脑类型</a> <a class='<%= IsHover("os") %>' href="pcparam.aspx?types=os">操作系统</a> <a class='<%= IsHover("office") %>' href="pcparam.aspx?types=office">办公软件</a></div>
    <div id="div_2" runat="server"><a class='<%= IsHover("assettype") %>' href="pcparam.aspx?types=assettype">外设类型</a></div>
    <div id="div_3" runat="server"><a class='<%= IsHover("repairstatus") %>' href="pcparam.aspx?types=repairstatus">维修状态</a></div>
    <div id="div_4" runat="server"><a class='<%= IsHover("softtype") %>' href="pcparam.aspx?types=softtype">软件类型</a></div>
    <p>名称 <asp:TextBox ID="txt_cat" runat="server" /> <asp:Button ID="txt_add" runat="server" Text="添加" OnClick="txt_add_Click" /></p>
    <asp:GridView ID="GridView1" runat="server" DataSourceID="SqlDataSource1" AutoGenerateColumns="false" DataKeyNames="id">
        <Columns>
            <asp:BoundField DataField="paramname" HeaderText="名称" />
            <asp:BoundField DataField="orderid" HeaderText="排序" />
            <asp:CommandField ShowEditButton="true" ShowDeleteButton="true" />
        </Columns>
    </asp:GridView>
    <asp:SqlDataSource ID="SqlDataSource1" runat="server" ConnectionString="<%$ ConnectionStrings:connectionString %>"
        SelectCommand="select id, paramname, orderid from helpdesk_pc_param where types=@types order by orderid asc, id asc"
        UpdateCommand="update helpdesk_pc_param set paramname=@paramname, orderid=@orderid where id=@id"
        DeleteCommand="delete from helpdesk_pc_param where id=@id">
        <SelectParameters><asp:QueryStringParameter Name="types" QueryStringField="types" DefaultValue="usestatus" Type="String" /></SelectParameters>
        <UpdateParameters><asp:Parameter Name="paramname" Type="String" /><asp:Parameter Name="orderid" Type="Int32" DefaultValue="0" /><asp:Parameter Name="id" Type="Int32" /></UpdateParameters>
        <DeleteParameters><asp:Parameter Name="id" Type="Int32" /></DeleteParameters>
    </asp:SqlDataSource>
</asp:Content>
