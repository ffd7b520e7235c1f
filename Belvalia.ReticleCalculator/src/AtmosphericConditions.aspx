<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="AtmosphericConditions.cs" Inherits="Belvalia.ReticleCalculator.AtmosphericConditions" MasterPageFile="~/Main.Master" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <div class="Crumbs">
        <asp:LinkButton ID="SelectAmmunitionCrumb" runat="server" Text="Select Ammunition >" ToolTip="Select Ammunition" OnClick="SelectAmmunitionCrumb_Click" />
        <asp:LinkButton ID="BulletSelectionCrumb" runat="server" Text="Bullet Selection >" ToolTip="Bullet Selection" OnClick="BulletSelectionCrumb_Click" />
        Atmospheric Conditions
    </div>
    <h2>Atmospheric Conditions</h2>
    <p>Choose how you will describe the air you shoot in.</p>
    <table class="FieldTable">
        <tr>
            <td><asp:LinkButton ID="TemperatureButton" runat="server" Text="Temperature, Pressure and Humidity" ToolTip="Temperature, Pressure and Humidity" OnClick="TemperatureButton_Click" /></td>
            <td>You know the temperature, the station pressure and the humidity where you shoot.</td>
        </tr>
        <tr>
            <td><asp:LinkButton ID="DensityButton" runat="server" Text="Density Altitude" ToolTip="Density Altitude" OnClick="DensityButton_Click" /></td>
            <td>You know the density altitude where you shoot.</td>
        </tr>
        <tr>
            <td><asp:LinkButton ID="AltitudeButton" runat="server" Text="Altitude, Temperature and Humidity" ToolTip="Altitude, Temperature and Humidity" OnClick="AltitudeButton_Click" /></td>
            <td>You know the altitude, the temperature and the humidity where you shoot.</td>
        </tr>
        <tr>
            <td><asp:LinkButton ID="DefaultButton" runat="server" Text="Standard Conditions" ToolTip="Standard Conditions" OnClick="DefaultButton_Click" /></td>
            <td>Use standard conditions: 2500 feet, 50 degrees F, 27.32 Hg and 50 % humidity.</td>
        </tr>
    </table>
    <div class="Buttons">
        <asp:LinkButton ID="BackButton" runat="server" Text="Back" ToolTip="Back" OnClick="BackButton_Click" />
        <asp:LinkButton ID="RestartButton" runat="server" Text="Restart" ToolTip="Restart" OnClick="RestartButton_Click" />
    </div>
</asp:Content>
