<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="HtmlEdit.ascx.cs" Inherits="helpdesk.helpdesk.HtmlEdit" %>
<asp:TextBox ID="content" runat="server" TextMode="MultiLine" Rows="10" Columns="80" />
<asp:Panel ID="pnlmodule" runat="server">
    <a href="javascript:void(0)" onclick="window.open('../SimlpeUploadFile.aspx','upload','width=500,height=200')">上传附件</a>
    <a href="javascript:void(0)" onclick="window.open('../SimlpeUploadFile.aspx?t=insertimg','upload','width=500,height=200')">插入图片</a>
    <script type="text/javascript">
        // the upload popup hands its link to window.opener.tinyMCE: add it to the text
        window.tinyMCE = window.tinyMCE || { execCommand: function (cmd, ui, value) { var t = document.getElementById('<%= content.ClientID %>'); t.value += value; } };
    </script>
</asp:Panel>
