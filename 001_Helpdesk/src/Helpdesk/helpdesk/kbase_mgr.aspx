<%@ Page Title="文章管理" Language="C#" MasterPageFile="kbase.Master" AutoEventWireup="true" CodeBehind="kbase_mgr.aspx.cs" Inherits="helpdesk.helpdesk.Kbase_mgr" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder2" runat="server">
    <script type="text/javascript">
        function SetIds() {
            var ids = [], boxes = document.getElementsByName('cb_id');
            for (var i = 0; i < boxes.length; i++) if (boxes[i].checked) ids.push(boxes[i].value);
            document.getElementsByName('hf_ids')[0].value = ids.join(',');
            return ids.length > 0;
        }
    </script>
    <input type="hidden" name="hf_ids" />
    标题 <asp:TextBox ID="txt_key" runat="server" />
    <asp:DropDownList ID="parentname" runat="server"><asp:ListItem Value="" Text="全部类别" /></asp:DropDownList>
    <asp:Button ID="btn_search" runat="server" Text="查找" />
    <asp:GridView ID="GridView1" runat="server" DataSourceID="SqlDataSource1" AutoGenerateColumns="false" AllowPaging="true" PageSize="20" DataKeyNames="id">
        <Columns>
            <asp:TemplateField><ItemTemplate><input type="checkbox" name="cb_id" value='<%# Eval("id") %>' /></ItemTemplate></asp:TemplateField>
            <asp:HyperLinkField DataTextField="title" DataNavigateUrlFields="id" DataNavigateUrlFormatString="Kbase_add.aspx?id={0}" HeaderText="标题" />
            <asp:BoundField DataField="catname" HeaderText="类别" />
            <asp:BoundField DataField="click" HeaderText="阅读" />
            <asp:BoundField DataField="createdate" HeaderText="时间" />
        </Columns>
    </asp:GridView>
    <asp:Button ID="btn_batdel" runat="server" Text="删除选中" OnClick="btn_batdel_Click" OnClientClick="return SetIds() && confirm('确定删除吗?');" />
    移动到 <asp:DropDownList ID="ddl_cat" runat="server" />
    <asp:Button ID="btn_move" runat="server" Text="移动" OnClick="btn_move_Click" OnClientClick="return SetIds();" />
    <asp:SqlDataSource ID="SqlDataSource1" runat="server" ConnectionString="<%$ ConnectionStrings:connectionString %>"
        SelectCommand="select helpdesk_kbase.id, title, catname, click, helpdesk_kbase.createdate from helpdesk_kbase left join helpdesk_kbcategory on helpdesk_kbase.kcatid=helpdesk_kbcategory.id where title like '%' + @key + '%' and (@kcatid='' or kcatid=@kcatid) order by helpdesk_kbase.id desc">
        <SelectParameters>
            <asp:ControlParameter Name="key" ControlID="txt_key" PropertyName="Text" Type="String" ConvertEmptyStringToNull="false" />
            <asp:ControlParameter Name="kcatid" ControlID="parentname" PropertyName="SelectedValue" Type="String" ConvertEmptyStringToNull="false" />
        </SelectParameters>
    </asp:SqlDataSource>
</asp:Content>
