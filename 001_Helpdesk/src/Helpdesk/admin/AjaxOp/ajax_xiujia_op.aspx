<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ajax_xiujia_op.aspx.cs" Inherits="ajax_xiujia_op" %>
