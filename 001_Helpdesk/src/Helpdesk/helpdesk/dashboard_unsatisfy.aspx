<%@ Page Title="不满意" Language="C#" MasterPageFile="dashboard.Master" AutoEventWireup="true" CodeBehind="dashboard_unsatisfy.aspx.cs" Inherits="helpdesk.helpdesk.Dashboard_unsatisfy" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder2" runat="server">
    <asp:DropDownList ID="ddl_givestatus" runat="server"><asp:ListItem Value="" Text="全部" /><asp:ListItem Value="0" Text="未处理" /><asp:ListItem Value="1" Text="已处理" /></asp:DropDownList>
    关键字 <asp:TextBox ID="txt_key" runat="server" />
    <asp:Button ID="Button1" runat="server" Text="查找" />
    <asp:GridView ID="gv_list" runat="server" DataSourceID="SqlDataSource1" AutoGenerateColumns="false" OnRowCommand="gv_list_RowCommand">
        <Columns>
            <asp:HyperLinkField DataTextField="tid" DataNavigateUrlFields="tid" DataNavigateUrlFormatString="ticket_view.aspx?id={0}" HeaderText="问题" />
            <asp:BoundField DataField="username" HeaderText="用户" />
            <asp:BoundField DataField="supportuser" HeaderText="处理人" />
            <asp:BoundField DataField="totaltext" HeaderText="评价" />
            <asp:BoundField DataField="note" HeaderText="原因" />
            <asp:BoundField DataField="createdate" HeaderText="时间" />
            <asp:TemplateField HeaderText="处理">
                <ItemTemplate><asp:Button runat="server" Text="已处理" CommandName="isprocess" CommandArgument='<%# Eval("id") %>' Visible='<%# Eval("isprocess").ToString() == "0" %>' /></ItemTemplate>
            </asp:TemplateField>
        </Columns>
    </asp:GridView>
    <asp:SqlDataSource ID="SqlDataSource1" runat="server" ConnectionString="<%$ ConnectionStrings:connectionString %>"
        SelectCommand="select * from Helpdesk_PointList where totalpoint &lt; 3 and (@isprocess='' or isprocess=@isprocess) and (username like '%' + @key + '%' or note like '%' + @key + '%' or supportuser like '%' + @key + '%') order by id desc">
        <SelectParameters>
            <asp:ControlParameter Name="isprocess" ControlID="ddl_givestatus" PropertyName="SelectedValue" Type="String" ConvertEmptyStringToNull="false" />
            <asp:ControlParameter Name="key" ControlID="txt_key" PropertyName="Text" Type="String" ConvertEmptyStringToNull="false" />
        </SelectParameters>
    </asp:SqlDataSource>
</asp:Content>
