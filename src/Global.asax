<%@ Application Codebehind="Global.asax.cs" Inherits="DienChanV1.MvcApplication" Language="C#" %>
