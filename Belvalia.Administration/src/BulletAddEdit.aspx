<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="BulletAddEdit.ascx.cs" Inherits="Belvalia.Administration.BulletAddEdit" MasterPageFile="~/Main/MainStandardForm.Master" %>
<%@ Register TagPrefix="uc" TagName="ValidationSummary" Src="~/Controls/ValidationSummary.ascx" %>
<asp:Content ID="FormContent" ContentPlaceHolderID="MainStandardFormContent" runat="server">
    <telerik:RadAjaxManagerProxy ID="AjaxManagerProxy1" runat="server" />
    <telerik:RadAjaxLoadingPanel ID="PageLoadingPanel" runat="server" />
    <uc:ValidationSummary ID="PageValidation" runat="server" />
    <p><asp:Literal ID="RequiredFieldMessage" runat="server" /></p>
    <asp:Literal ID="BulletIdLabel" runat="server" />
    <asp:Literal ID="BulletIdInfo" runat="server" />
    <asp:Label ID="ManufacturerLabel" runat="server" /><br />
    <telerik:RadComboBox ID="ManufacturerCombo" runat="server" /><br /><br />
    <asp:Label ID="BulletTypeLabel" runat="server" /><br />
    <telerik:RadComboBox ID="BulletTypeCombo" runat="server" /><br /><br />
    <asp:Label ID="BulletSourceLabel" runat="server" /><br />
    <telerik:RadComboBox ID="BulletSourceCombo" runat="server" /><br /><br />
    <asp:Label ID="BulletCaliberLabel" runat="server" /><br />
    <telerik:RadNumericTextBox ID="BulletCaliberText" runat="server" /><br /><br />
    <asp:Label ID="BulletWeightLabel" runat="server" /><br />
    <telerik:RadNumericTextBox ID="BulletWeightText" runat="server" /><br /><br />
    <asp:Label ID="G1BallisticCoefficientLabel" runat="server" /><br />
    <telerik:RadNumericTextBox ID="G1BallisticCoefficientText" runat="server" /><br /><br />
    <asp:Label ID="G7BallisticCoefficientLabel" runat="server" /><br />
    <telerik:RadNumericTextBox ID="G7BallisticCoefficientText" runat="server" /><br /><br />
    <telerik:RadButton ID="UpdateButton" runat="server" OnClick="UpdateButton_Click" />
    <telerik:RadButton ID="CancelButton" runat="server" OnClick="CancelButton_Click" />
</asp:Content>
