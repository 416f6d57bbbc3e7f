<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Pages.aspx.cs" Inherits="helpdesk.helpdesk.Pages" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>调查</title>
    <script type="text/javascript">
        function ShowCalendar(o) { o.type = 'date'; }
        function CheckItem(source, args) {
            var box = document.getElementById(source.id.replace('Validator_', '')), c = box ? box.getElementsByTagName('input') : [];
            args.IsValid = false;
            for (var i = 0; i < c.length; i++) if (c[i].checked) args.IsValid = true;
        }
        function AddAttach(listid, divid, path, name) {
            var link = '<div id="' + divid + '"><a href="' + path + '" target="_blank">' + name + '</a></div>';
            document.getElementById('hfatta_' + listid).value += link;
            var copy = document.getElementById('copy_' + listid);
            copy.innerHTML += link; copy.style.display = 'block';
        }
    </script>
</head>
<body>
    <form id="form1" runat="server">
        <h2><asp:Label ID="lbl_title" runat="server" /></h2>
        <asp:Label ID="lbl_expiredate" runat="server" />
        <asp:Panel ID="pnl_intro" runat="server"><asp:Label ID="lbl_intro" runat="server" /></asp:Panel>
        <table>
            <tr><td class="tdLabel">姓名</td><td class="tdValue"><asp:TextBox ID="truename" runat="server" /><asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="truename" ErrorMessage="*" ForeColor="Red" /></td>
                <td class="tdLabel">部门</td><td class="tdValue"><asp:TextBox ID="dept" runat="server" /></td></tr>
            <tr><td class="tdLabel">手机</td><td class="tdValue"><asp:TextBox ID="mobile" runat="server" /></td>
                <td class="tdLabel">Email</td><td class="tdValue"><asp:TextBox ID="email" runat="server" /></td></tr>
            <asp:Panel ID="content" runat="server" />
        </table>
        <asp:Button ID="Button1" runat="server" Text="提交" OnClick="Button1_Click" />
    </form>
</body>
</html>
