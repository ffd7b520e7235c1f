<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ReticleAddEdit.aspx.cs" Inherits="Belvalia.Administration.ReticleAddEdit" MasterPageFile="~/Main/MainStandardForm.Master" %>
<%@ Register TagPrefix="uc" TagName="ValidationSummary" Src="~/Controls/ValidationSummary.ascx" %>
<asp:Content ID="MainContent" ContentPlaceHolderID="MainStandardFormContent" runat="server">
    <telerik:RadAjaxManagerProxy ID="AjaxManagerProxy1" runat="server" />
    <telerik:RadAjaxLoadingPanel ID="PageLoadingPanel" runat="server" />
    <uc:ValidationSummary ID="PageValidation" runat="server" />
    <p><asp:Literal ID="RequiredFieldMessage" runat="server" /></p>
    <asp:Literal ID="ReticleIdLabel" runat="server" />
    <asp:Literal ID="ReticleIdInfo" runat="server" />
    <table>
        <tr>
            <td><asp:Label ID="ReticleNameLabel" runat="server" AssociatedControlID="ReticleNameText" /></td>
            <td><telerik:RadTextBox ID="ReticleNameText" runat="server" /></td>
        </tr>
        <tr>
            <td><asp:Label ID="ReticleImageLabel" runat="server" AssociatedControlID="ReticleImageUpload" /></td>
            <td>
                <asp:FileUpload ID="ReticleImageUpload" runat="server" />
                <asp:Literal ID="ReticleImageBreak" runat="server" />
                <asp:Literal ID="CurrentReticleImage" runat="server" />
            </td>
        </tr>
        <tr>
            <td><asp:Label ID="ReticleDetailLinkLabel" runat="server" AssociatedControlID="ReticleDetailLinkText" /></td>
            <td><telerik:RadTextBox ID="ReticleDetailLinkText" runat="server" /></td>
        </tr>
        <tr>
            <td><asp:Label ID="ReticleWebLinkLabel" runat="server" AssociatedControlID="ReticleWebLinkText" /></td>
            <td><telerik:RadTextBox ID="ReticleWebLinkText" runat="server" /></td>
        </tr>
        <tr>
            <td><asp:Label ID="ReticleTypeLabel" runat="server" AssociatedControlID="ReticleTypeCombo" /></td>
            <td><telerik:RadComboBox ID="ReticleTypeCombo" runat="server" /></td>
        </tr>
        <tr>
            <td><asp:Label ID="RhoLabel" runat="server" AssociatedControlID="RhoText" /></td>
            <td><telerik:RadNumericTextBox ID="RhoText" runat="server" /></td>
        </tr>
        <tr>
            <td><asp:Label ID="ShiLabel" runat="server" AssociatedControlID="ShiText" /></td>
            <td><telerik:RadNumericTextBox ID="ShiText" runat="server" /></td>
        </tr>
        <tr>
            <td></td>
            <td>
                <telerik:RadButton ID="ReticleUpdateButton" runat="server" OnClick="UpdateButton_Click" />
                <telerik:RadButton ID="CancelButton" runat="server" OnClick="CancelButton_Click" />
            </td>
        </tr>
    </table>
</asp:Content>
