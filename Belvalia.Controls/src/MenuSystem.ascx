<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="MenuSystem.ascx.cs" Inherits="Belvalia.Controls.MenuSystem" %>
<asp:Literal ID="BelvaliaMainMenuDiv" runat="server" Text='<div id="menuSystemDiv">' />
<telerik:RadMenu ID="BelvaliaMainMenu" runat="server">
    <Items>
        <telerik:RadMenuItem Text="Home" NavigateUrl="~/Home.aspx" />
        <telerik:RadMenuItem Text="Bullets" NavigateUrl="~/Administration/Bullets.aspx" />
        <telerik:RadMenuItem Text="Ammunition" NavigateUrl="~/Administration/Ammunition.aspx" />
        <telerik:RadMenuItem Text="Scopes" NavigateUrl="~/Administration/Scopes.aspx" />
        <telerik:RadMenuItem Text="Reticles" NavigateUrl="~/Administration/Reticles.aspx" />
        <telerik:RadMenuItem Text="Reticle Ranges" NavigateUrl="~/Administration/ReticleRanges.aspx" />
        <telerik:RadMenuItem Text="Part Numbers" NavigateUrl="~/Administration/PartNumbers.aspx" />
        <telerik:RadMenuItem Text="Error Logs" NavigateUrl="~/Administration/ErrorLogs.aspx" />
        <telerik:RadMenuItem Text="Change Password" NavigateUrl="~/Administration/ChangePassword.aspx" />
        <telerik:RadMenuItem Text="Log Off" NavigateUrl="~/LogOff.aspx" />
    </Items>
</telerik:RadMenu>
<%-- The shown menu's literal opens a div; the hidden one writes a closed div. --%>
<%= BelvaliaMainMenu.Visible ? "</div>" : string.Empty %>
