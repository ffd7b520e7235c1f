<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Default.aspx.cs" Inherits="Belvalia.ReticleCalculator.Default" MasterPageFile="~/Main.Master" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <h2>Welcome</h2>
    <p>The Velocity&trade; Reticle Calculator finds the Velocity&trade; 600 and Velocity&trade; 1000 reticles whose
        marks best fit the drop of your ammunition in the air you shoot in.</p>
    <div class="Buttons">
        <asp:LinkButton ID="BeginButton" runat="server" Text="Begin" ToolTip="Begin" OnClick="BeginButton_Click" />
    </div>
</asp:Content>
