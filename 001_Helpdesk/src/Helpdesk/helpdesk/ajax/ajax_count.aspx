<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ajax_count.aspx.cs" Inherits="helpdesk.helpdesk.ajax.ajax_count" %>
