<%@ Page Title="服务器列表" Language="C#" MasterPageFile="helpdesk.Master" AutoEventWireup="true" CodeBehind="Svr_List.aspx.cs" Inherits="helpdesk.helpdesk.Svr_List" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <p><asp:Label ID="ip_intro" runat="server" /> <a href="Svr_Add.aspx" target="_blank">添加服务器</a></p>
    <table><tr><td valign="top">
        <asp:TreeView ID="tv_dept" runat="server" OnSelectedNodeChanged="tv_dept_SelectedNodeChanged" ExpandDepth="2">
            <Nodes><asp:TreeNode Text="服务器" Value="root" /></Nodes>
        </asp:TreeView>
    </td><td valign="top">
        <asp:PlaceHolder ID="pl_edit" runat="server">
            磁盘告警(G) <asp:TextBox ID="txt_size" runat="server" Columns="4" /> 通知 <asp:TextBox ID="txt_email" runat="server" />
            <input type="button" value="保存" onclick="Save()" />
            <script type="text/javascript">
                function Post(t, v) { var x = new XMLHttpRequest(); x.open('POST', 'ajax/update_intro.aspx', false); x.setRequestHeader('Content-Type', 'application/x-www-form-urlencoded'); x.send('t=' + t + '&txt=' + encodeURIComponent(encodeURIComponent(v))); }
                function Save() { Post('disk', document.getElementById('<%= txt_size.ClientID %>').value); Post('mail', document.getElementById('<%= txt_email.ClientID %>').value); alert('已保存'); }
            </script>
        </asp:PlaceHolder>
        <asp:PlaceHolder ID="ph_detail" runat="server" Visible="false">
            <asp:FormView ID="fv_detail" runat="server">
                <ItemTemplate><h3><%# HttpUtility.HtmlEncode(Eval("friendname")) %> (<%# HttpUtility.HtmlEncode(Eval("ip")) %>)</h3><p><%# Eval("svrtype") %> <%# HttpUtility.HtmlEncode(Eval("note")) %></p></ItemTemplate>
            </asp:FormView>
            <a href='Svr_Add.aspx?id=<%= id %>' target="_blank">编辑</a>
            <asp:GridView ID="gv_list" runat="server" AutoGenerateColumns="true" />
        </asp:PlaceHolder>
    </td></tr></table>
</asp:Content>
