<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="update_intro.aspx.cs" Inherits="helpdesk.helpdesk.ajax.update_intro" %>
