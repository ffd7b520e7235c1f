<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="PartNumberAddEdit.aspx.cs" Inherits="Belvalia.Administration.PartNumberAddEdit" MasterPageFile="~/Main/MainStandardForm.Master" %>
<%@ Register TagPrefix="uc" TagName="ValidationSummary" Src="~/Controls/ValidationSummary.ascx" %>
<asp:Content ID="MainContent" ContentPlaceHolderID="MainStandardFormContent" runat="server">
    <telerik:RadAjaxManagerProxy ID="AjaxManagerProxy1" runat="server" />
    <telerik:RadAjaxLoadingPanel ID="PageLoadingPanel" runat="server" />
    <uc:ValidationSummary ID="PageValidation" runat="server" />
    <p><asp:Literal ID="RequiredFieldMessage" runat="server" /></p>
    <asp:Literal ID="ScopeReticleProductIdLabel" runat="server" />
    <asp:Literal ID="ScopeReticleProductIdInfo" runat="server" />
    <table>
        <tr>
            <td><asp:Label ID="ScopeLabel" runat="server" AssociatedControlID="ScopeCombo" /></td>
            <td><telerik:RadComboBox ID="ScopeCombo" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ScopeCombo_SelectedIndexChanged" /></td>
        </tr>
        <tr>
            <td><asp:Label ID="ReticleLabel" runat="server" AssociatedControlID="ReticleCombo" /></td>
            <td><telerik:RadComboBox ID="ReticleCombo" runat="server" /></td>
        </tr>
        <tr>
            <td><asp:Label ID="PartNumberLabel" runat="server" AssociatedControlID="PartNumberText" /></td>
            <td><telerik:RadTextBox ID="PartNumberText" runat="server" /></td>
        </tr>
        <tr>
            <td><asp:Label ID="DescriptionLabel" runat="server" AssociatedControlID="DescriptionText" /></td>
            <td><telerik:RadTextBox ID="DescriptionText" runat="server" /></td>
        </tr>
        <tr>
            <td></td>
            <td>
                <telerik:RadButton ID="UpdateButton" runat="server" OnClick="UpdateButton_Click" />
                <telerik:RadButton ID="CancelButton" runat="server" OnClick="CancelButton_Click" />
            </td>
        </tr>
    </table>
</asp:Content>
