<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="AmmunitionAddEdit.aspx.cs" Inherits="Belvalia.Administration.AmmunitionAddEdit" MasterPageFile="~/Main/MainStandardForm.Master" %>
<%@ Register TagPrefix="uc" TagName="ValidationSummary" Src="~/Controls/ValidationSummary.ascx" %>
<asp:Content ID="FormContent" ContentPlaceHolderID="MainStandardFormContent" runat="server">
    <telerik:RadAjaxManagerProxy ID="AjaxManagerProxy1" runat="server" />
    <telerik:RadAjaxLoadingPanel ID="PageLoadingPanel" runat="server" />
    <uc:ValidationSummary ID="PageValidation" runat="server" />
    <p><asp:Literal ID="RequiredFieldMessage" runat="server" /></p>
    <asp:Literal ID="AmmunitionIdLabel" runat="server" />
    <asp:Literal ID="AmmunitionIdInfo" runat="server" />
    <asp:Label ID="ManufacturerLabel" runat="server" /><br />
    <telerik:RadComboBox ID="ManufacturerCombo" runat="server" /><br /><br />
    <asp:Label ID="CartridgeLabel" runat="server" /><br />
    <telerik:RadComboBox ID="CartridgeCombo" runat="server" /><br /><br />
    <asp:Label ID="DescriptionLabel" runat="server" /><br />
    <telerik:RadComboBox ID="DescriptionCombo" runat="server" /><br /><br />
    <asp:Label ID="AmmunitionWeightLabel" runat="server" /><br />
    <telerik:RadNumericTextBox ID="AmmunitionWeightText" runat="server" /><br /><br />
    <asp:Label ID="G1BallisticCoefficientLabel" runat="server" /><br />
    <telerik:RadNumericTextBox ID="G1BallisticCoefficientText" runat="server" /><br /><br />
    <asp:Label ID="G7BallisticCoefficientLabel" runat="server" /><br />
    <telerik:RadNumericTextBox ID="G7BallisticCoefficientText" runat="server" /><br /><br />
    <asp:Label ID="MuzzleVelocityLabel" runat="server" /><br />
    <telerik:RadNumericTextBox ID="MuzzleVelocityText" runat="server" /><br /><br />
    <telerik:RadButton ID="UpdateButton" runat="server" OnClick="UpdateButton_Click" />
    <telerik:RadButton ID="CancelButton" runat="server" OnClick="CancelButton_Click" />
</asp:Content>
