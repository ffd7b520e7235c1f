<%@ Application Language="C#" CodeBehind="Global.asax.cs" Inherits="Belvalia.Web.Global" %>
