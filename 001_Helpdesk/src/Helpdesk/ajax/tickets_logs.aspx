<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="tickets_logs.aspx.cs" Inherits="Helpdesk.ajax.tickets_logs" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>问题日志</title></head>
<body>
    <form id="form1" runat="server">
        <asp:GridView ID="gv_logs" runat="server" AutoGenerateColumns="false">
            <Columns>
                <asp:BoundField DataField="tid" HeaderText="问题编号" />
                <asp:BoundField DataField="username" HeaderText="操作人" />
                <asp:BoundField DataField="contents" HeaderText="内容" />
                <asp:BoundField DataField="adddate" HeaderText="时间" />
            </Columns>
        </asp:GridView>
    </form>
</body>
</html>
