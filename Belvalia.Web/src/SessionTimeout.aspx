<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="SessionTimeout.aspx.cs" Inherits="Belvalia.Web.SessionTimeout" MasterPageFile="~/Main/MainStandardForm.Master" %>
<asp:Content ID="MainContent" ContentPlaceHolderID="MainStandardFormContent" runat="server">
    <p><asp:Literal ID="SessionTimeoutMessage" runat="server" /></p>
</asp:Content>
