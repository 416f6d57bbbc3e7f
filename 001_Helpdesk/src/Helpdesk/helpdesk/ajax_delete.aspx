<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ajax_delete.aspx.cs" Inherits="Worklog.Worklog.ajax_delete" %>
<form id="form1" runat="server"></form>
