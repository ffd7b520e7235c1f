<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Expired.aspx.cs" Inherits="Belvalia.Web.Expired" MasterPageFile="~/Main/MainStandardForm.Master" %>
<asp:Content ID="MainContent" ContentPlaceHolderID="MainStandardFormContent" runat="server">
    <p><asp:Literal ID="ExpiredMessage" runat="server" /></p>
</asp:Content>
