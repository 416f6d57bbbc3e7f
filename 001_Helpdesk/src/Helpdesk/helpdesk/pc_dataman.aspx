<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="pc_dataman.aspx.cs" Inherits="Helpdesk.Helpdesk.PC_dataman" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>电脑管理</title></head>
<body>
    <form id="form1" runat="server">
        <p>使用年限: <a href="pc_dataman.aspx?p=year-3年以下">3年以下</a> <a href="pc_dataman.aspx?p=year-3-5年">3-5年</a> <a href="pc_dataman.aspx?p=year-5年以上">5年以上</a> | 部门:
            <asp:Repeater ID="rpt_dept" runat="server" DataSourceID="sds_dept"><ItemTemplate><a href='pc_dataman.aspx?p=<%# Server.UrlEncode("dept-" + Eval("catname")) %>'><%# Eval("catname") %></a> </ItemTemplate></asp:Repeater>
            | <a href="pc_dataman.aspx">全部</a></p>
        <p><asp:Button ID="Button1" runat="server" Text="导出Excel" OnClick="Button1_Click" /> <asp:Button ID="btn_inport" runat="server" Text="Excel导入" OnClick="btn_inport_Click" />
            <a href="Import_Data.aspx?types=pc" target="_blank">导入电脑</a> <a href="Import_Data.aspx?types=asset" target="_blank">导入外设</a> <a href="Import_Data.aspx?types=software" target="_blank">导入软件</a>
            <a href="pc_login_scan.aspx" target="_blank">登录扫描</a> <a href="pc_scaninf.aspx" target="_blank">扫描说明</a></p>
        <p>批量修改选中电脑的 <select id="op"><option value="dept">部门</option><option value="enduser">使用者</option><option value="usestatus">使用状态</option><option value="usetype">机器用途</option><option value="os">操作系统</option><option value="office">office</option></select>
            <input type="button" value="修改" onclick="Op()" /></p>
        <iframe id="opframe" style="display:none;width:420px;height:160px"></iframe>
        <asp:GridView ID="gv_list" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="50" OnRowDataBound="gv_list_RowDataBound" OnPageIndexChanging="gv_list_PageIndexChanging">
            <Columns>
                <asp:BoundField DataField="id" HeaderText="ID" />
                <asp:BoundField DataField="pcname" HeaderText="机器名" /><asp:BoundField DataField="assettag" HeaderText="资材编号" /><asp:BoundField DataField="dept" HeaderText="使用部门" />
                <asp:BoundField DataField="enduser" HeaderText="使用者" /><asp:BoundField DataField="usestatus" HeaderText="使用状态" /><asp:BoundField DataField="ip" HeaderText="IP地址" />
                <asp:BoundField DataField="os" HeaderText="操作系统" /><asp:BoundField DataField="buydate" HeaderText="购买时间" DataFormatString="{0:yyyy-MM-dd}" />
                <asp:BoundField DataField="hardwarelist" HeaderText="硬件" /><asp:BoundField DataField="softwarelist" HeaderText="软件" />
                <asp:TemplateField><ItemTemplate><input type="checkbox" name="pcid" value='<%# Eval("id") %>' /></ItemTemplate></asp:TemplateField>
            </Columns>
        </asp:GridView>
        <asp:SqlDataSource ID="sds_dept" runat="server" ConnectionString="<%$ ConnectionStrings:connectionString %>" SelectCommand="select catname from users_dept order by orderid" />
        <script type="text/javascript">
            function Op() {
                var ids = [], c = document.getElementsByName('pcid');
                for (var i = 0; i < c.length; i++) if (c[i].checked) ids.push(c[i].value);
                if (ids.length == 0) { alert('请选择电脑'); return; }
                var f = document.getElementById('opframe');
                f.src = '../ajax/pclist_op.aspx?t=' + document.getElementById('op').value + '&ids=' + ids.join(',');
                f.style.display = 'block';
            }
            function rf() { location.reload(); }
        </script>
    </form>
</body>
</html>
