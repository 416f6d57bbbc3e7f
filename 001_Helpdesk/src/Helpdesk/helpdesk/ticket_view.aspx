<%@ Page Title="问题详情" Language="C#" MasterPageFile="helpdesk.Master" AutoEventWireup="true" CodeBehind="ticket_view.aspx.cs" Inherits="helpdesk.helpdesk.Ticket_view" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server" />
    <script type="text/javascript">
        var cc = <%= cc %>, tid = <%= id %>, timer = null;
        function Count(t, v, done) {
            var x = new XMLHttpRequest();
            x.open('GET', 'ajax/ajax_count.aspx?t=' + t + '&id=' + tid + (v == null ? '' : '&v=' + encodeURIComponent(v)), true);
            x.onload = done || function () { location.href = location.href; };
            x.send();
        }
        function Tick() { cc++; var e = document.getElementById('<%= txt_hour.ClientID %>'); if (e) e.value = (cc / 3600).toFixed(2); }
        window.onload = function () { if (document.getElementById('<%= txt_hour.ClientID %>')) timer = setInterval(Tick, 1000); };
    </script>
    <p><asp:Label ID="lbl_note" runat="server" ForeColor="Red" /></p>
    <asp:HiddenField ID="hf_isclose" runat="server" />
    <asp:Button ID="btnclose" runat="server" Text="关闭" OnClick="btnclose_Click" />
    <asp:Button ID="btnsolvedclose" runat="server" Text="解决并关闭" OnClick="btnsolvedclose_Click" />
    <asp:Button ID="btnedit" runat="server" Text="编辑" OnClick="edit_Click" />
    <asp:Button ID="btndelete" runat="server" Text="删除" OnClick="btndelete_Click" OnClientClick="return confirm('确定要删除此问题吗?');" />
    <h3>#<asp:Label ID="lbl_id" runat="server" /> <asp:Label ID="lbl_title" runat="server" /></h3>
    <table>
        <tr><td>提交人</td><td><asp:HyperLink ID="hl_username" runat="server" /> 提交时间 <asp:Label ID="lbl_createdate" runat="server" /></td></tr>
        <tr><td>联系人</td><td><asp:Label ID="lbl_contactname" runat="server" /> <asp:Label ID="lbl_contactdept" runat="server" />
            <asp:Label ID="lbl_contacttel" runat="server" /> <asp:Label ID="lbl_contactemail" runat="server" /></td></tr>
        <tr><td>分类</td><td>
            <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate>
                <asp:Panel ID="pnl_normal" runat="server">
                    <asp:Label ID="lbl_category1" runat="server" /> / <asp:Label ID="lbl_category2" runat="server" /> / <asp:Label ID="lbl_category3" runat="server" />
                    <asp:Button ID="btnchangecat" runat="server" Text="更改分类" OnClick="btnchangecat_Click" />
                </asp:Panel>
                <asp:Panel ID="pnl_edit" runat="server">
                    <asp:DropDownList ID="ddl_category1" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddl_category1_SelectedIndexChanged" />
                    <asp:DropDownList ID="ddl_category2" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddl_category2_SelectedIndexChanged" />
                    <asp:DropDownList ID="ddl_category3" runat="server" />
                    <asp:Button ID="btn_save" runat="server" Text="保存" OnClick="btn_save_Click" />
                </asp:Panel>
            </ContentTemplate></asp:UpdatePanel></td></tr>
        <tr><td>优先级</td><td><asp:UpdatePanel ID="UpdatePanel2" runat="server"><ContentTemplate>
            <asp:DropDownList ID="ddl_priority" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddl_priority_SelectedIndexChanged" />
        </ContentTemplate></asp:UpdatePanel></td></tr>
        <tr><td>状态</td><td><asp:UpdatePanel ID="UpdatePanel3" runat="server"><ContentTemplate>
            <asp:DropDownList ID="ddl_status" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddl_status_SelectedIndexChanged" />
        </ContentTemplate></asp:UpdatePanel></td></tr>
        <tr><td>解决方式</td><td><asp:UpdatePanel ID="UpdatePanel4" runat="server"><ContentTemplate>
            <asp:DropDownList ID="ddl_method" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddl_method_SelectedIndexChanged">
                <asp:ListItem Value="" Text="" /><asp:ListItem Value="电话" Text="电话" /><asp:ListItem Value="远程" Text="远程" /><asp:ListItem Value="现场" Text="现场" /><asp:ListItem Value="邮件" Text="邮件" />
            </asp:DropDownList>
        </ContentTemplate></asp:UpdatePanel></td></tr>
        <tr id="tr_count1" runat="server"><td>计时</td><td>
            <asp:PlaceHolder ID="pl_1" runat="server"><input type="button" value="开始处理" onclick="Count('init')" /></asp:PlaceHolder>
            <asp:PlaceHolder ID="pl_2" runat="server"><asp:TextBox ID="txt_hour" runat="server" ReadOnly="true" />小时
                <input type="button" value="停止计时" onclick="Count('stop')" /></asp:PlaceHolder>
            <asp:PlaceHolder ID="pl_3" runat="server"></asp:PlaceHolder></td></tr>
        <tr><td>工时</td><td><asp:TextBox ID="txt_hours3" runat="server" />
            <asp:Button ID="btnok3" runat="server" Text="保存工时" OnClientClick="Count('save', document.getElementById(this.id.replace('btnok3','txt_hours3')).value); return false;" /></td></tr>
        <tr><td>最后回复</td><td><asp:Label ID="lb_lastreply" runat="server" /></td></tr>
        <tr><td>关闭</td><td><asp:Label ID="lbl_close" runat="server" /></td></tr>
        <tr><td>电脑</td><td><asp:Label ID="lbl_pcname" runat="server" /> <asp:Label ID="lbl_assettag" runat="server" /> <asp:Label ID="lbl_serial" runat="server" />
            <asp:Label ID="lbl_mainboardserialno" runat="server" /> <asp:Label ID="lbl_mainboardmanufacturer" runat="server" /></td></tr>
        <tr><td>系统</td><td><asp:Label ID="lbl_ip" runat="server" /> <asp:Label ID="lbl_os" runat="server" /> <asp:Label ID="lbl_ie" runat="server" /> <asp:Label ID="lbl_bit32" runat="server" /></td></tr>
    </table>
    <div><asp:Label ID="lbl_contents" runat="server" /></div>
    <h4>回复</h4>
    <div id="txtNewComment" runat="server" clientidmode="Static"><textarea name="txtNewComment" rows="6" cols="80"></textarea></div>
    <asp:Button ID="btnreply" runat="server" Text="回复" OnClick="Button1_Click" />
    <asp:Repeater ID="rpt_reply" runat="server">
        <ItemTemplate>
            <div><b><%# Eval("replyuser") %></b> <%# Eval("userrole") %> <%# Eval("replydate") %><div><%# Eval("contents") %></div></div>
        </ItemTemplate>
    </asp:Repeater>
</asp:Content>
