<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ajax_ticket_reports_data.aspx.cs" Inherits="helpdesk.helpdesk.ajax.ajax_ticket_reports_data" %>
