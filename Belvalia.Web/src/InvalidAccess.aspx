<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="InvalidAccess.aspx.cs" Inherits="Belvalia.Web.InvalidAccess" MasterPageFile="~/Main/MainStandardForm.Master" %>
<asp:Content ID="MainContent" ContentPlaceHolderID="MainStandardFormContent" runat="server">
    <p><asp:Literal ID="InvalidAccessMessage" runat="server" /></p>
</asp:Content>
