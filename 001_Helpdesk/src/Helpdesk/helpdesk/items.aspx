<%@ Page Language="C#" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>设定问题选项</title></head>
<body>
    <form id="form1" runat="server">
        <asp:GridView ID="gv_items" runat="server" DataSourceID="sds" DataKeyNames="itemid" AutoGenerateColumns="false" EmptyDataText="还没有选项">
            <Columns><asp:BoundField DataField="item" HeaderText="选项" /><asp:CommandField ShowEditButton="true" ShowDeleteButton="true" EditText="编辑" DeleteText="删除" UpdateText="保存" CancelText="取消" /></Columns>
        </asp:GridView>
        <asp:DetailsView ID="dv_add" runat="server" DataSourceID="sds" DefaultMode="Insert" AutoGenerateRows="false" >
            <Fields><asp:BoundField DataField="item" HeaderText="新选项" /><asp:CommandField ShowInsertButton="true" ButtonType="Button" InsertText="添加" /></Fields>
        </asp:DetailsView>
        <asp:SqlDataSource ID="sds" runat="server" ConnectionString="<%$ ConnectionStrings:connectionString %>"
            SelectCommand="select itemid, item from survery_options where id=@id and activeid=@activeid order by itemid"
            InsertCommand="insert into survery_options(id, activeid, item) values(@id, @activeid, @item)"
            UpdateCommand="update survery_options set item=@item where itemid=@itemid"
            DeleteCommand="delete from survery_options where itemid=@itemid">
            <SelectParameters><asp:QueryStringParameter Name="id" QueryStringField="id" Type="Int32" /><asp:QueryStringParameter Name="activeid" QueryStringField="activeid" Type="Int32" /></SelectParameters>
            <InsertParameters><asp:QueryStringParameter Name="id" QueryStringField="id" Type="Int32" /><asp:QueryStringParameter Name="activeid" QueryStringField="activeid" Type="Int32" /></InsertParameters>
        </asp:SqlDataSource>
    </form>
</body>
</html>
