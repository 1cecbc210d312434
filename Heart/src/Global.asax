<%@ Application Codebehind="Global.asax.cs" Inherits="Heart.MvcApplication" Language="C#" %>
