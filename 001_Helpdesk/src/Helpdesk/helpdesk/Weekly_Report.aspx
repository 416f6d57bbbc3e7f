<%@ Page Title="周报" Language="C#" MasterPageFile="helpdesk.Master" AutoEventWireup="true" CodeBehind="Weekly_Report.aspx.cs" Inherits="helpdesk.helpdesk.Weekly_Report" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server" />
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate>
        <asp:DropDownList ID="ddl_year" runat="server" />
        <asp:Repeater ID="rpt_momth" runat="server" OnItemDataBound="rpt_momth_ItemDataBound" OnItemCommand="rpt_momth_ItemCommand">
            <ItemTemplate>
                <asp:PlaceHolder ID="ph_month" runat="server">
                    <div id="div_month" runat="server"><asp:LinkButton ID="lb_month" runat="server" /></div>
                    <ul id="ul_week" runat="server" style="display:none">
                        <li id="li_week1" runat="server" visible="false"><asp:LinkButton ID="lb_week1" runat="server" /></li>
                        <li id="li_week2" runat="server" visible="false"><asp:LinkButton ID="lb_week2" runat="server" /></li>
                        <li id="li_week3" runat="server" visible="false"><asp:LinkButton ID="lb_week3" runat="server" /></li>
                        <li id="li_week4" runat="server" visible="false"><asp:LinkButton ID="lb_week4" runat="server" /></li>
                        <li id="li_week5" runat="server" visible="false"><asp:LinkButton ID="lb_week5" runat="server" /></li>
                        <li id="li_week6" runat="server" visible="false"><asp:LinkButton ID="lb_week6" runat="server" /></li>
                    </ul>
                </asp:PlaceHolder>
                <asp:PlaceHolder ID="ph_season" runat="server"><div id="div_season" runat="server"><asp:LinkButton ID="lb_season" runat="server" /></div></asp:PlaceHolder>
                <asp:PlaceHolder ID="ph_halfyear" runat="server"><div id="div_halfyear" runat="server"><asp:LinkButton ID="lb_halfyear" runat="server" /></div></asp:PlaceHolder>
                <asp:PlaceHolder ID="ph_endyear" runat="server"><div id="div_endyear" runat="server"><asp:LinkButton ID="lb_endyear" runat="server" /></div></asp:PlaceHolder>
            </ItemTemplate>
        </asp:Repeater>
    </ContentTemplate></asp:UpdatePanel>
    <asp:UpdatePanel ID="UpdatePanel2" runat="server"><ContentTemplate>
        <h3><asp:Label ID="lbl_title" runat="server" /></h3>
        <p><asp:Label ID="lbl_tip1" runat="server" />工作要点</p><asp:TextBox ID="txt_keypoint" runat="server" TextMode="MultiLine" Columns="80" Rows="5" />
        <p><asp:Label ID="lbl_tip2" runat="server" />工作总结</p><asp:TextBox ID="txt_summary" runat="server" TextMode="MultiLine" Columns="80" Rows="5" />
        <p><asp:Label ID="lbl_tip3" runat="server" />计划</p><asp:TextBox ID="txt_plan" runat="server" TextMode="MultiLine" Columns="80" Rows="5" />
        <p><asp:Button ID="btnSave" runat="server" Text="保存" OnClick="btnSave_Click" /> <asp:Button ID="btnDel" runat="server" Text="删除" OnClick="btnDel_Click" /></p>
    </ContentTemplate></asp:UpdatePanel>
</asp:Content>
