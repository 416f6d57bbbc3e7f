<%@ Page Title="知识库" Language="C#" MasterPageFile="kbase.Master" AutoEventWireup="true" CodeBehind="kbase_view.aspx.cs" Inherits="helpdesk.helpdesk.Kbase_view" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder2" runat="server">
    <ul class="breadcrumb"><li><a href="kbase_list.aspx">知识库</a></li><asp:Literal ID="breadcss" runat="server" /></ul>
    <asp:FormView ID="FormView1" runat="server">
        <ItemTemplate>
            <h3><%# Eval("title") %></h3>
            <p><%# Eval("addby") %> <%# Eval("createdate") %> 阅读 <%# Eval("click") %></p>
            <div><%# Eval("contents") %></div>
            <p><a href="javascript:void(0)" onclick="Zan(<%# Eval("id") %>,'good')">有用 (<%# Eval("good") %>)</a>
               <a href="javascript:void(0)" onclick="Zan(<%# Eval("id") %>,'bad')">没用 (<%# Eval("bad") %>)</a></p>
        </ItemTemplate>
    </asp:FormView>
    <script type="text/javascript">
        function Zan(id, t) { var x = new XMLHttpRequest(); x.open('GET', 'zan.aspx?id=' + id + '&types=' + t, true); x.onload = function () { alert('谢谢'); }; x.send(); }
    </script>
</asp:Content>
