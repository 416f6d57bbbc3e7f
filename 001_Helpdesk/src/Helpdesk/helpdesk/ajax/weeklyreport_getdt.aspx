<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="weeklyreport_getdt.aspx.cs" Inherits="Worklog.Worklog.ajax.weeklyreport_getdt" %>
