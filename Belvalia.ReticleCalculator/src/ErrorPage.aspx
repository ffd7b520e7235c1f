<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ErrorPage.aspx.cs" Inherits="Belvalia.ReticleCalculator.ErrorPage" MasterPageFile="~/Main.Master" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <p class="PageError"><asp:Literal ID="SystemErrorMessage" runat="server" /></p>
    <div class="Buttons"><a href="Default.aspx">Start Again</a></div>
</asp:Content>
