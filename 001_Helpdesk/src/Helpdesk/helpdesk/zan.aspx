<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="zan.aspx.cs" Inherits="helpdesk.helpdesk.zan" %>
