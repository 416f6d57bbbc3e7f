<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="pc_detail.aspx.cs" Inherits="helpdesk.helpdesk.ajax.pc_detail" %>
