<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ajax_pc_reports_data.aspx.cs" Inherits="helpdesk.helpdesk.ajax.ajax_pc_reports_data" %>
