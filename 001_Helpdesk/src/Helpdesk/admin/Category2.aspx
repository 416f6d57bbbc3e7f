<%@ Page Title="二级分类" Language="C#" MasterPageFile="Admin.Master" AutoEventWireup="true" CodeBehind="Category2.aspx.cs" Inherits="Helpdesk.Admin.Category2" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <script type="text/javascript">function SetIds() { var ids = [], b = document.getElementsByName("cb_id"); for (var i = 0; i < b.length; i++) if (b[i].checked) ids.push(b[i].value); document.getElementsByName("hf_ids")[0].value = ids.join(","); return ids.length > 0; }</script>
    <input type="hidden" name="hf_ids" />
    上级 <asp:DropDownList ID="ddl_parentcategory" runat="server" AutoPostBack="true" />
    名称 <asp:TextBox ID="txt_catname" runat="server" /><asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txt_catname" ErrorMessage="*" />
    排序 <asp:TextBox ID="txt_orderid" runat="server" Text="0" Columns="4" />
    负责人(用户名;用户名) <asp:TextBox ID="txt_usernames" runat="server" /> <asp:Button ID="btn_add" runat="server" Text="添加" OnClick="btn_add_Click" />
    <asp:GridView ID="GridView1" runat="server" DataSourceID="SqlDataSource1" AutoGenerateColumns="false" DataKeyNames="id" OnRowUpdating="GridView1_RowUpdating">
        <Columns>
            <asp:TemplateField><ItemTemplate><input type="checkbox" name="cb_id" value='<%# Eval("id") %>' /><asp:HiddenField ID="hf_id" runat="server" Value='<%# Eval("id") %>' /></ItemTemplate></asp:TemplateField>
            <asp:BoundField DataField="catname" HeaderText="名称" ReadOnly="true" />
            <asp:TemplateField HeaderText="排序"><ItemTemplate><asp:TextBox ID="txt_orderid" runat="server" Text='<%# Eval("orderid") %>' Columns="4" /></ItemTemplate></asp:TemplateField>
            <asp:BoundField DataField="usernames" HeaderText="负责人" />
            <asp:CommandField ShowEditButton="true" />
        </Columns>
    </asp:GridView>
    <asp:LinkButton ID="lb_delete" runat="server" Text="删除选中" OnClick="lb_delete_Click" OnClientClick="return SetIds() &amp;&amp; confirm('确定删除吗?');" />
    <asp:LinkButton ID="lb_update_order" runat="server" Text="更新排序" OnClick="lb_update_order_Click" />
    <asp:SqlDataSource ID="SqlDataSource1" runat="server" ConnectionString="<%$ ConnectionStrings:connectionString %>" OnUpdating="SqlDataSource1_Updating" SelectCommand="select id, catname, orderid, usernames from helphesk_categories where parentid=@parentid order by orderid asc" UpdateCommand="update helphesk_categories set usernames=usernames where id=@id">
        <SelectParameters><asp:ControlParameter Name="parentid" ControlID="ddl_parentcategory" PropertyName="SelectedValue" Type="Int32" /></SelectParameters>
        <UpdateParameters><asp:Parameter Name="id" Type="Int32" /></UpdateParameters>
    </asp:SqlDataSource>
</asp:Content>
