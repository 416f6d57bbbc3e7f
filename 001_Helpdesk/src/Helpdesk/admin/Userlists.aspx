<%@ Page Title="用户列表" Language="C#" MasterPageFile="Admin.Master" AutoEventWireup="true" Inherits="AdmBase" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <script type="text/javascript">function Batch() { var ids = [], b = document.getElementsByName('cb_id'); for (var i = 0; i < b.length; i++) if (b[i].checked) ids.push(b[i].value); if (ids.length) location.href = 'EditUser_batch.aspx?uids=' + ids.join(','); }</script>
    <p><a href="Users_EditUser.aspx">添加用户</a> | <a href="javascript:Batch()">批量编辑选中</a> | <a href="User_Export_Data.aspx?types=users">导出</a></p>
    <asp:GridView ID="gv_users" runat="server" DataSourceID="sds_users" AutoGenerateColumns="false" AllowPaging="true" PageSize="50">
        <Columns>
            <asp:TemplateField><ItemTemplate><input type="checkbox" name="cb_id" value='<%# Eval("uid") %>' /></ItemTemplate></asp:TemplateField>
            <asp:HyperLinkField DataTextField="username" DataNavigateUrlFields="uid" DataNavigateUrlFormatString="Users_EditUser.aspx?id={0}" HeaderText="用户名" />
            <asp:BoundField DataField="displayname" HeaderText="姓名" />
            <asp:BoundField DataField="department" HeaderText="部门" />
            <asp:BoundField DataField="email" HeaderText="邮箱" />
        </Columns>
    </asp:GridView>
    <asp:SqlDataSource ID="sds_users" runat="server" ConnectionString="<%$ ConnectionStrings:connectionString %>" SelectCommand="select uid, username, displayname, department, email from users_users order by uid asc" />
</asp:Content>
