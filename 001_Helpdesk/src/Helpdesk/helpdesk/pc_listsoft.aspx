<%@ Page Title="软件列表" Language="C#" MasterPageFile="Pc.Master" AutoEventWireup="true" CodeBehind="pc_listsoft.aspx.cs" Inherits="helpdesk.helpdesk.pc_listsoft" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder2" runat="server">
    <asp:DropDownList ID="ddl_types" runat="server" AppendDataBoundItems="true"><asp:ListItem Value="" Text="全部类型" /></asp:DropDownList>
    <asp:TextBox ID="txt_search" runat="server" /> <asp:Button ID="Button1" runat="server" Text="查找" OnClick="Button1_Click" />
    <asp:GridView ID="gv_list" runat="server" DataSourceID="SqlDataSource1" AutoGenerateColumns="false" DataKeyNames="id" AllowPaging="true" PageSize="30" OnRowDataBound="gv_list_RowDataBound">
        <Columns>
            <asp:TemplateField><ItemTemplate><input type="checkbox" id="CheckBox1" runat="server" value='<%# Eval("id") %>' /></ItemTemplate></asp:TemplateField>
            <asp:HyperLinkField DataTextField="softwarename" DataNavigateUrlFields="id" DataNavigateUrlFormatString="pc_addeditsoftware.aspx?id={0}" HeaderText="名称" />
            <asp:BoundField DataField="version" HeaderText="版本" />
            <asp:BoundField DataField="dept" HeaderText="部门" />
            <asp:BoundField HeaderText="类型" />
            <asp:BoundField DataField="limitedusers" HeaderText="授权数" />
            <asp:BoundField DataField="expiredate" HeaderText="过期" />
        </Columns>
    </asp:GridView>
    <asp:Button ID="btndelete" runat="server" Text="删除选中" OnClick="btndelete_Click" OnClientClick="return confirm('确定删除吗?');" />
    <asp:SqlDataSource ID="SqlDataSource1" runat="server" ConnectionString="<%$ ConnectionStrings:connectionString %>"
        SelectCommand="select id, softwarename, version, dept, types, limitedusers, expiredate from helpdesk_software where (@types='' or types=@types) and (softwarename like '%' + @key + '%' or serialno like '%' + @key + '%') order by id desc">
        <SelectParameters>
            <asp:ControlParameter Name="types" ControlID="ddl_types" PropertyName="SelectedValue" Type="String" ConvertEmptyStringToNull="false" />
            <asp:ControlParameter Name="key" ControlID="txt_search" PropertyName="Text" Type="String" ConvertEmptyStringToNull="false" />
        </SelectParameters>
    </asp:SqlDataSource>
</asp:Content>
