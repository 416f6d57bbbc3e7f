<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="chk_asset_edit.aspx.cs" Inherits="helpdesk.helpdesk.ajax.chk_asset_edit" %>
