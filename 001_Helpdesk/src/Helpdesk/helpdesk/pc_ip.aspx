<%@ Page Title="IP概况" Language="C#" MasterPageFile="Pc.Master" AutoEventWireup="true" CodeBehind="pc_ip.aspx.cs" Inherits="helpdesk.helpdesk.pc_ip" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder2" runat="server">
    <p><asp:Label ID="ip_intro" runat="server" /></p>
    <asp:DropDownList ID="ddl_types" runat="server">
        <asp:ListItem Value="" Text="全部" /><asp:ListItem Value="电脑" /><asp:ListItem Value="外设" /><asp:ListItem Value="服务器" />
    </asp:DropDownList>
    IP <asp:TextBox ID="ip1" runat="server" /> - <asp:TextBox ID="ip2" runat="server" />
    归属 <asp:TextBox ID="belongto" runat="server" />
    <asp:TextBox ID="txt_ip1" runat="server" style="display:none" /><asp:TextBox ID="txt_ip2" runat="server" style="display:none" />
    <asp:Button ID="btn_search" runat="server" Text="查找" OnClientClick="Ranges();" />
    <asp:ListView ID="lv_lists" runat="server" DataSourceID="sds">
        <LayoutTemplate><table><tr><th>IP</th><th>类型</th><th>名称</th><th>MAC</th><th>归属</th><th>部门</th><th>使用人</th></tr><tr id="itemPlaceholder" runat="server" /></table></LayoutTemplate>
        <ItemTemplate><tr><td><%# Eval("ip") %></td><td><%# Eval("types") %></td><td><%# Eval("name") %></td><td><%# Eval("mac") %></td><td><%# Eval("belongto") %></td><td><%# Eval("dept") %></td><td><%# Eval("enduser") %></td></tr></ItemTemplate>
        <EmptyDataTemplate>没有找到IP</EmptyDataTemplate>
    </asp:ListView>
    <asp:DataPager ID="DataPager1" runat="server" PagedControlID="lv_lists" PageSize="50"><Fields><asp:NumericPagerField /></Fields></asp:DataPager>
    <asp:SqlDataSource ID="sds" runat="server" ConnectionString="<%$ ConnectionStrings:connectionString %>"
        SelectCommand="select * from (select t.*, cast(parsename(ip,4) as bigint)*16777216 + cast(parsename(ip,3) as bigint)*65536 + cast(parsename(ip,2) as bigint)*256 + cast(parsename(ip,1) as bigint) as ipnum
            from (select N'电脑' types, pcname name, ip, mac, belongto, dept, enduser from helpdesk_pc union all select N'外设', assetname, ip, mac, belongto, dept, enduser from helpdesk_pc_asset union all select N'服务器', friendname, ip, '', '', '', '' from helpdesk_svr) t
            where ip like '%.%.%.%') x
            where (@types='' or types=@types) and (@belongto='' or belongto like '%' + @belongto + '%')
            and (@n1='' or ipnum &gt;= cast(@n1 as bigint)) and (@n2='' or ipnum &lt;= cast(@n2 as bigint))
            order by ipnum">
        <SelectParameters>
            <asp:ControlParameter Name="types" ControlID="ddl_types" PropertyName="SelectedValue" Type="String" ConvertEmptyStringToNull="false" />
            <asp:ControlParameter Name="belongto" ControlID="belongto" PropertyName="Text" Type="String" ConvertEmptyStringToNull="false" />
            <asp:ControlParameter Name="n1" ControlID="txt_ip1" PropertyName="Text" Type="String" ConvertEmptyStringToNull="false" />
            <asp:ControlParameter Name="n2" ControlID="txt_ip2" PropertyName="Text" Type="String" ConvertEmptyStringToNull="false" />
        </SelectParameters>
    </asp:SqlDataSource>
    <p>说明 <asp:TextBox ID="txt_intro" runat="server" TextMode="MultiLine" Columns="60" /> <input type="button" value="保存说明" onclick="SaveIntro()" /></p>
    <script type="text/javascript">
        // 八位十进制 转10位int, as convertIpTo10 does
        function ToInt(ip) {
            var p = ip.split('.');
            return p.length == 4 ? ((+p[0]) * 16777216 + (+p[1]) * 65536 + (+p[2]) * 256 + (+p[3])).toString() : '';
        }
        function Ranges() {
            document.getElementById('<%= txt_ip1.ClientID %>').value = ToInt(document.getElementById('<%= ip1.ClientID %>').value);
            document.getElementById('<%= txt_ip2.ClientID %>').value = ToInt(document.getElementById('<%= ip2.ClientID %>').value);
        }
        function SaveIntro() {
            var x = new XMLHttpRequest(); x.open('POST', 'ajax/update_intro.aspx', false); x.setRequestHeader('Content-Type', 'application/x-www-form-urlencoded');
            x.send('t=ip&txt=' + encodeURIComponent(encodeURIComponent(document.getElementById('<%= txt_intro.ClientID %>').value))); location.reload();
        }
    </script>
</asp:Content>
