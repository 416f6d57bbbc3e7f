<%@ Page Title="软件" Language="C#" MasterPageFile="Pc.Master" AutoEventWireup="true" CodeBehind="pc_addeditsoftware.aspx.cs" Inherits="helpdesk.helpdesk.pc_addeditsoftware" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder2" runat="server">
    <asp:Panel ID="pnl_detail" runat="server">
        名称 <asp:TextBox ID="txt_softwarename" runat="server" /><asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txt_softwarename" ErrorMessage="*" /><br />
        厂商 <asp:TextBox ID="txt_manufacturer" runat="server" /><br />
        序列号 <asp:TextBox ID="txt_serialno" runat="server" /><br />
        类型 <asp:DropDownList ID="ddl_types" runat="server" /><br />
        归属 <asp:TextBox ID="txt_belongto" runat="server" /><br />
        部门 <asp:TextBox ID="txt_dept" runat="server" /><br />
        版本 <asp:TextBox ID="txt_version" runat="server" /><br />
        授权数 <asp:TextBox ID="txt_limitedusers" runat="server" /><br />
        购买日期 <asp:TextBox ID="dt_buydate" runat="server" /><br />
        过期日期 <asp:TextBox ID="dt_expiredate" runat="server" /><br />
        联系人 <asp:TextBox ID="txt_contactname" runat="server" /><br />
        联系电话 <asp:TextBox ID="txt_contacttel" runat="server" /><br />
        价格 <asp:TextBox ID="txt_price" runat="server" /><br />
        语言 <asp:CheckBoxList ID="cbl_lng" runat="server" RepeatDirection="Horizontal"><asp:ListItem Value="中文" /><asp:ListItem Value="英文" /></asp:CheckBoxList>
        系统 <asp:CheckBoxList ID="cbl_os" runat="server" RepeatDirection="Horizontal"><asp:ListItem Value="Windows" /><asp:ListItem Value="Linux" /><asp:ListItem Value="macOS" /></asp:CheckBoxList>
        数据库 <asp:CheckBoxList ID="cbl_db" runat="server" RepeatDirection="Horizontal"><asp:ListItem Value="SQL Server" /><asp:ListItem Value="MySQL" /><asp:ListItem Value="Oracle" /></asp:CheckBoxList>
        备用1 <asp:TextBox ID="txt_prev1" runat="server" /><br />
        备用2 <asp:TextBox ID="txt_prev2" runat="server" /><br />
        备注 <asp:TextBox ID="txt_notes" runat="server" TextMode="MultiLine" /><br />
    </asp:Panel>
    <asp:Button ID="btn_add" runat="server" Text="添加" OnClick="softadd_Click" />
    <asp:Button ID="btn_update" runat="server" Text="更新" OnClick="updated_Click" />
    <asp:Button ID="btn_del" runat="server" Text="删除" OnClick="del_Click" OnClientClick="return confirm('确定删除吗?');" />
</asp:Content>
