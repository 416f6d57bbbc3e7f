<%@ Page Title="调查问题" Language="C#" MasterPageFile="Survery.Master" AutoEventWireup="true" CodeBehind="Step_Survey_1.aspx.cs" Inherits="helpdesk.helpdesk.Step_Survey_1" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder2" runat="server">
    <script type="text/javascript">
        function openPop(url, title) { window.open(url, '_blank', 'width=600,height=400'); }
    </script>
    <table>
        <tr><td>问题</td><td><asp:TextBox ID="subjectTextBox" runat="server" Columns="60" /><asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="subjectTextBox" ErrorMessage="*" ForeColor="Red" /></td></tr>
        <tr><td>类型</td><td><asp:RadioButtonList ID="itemtype" runat="server" RepeatDirection="Horizontal" RepeatColumns="5"><asp:ListItem Value="TextBox" Text="单行文本" /><asp:ListItem Value="MultiTextBox" Text="多行文本" /><asp:ListItem Value="Date" Text="日期" /><asp:ListItem Value="Label" Text="说明文字" /><asp:ListItem Value="RadioButtonList" Text="单选" /><asp:ListItem Value="CheckBoxList" Text="多选" /><asp:ListItem Value="DropDownList" Text="下拉选择" /><asp:ListItem Value="FileUpload" Text="附件" /><asp:ListItem Value="GroupOption" Text="组合评分" /></asp:RadioButtonList></td></tr>
        <tr><td>评分(组合评分)</td><td>分值 <asp:DropDownList ID="coin" runat="server"><asp:ListItem>3</asp:ListItem><asp:ListItem Selected="True">5</asp:ListItem><asp:ListItem>7</asp:ListItem><asp:ListItem>10</asp:ListItem></asp:DropDownList>
            低 <asp:TextBox ID="bad" runat="server" Columns="6" Text="不满意" /> 中 <asp:TextBox ID="mid" runat="server" Columns="6" Text="一般" /> 高 <asp:TextBox ID="good" runat="server" Columns="6" Text="满意" /></td></tr>
        <tr><td>选项列数</td><td><asp:TextBox ID="txt_col" runat="server" Columns="3" Text="4" /> <asp:CheckBox ID="cb_mustfilled" runat="server" Text="必填" /> <asp:CheckBox ID="cb_issinglerow" runat="server" Text="独占一行" Checked="true" /></td></tr>
        <tr><td></td><td><asp:Button ID="InsertButton" runat="server" Text="添加问题" OnClick="InsertButton_Click" /></td></tr>
    </table>
    <asp:GridView ID="GridView1" runat="server" DataSourceID="SqlDataSource1" DataKeyNames="autoid" AutoGenerateColumns="false" OnRowDataBound="GridView1_RowDataBound" OnSelectedIndexChanged="GridView1_SelectedIndexChanged" EmptyDataText="还没有问题">
        <Columns>
            <asp:TemplateField HeaderText="问题">
                <ItemTemplate><asp:Label ID="id" runat="server" Text='<%# Eval("id") %>' />. <%# Eval("subject") %> [<asp:Label ID="lbl_types" runat="server" Text='<%# Eval("typesname") %>' />]<asp:Label ID="popup" runat="server" />
                    <asp:Label ID="types" runat="server" Text='<%# Eval("types") %>' Visible="false" /><asp:Label ID="activeid" runat="server" Text='<%# Eval("activeid") %>' Visible="false" /></ItemTemplate>
            </asp:TemplateField>
            <asp:TemplateField HeaderText="列数/必填/独占一行">
                <ItemTemplate><%# Eval("col") %> / <%# Eval("mustfilled") %> / <%# Eval("issinglerow") %></ItemTemplate>
                <EditItemTemplate>序号 <asp:TextBox ID="txt_id" runat="server" Columns="3" Text='<%# Bind("id") %>' /> <asp:TextBox ID="txt_subject" runat="server" Columns="40" Text='<%# Bind("subject") %>' />
                    <asp:DropDownList ID="itemtype" runat="server" SelectedValue='<%# Bind("types") %>'><asp:ListItem Value="TextBox" Text="单行文本" /><asp:ListItem Value="MultiTextBox" Text="多行文本" /><asp:ListItem Value="Date" Text="日期" /><asp:ListItem Value="Label" Text="说明文字" /><asp:ListItem Value="RadioButtonList" Text="单选" /><asp:ListItem Value="CheckBoxList" Text="多选" /><asp:ListItem Value="DropDownList" Text="下拉选择" /><asp:ListItem Value="FileUpload" Text="附件" /><asp:ListItem Value="GroupOption" Text="组合评分" /></asp:DropDownList>
                    列数 <asp:TextBox ID="txt_col" runat="server" Columns="3" Text='<%# Bind("col") %>' /><asp:CheckBox ID="cb2_mustfilled" runat="server" Text="必填" /><asp:CheckBox ID="cb2_issinglerow" runat="server" Text="独占一行" /></EditItemTemplate>
            </asp:TemplateField>
            <asp:CommandField ShowEditButton="true" ShowDeleteButton="true" EditText="编辑" DeleteText="删除" UpdateText="保存" CancelText="取消" />
        </Columns>
    </asp:GridView>
    <asp:Panel ID="pnl_next" runat="server"><p><a href="Survey_Mgr.aspx">完成</a> | <a href='Pages.aspx?activeid=<%= activeid %>' target="_blank">预览</a></p></asp:Panel>
    <asp:SqlDataSource ID="SqlDataSource1" runat="server" ConnectionString="<%$ ConnectionStrings:connectionString %>" OnUpdating="SqlDataSource1_Updating"
        SelectCommand="select * from survery_subjects where activeid=@activeid order by id"
        UpdateCommand="update survery_subjects set id=@id, subject=@subject, types=@types, typesname=@typesname, col=@col, mustfilled=@mustfilled, issinglerow=@issinglerow where autoid=@autoid"
        DeleteCommand="delete from survery_subjects where autoid=@autoid">
        <SelectParameters><asp:QueryStringParameter Name="activeid" QueryStringField="activeid" Type="Int32" /></SelectParameters>
        <UpdateParameters><asp:Parameter Name="mustfilled" Type="Int32" /><asp:Parameter Name="issinglerow" Type="Int32" /><asp:Parameter Name="typesname" Type="String" /></UpdateParameters>
    </asp:SqlDataSource>
</asp:Content>
