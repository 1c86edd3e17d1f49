<%@ Application Codebehind="Global.asax.cs" Inherits="Library.Presentation.MvcApplication" Language="C#" %>
