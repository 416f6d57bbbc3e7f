<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="del_pc.aspx.cs" Inherits="helpdesk.helpdesk.ajax.del_pc" %>
