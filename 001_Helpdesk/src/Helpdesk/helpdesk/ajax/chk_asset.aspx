<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="chk_asset.aspx.cs" Inherits="helpdesk.helpdesk.ajax.chk_asset" %>
