<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="pc_bottom.ascx.cs" Inherits="helpdesk.helpdesk.UserControls.pc_bottom" %>
<asp:PlaceHolder ID="pl_nextprev" runat="server">
    <p>上一台: <asp:HyperLink ID="hl_prev" runat="server" /> | 第 <asp:Literal ID="lt_current" runat="server" /> 台, 共 <asp:Literal ID="lt_total" runat="server" /> 台 | 下一台: <asp:HyperLink ID="hl_next" runat="server" /></p>
</asp:PlaceHolder>
