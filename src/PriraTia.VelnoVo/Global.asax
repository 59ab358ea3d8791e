<%@ Application Codebehind="Global.asax.cs" Inherits="PriraTia.VelnoVo.MvcApplication" Language="C#" %>
