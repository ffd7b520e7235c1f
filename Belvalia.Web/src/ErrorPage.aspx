<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ErrorPage.aspx.cs" Inherits="Belvalia.Web.ErrorPage" MasterPageFile="~/Main/MainStandardForm.Master" %>
<asp:Content ID="MainContent" ContentPlaceHolderID="MainStandardFormContent" runat="server">
    <p><asp:Literal ID="SystemErrorMessage" runat="server" /></p>
</asp:Content>
