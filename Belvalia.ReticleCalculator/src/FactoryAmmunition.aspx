<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="CustomerEquipment.aspx.cs" Inherits="Belvalia.ReticleCalculator.FactoryAmmunition" MasterPageFile="~/Main.Master" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <telerik:RadAjaxManagerProxy ID="AjaxManagerProxy1" runat="server" />
    <input type="hidden" id="ToFocusID" runat="server" />
    <div class="Crumbs">
        <asp:LinkButton ID="SelectAmmunitionCrumb" runat="server" Text="Select Ammunition >" ToolTip="Select Ammunition" OnClick="SelectAmmunitionCrumb_Click" />
        Factory Ammunition
    </div>
    <h2>Factory Ammunition</h2>
    <p><asp:Literal ID="PageInstructions" runat="server" /></p>
    <table class="FieldTable">
        <tr>
            <td><asp:Label ID="BallisticCoefficientTypeLabel" runat="server" Text="Ballistic Coefficient Type" /></td>
            <td>
                <asp:RadioButton ID="G1Radio" runat="server" GroupName="BallisticCoefficientType" Text="G1" AutoPostBack="true" OnCheckedChanged="G1Radio_CheckedChanged" />
                <asp:RadioButton ID="G7Radio" runat="server" GroupName="BallisticCoefficientType" Text="G7" AutoPostBack="true" OnCheckedChanged="G7Radio_CheckedChanged" />
                <asp:Literal ID="BallisticCoefficientTypeText" runat="server" />
            </td>
        </tr>
        <tr>
            <td><asp:Label ID="ManufacturerLabel" runat="server" Text="Manufacturer/Brand" AssociatedControlID="ManufacturerCombo" /></td>
            <td><telerik:RadComboBox ID="ManufacturerCombo" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ManufacturerCombo_SelectedIndexChanged" /></td>
        </tr>
        <tr>
            <td><asp:Label ID="AmmunitionLabel" runat="server" Text="Ammunition" AssociatedControlID="AmmunitionCombo" /></td>
            <td>
                <telerik:RadComboBox ID="AmmunitionCombo" runat="server" AutoPostBack="true" OnSelectedIndexChanged="AmmunitionCombo_SelectedIndexChanged"
                    OnDataBound="AmmunitionCombo_DataBound" OnItemDataBound="AmmunitionCombo_ItemDataBound">
                    <HeaderTemplate>Cartridge -- Description, <asp:Literal ID="BallisticCoefficientColumnLabel" runat="server" /></HeaderTemplate>
                </telerik:RadComboBox>
                <asp:Literal ID="AmmunitionNotFoundText" runat="server" />
            </td>
        </tr>
        <tr>
            <td><asp:Label ID="AmmunitionWeightLabel" runat="server" Text="Bullet Weight (gr)" /></td>
            <td><asp:Label ID="AmmunitionWeightText" runat="server" /></td>
        </tr>
        <tr>
            <td><asp:Label ID="BallisticCoefficientLabel" runat="server" Text="Ballistic Coefficient" AssociatedControlID="BallisticCoefficientText" /></td>
            <td><telerik:RadNumericTextBox ID="BallisticCoefficientText" runat="server" ClientEvents-OnValueChanged="BallisticCoefficientText_ValueChanged" /></td>
        </tr>
        <tr>
            <td><asp:Label ID="MuzzleVelocityLabel" runat="server" Text="Muzzle Velocity (f/s)" AssociatedControlID="MuzzleVelocityText" /></td>
            <td><telerik:RadNumericTextBox ID="MuzzleVelocityText" runat="server" ClientEvents-OnValueChanged="MuzzleVelocityText_ValueChanged" /></td>
        </tr>
    </table>
    <asp:Literal ID="PageEntryError" runat="server" />
    <div class="Buttons">
        <asp:LinkButton ID="SubmitButton" runat="server" Text="Submit" ToolTip="Submit" OnClick="SubmitButton_Click" />
        <asp:LinkButton ID="BackButton" runat="server" Text="Back" ToolTip="Back" OnClick="BackButton_Click" />
        <asp:LinkButton ID="RestartButton" runat="server" Text="Restart" ToolTip="Restart" OnClick="RestartButton_Click" />
    </div>
</asp:Content>
