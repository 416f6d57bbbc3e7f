<%@ Page Title="外设" Language="C#" MasterPageFile="Pc.Master" AutoEventWireup="true" CodeBehind="pc_addeditasset.aspx.cs" Inherits="helpdesk.helpdesk.pc_addeditasset" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder2" runat="server">
    <asp:Panel ID="pnl_detail" runat="server">
        名称 <asp:TextBox ID="txt_assetname" runat="server" /><asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txt_assetname" ErrorMessage="*" /><br />
        厂商 <asp:TextBox ID="txt_manufacturer" runat="server" /><br />
        IP <asp:TextBox ID="txt_ip" runat="server" /><br />
        MAC <asp:TextBox ID="txt_mac" runat="server" /><br />
        类型 <asp:DropDownList ID="ddl_types" runat="server" /><br />
        状态 <asp:DropDownList ID="ddl_usestatus" runat="server" /><br />
        归属 <asp:TextBox ID="txt_belongto" runat="server" /><br />
        部门 <asp:TextBox ID="txt_dept" runat="server" /><br />
        使用人 <asp:TextBox ID="txt_enduser" runat="server" /><br />
        连接方式 <asp:TextBox ID="txt_connecttype" runat="server" /><br />
        序列号 <asp:TextBox ID="txt_serialno" runat="server" /><br />
        存放地点 <asp:TextBox ID="txt_storeplace" runat="server" /><br />
        购买日期 <asp:TextBox ID="txt_buydate" runat="server" /><br />
        过保日期 <asp:TextBox ID="txt_expiredate" runat="server" /><br />
        供应商 <asp:TextBox ID="txt_provider" runat="server" /><br />
        价格 <asp:TextBox ID="txt_price" runat="server" /><br />
        联系人 <asp:TextBox ID="txt_contactname" runat="server" /><br />
        联系电话 <asp:TextBox ID="txt_contacttel" runat="server" /><br />
        备用1 <asp:TextBox ID="txt_prev1" runat="server" /><br />
        备用2 <asp:TextBox ID="txt_prev2" runat="server" /><br />
        备注 <asp:TextBox ID="txt_notes" runat="server" TextMode="MultiLine" /><br />
    </asp:Panel>
    <asp:Button ID="btn_add" runat="server" Text="添加" OnClick="softadd_Click" />
    <asp:Button ID="btn_update" runat="server" Text="更新" OnClick="updated_Click" />
    <asp:Button ID="btn_del" runat="server" Text="删除" OnClick="del_Click" OnClientClick="return confirm('确定删除吗?');" />
</asp:Content>
