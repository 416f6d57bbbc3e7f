<%@ Application Language="C#" Inherits="Helpdesk.Global" %>
