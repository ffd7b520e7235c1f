<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ScopeAddEdit.aspx.cs" Inherits="Belvalia.Administration.ScopeAddEdit" MasterPageFile="~/Main/MainStandardForm.Master" %>
<%@ Register TagPrefix="uc" TagName="ValidationSummary" Src="~/Controls/ValidationSummary.ascx" %>
<asp:Content ID="MainContent" ContentPlaceHolderID="MainStandardFormContent" runat="server">
    <telerik:RadAjaxManagerProxy ID="AjaxManagerProxy1" runat="server" />
    <telerik:RadAjaxLoadingPanel ID="PageLoadingPanel" runat="server" />
    <uc:ValidationSummary ID="PageValidation" runat="server" />
    <p><asp:Literal ID="RequiredFieldMessage" runat="server" /></p>
    <asp:Literal ID="ScopeIdLabel" runat="server" />
    <asp:Literal ID="ScopeIdInfo" runat="server" />
    <table>
        <tr>
            <td><asp:Label ID="ScopeNameLabel" runat="server" AssociatedControlID="ScopeNameText" /></td>
            <td><telerik:RadTextBox ID="ScopeNameText" runat="server" /></td>
        </tr>
        <tr>
            <td><asp:Label ID="ScopeWebLinkLabel" runat="server" AssociatedControlID="ScopeWebLinkText" /></td>
            <td><telerik:RadTextBox ID="ScopeWebLinkText" runat="server" /></td>
        </tr>
        <tr>
            <td><asp:Label ID="ScopeReticlesLabel" runat="server" /></td>
            <td><telerik:RadListBox ID="ScopeReticlesList" runat="server" /></td>
        </tr>
        <tr>
            <td></td>
            <td>
                <telerik:RadButton ID="ScopeUpdateButton" runat="server" OnClick="UpdateButton_Click" />
                <telerik:RadButton ID="CancelButton" runat="server" OnClick="CancelButton_Click" />
            </td>
        </tr>
    </table>
</asp:Content>
