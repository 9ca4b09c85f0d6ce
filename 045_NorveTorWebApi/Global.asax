<%@ Application Codebehind="src/Global.asax.cs" Inherits="NorveTor.WebApi.WebApiApplication" Language="C#" %>
