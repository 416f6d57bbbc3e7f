<%@ Page Title="提交问题" Language="C#" MasterPageFile="Ticket.Master" AutoEventWireup="true" CodeBehind="ticket_new.aspx.cs" Inherits="helpdesk.helpdesk.Ticket_New" %>
<%@ Register Src="HtmlEdit.ascx" TagName="HtmlEdit" TagPrefix="uc" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder2" runat="server">
    <p><asp:Label ID="lbl_intro" runat="server" /></p>
    <asp:PlaceHolder ID="pl_update" runat="server" Visible="false">
        <asp:TextBox ID="txt_intro" runat="server" TextMode="MultiLine" Columns="80" Rows="3" />
        <input type="button" value="保存说明" onclick="SaveIntro()" />
        <script type="text/javascript">
            function SaveIntro() {
                var x = new XMLHttpRequest();
                x.open('POST', 'ajax/update_intro.aspx', true);
                x.setRequestHeader('Content-Type', 'application/x-www-form-urlencoded');
                x.send('t=ticket&txt=' + encodeURIComponent(encodeURIComponent(document.getElementById('<%= txt_intro.ClientID %>').value)));
                alert('已保存');
            }
        </script>
    </asp:PlaceHolder>
    <asp:UpdatePanel ID="UpdatePanel1" runat="server">
        <ContentTemplate>
            分类：<asp:DropDownList ID="ddl_category1" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddl_category1_SelectedIndexChanged" />
            <asp:DropDownList ID="ddl_category2" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddl_category2_SelectedIndexChanged" />
            <asp:DropDownList ID="ddl_category3" runat="server" />
        </ContentTemplate>
    </asp:UpdatePanel>
    <table>
        <tr><td>标题</td><td><asp:TextBox ID="txt_title" runat="server" Columns="60" />
            <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txt_title" ErrorMessage="请输入标题" /></td></tr>
        <tr><td>优先级</td><td><asp:DropDownList ID="ddl_priority" runat="server" />
            <asp:DataList ID="DataList1" runat="server" RepeatDirection="Horizontal">
                <ItemTemplate><span style='color:<%# Eval("color") %>'><%# Eval("name") %>: <%# Eval("sla") %>小时</span></ItemTemplate>
            </asp:DataList></td></tr>
        <asp:PlaceHolder ID="pl_admin" runat="server" Visible="false">
            <tr><td>状态</td><td><asp:DropDownList ID="ddl_status" runat="server" /></td></tr>
        </asp:PlaceHolder>
        <tr><td>联系人</td><td><asp:TextBox ID="txt_contactname" runat="server" />
            <asp:RequiredFieldValidator ID="RequiredFieldValidator4" runat="server" ControlToValidate="txt_contactname" ErrorMessage="请输入联系人" /></td></tr>
        <tr><td>部门</td><td><asp:TextBox ID="txt_contactdept" runat="server" />
            <asp:RequiredFieldValidator ID="RequiredFieldValidator6" runat="server" ControlToValidate="txt_contactdept" ErrorMessage="请输入部门" /></td></tr>
        <tr><td>电话</td><td><asp:TextBox ID="txt_contacttel" runat="server" />
            <asp:RequiredFieldValidator ID="RequiredFieldValidator7" runat="server" ControlToValidate="txt_contacttel" ErrorMessage="请输入电话" /></td></tr>
        <tr><td>邮箱</td><td><asp:TextBox ID="txt_contactemail" runat="server" />
            <asp:RequiredFieldValidator ID="RequiredFieldValidator8" runat="server" ControlToValidate="txt_contactemail" ErrorMessage="请输入邮箱" /></td></tr>
        <tr><td>内容</td><td><uc:HtmlEdit ID="txt_contents" runat="server" HtmlModule="multiline" /></td></tr>
        <tr><td>资产编号</td><td><asp:TextBox ID="assettag" runat="server" /> 序列号 <asp:TextBox ID="serial" runat="server" /></td></tr>
        <tr><td>电脑名</td><td><asp:TextBox ID="pcname" runat="server" /> 操作系统 <asp:TextBox ID="os" runat="server" /></td></tr>
        <tr><td>主板序列号</td><td><asp:TextBox ID="txt_mainboardserialno" runat="server" /> 主板厂商 <asp:TextBox ID="txt_mainboardmanufacturer" runat="server" /></td></tr>
        <tr><td>IP</td><td><asp:TextBox ID="ip" runat="server" /> 32位 <asp:TextBox ID="bit32" runat="server" /></td></tr>
        <tr><td>检查人</td><td><asp:TextBox ID="usercheck" runat="server" /> 浏览器 <asp:TextBox ID="ie" runat="server" /></td></tr>
    </table>
    <asp:Button ID="Button1" runat="server" Text="提交问题" OnClick="Button1_Click" />
</asp:Content>
