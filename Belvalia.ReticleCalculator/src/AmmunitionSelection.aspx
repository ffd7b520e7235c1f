<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="AmmunitionSelection.aspx.cs" Inherits="Belvalia.ReticleCalculator.AmmunitionSelection" MasterPageFile="~/Main.Master" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <div class="Crumbs">Select Ammunition</div>
    <h2>Select Ammunition</h2>
    <p>Choose Custom Ammunition to pick a bullet by caliber, weight and maker, or Factory Ammunition to pick a
        factory cartridge.</p>
    <div class="Buttons">
        <asp:LinkButton ID="CustomAmmunitionButton" runat="server" Text="Custom Ammunition" ToolTip="Custom Ammunition" OnClick="CustomAmmunitionButton_Click" />
        <asp:LinkButton ID="FactoryAmmunitionButton" runat="server" Text="Factory Ammunition" ToolTip="Factory Ammunition" OnClick="FactoryAmmunitionButton_Click" />
        <asp:LinkButton ID="BackButton" runat="server" Text="Back" ToolTip="Back" OnClick="BackButton_Click" />
    </div>
</asp:Content>
