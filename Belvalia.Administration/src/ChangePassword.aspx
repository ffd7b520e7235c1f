<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ChangePassword.aspx.cs" Inherits="Belvalia.Administration.ChangePassword" MasterPageFile="~/Main/MainStandardForm.Master" %>
<%@ Register TagPrefix="uc" TagName="ValidationSummary" Src="~/Controls/ValidationSummary.ascx" %>
<asp:Content ID="MainContent" ContentPlaceHolderID="MainStandardFormContent" runat="server">
    <telerik:RadAjaxManagerProxy ID="AjaxManagerProxy1" runat="server" />
    <telerik:RadAjaxLoadingPanel ID="PageLoadingPanel" runat="server" />
    <uc:ValidationSummary ID="PageValidation" runat="server" />
    <p><asp:Literal ID="RequiredFieldMessage" runat="server" /></p>
    <table>
        <tr>
            <td><asp:Label ID="PasswordLabel" runat="server" AssociatedControlID="PasswordText" /></td>
            <td><telerik:RadTextBox ID="PasswordText" runat="server" /></td>
        </tr>
        <tr>
            <td><asp:Label ID="NewPasswordLabel" runat="server" AssociatedControlID="NewPasswordText" /></td>
            <td><telerik:RadTextBox ID="NewPasswordText" runat="server" /></td>
        </tr>
        <tr>
            <td><asp:Label ID="ConfirmPasswordLabel" runat="server" AssociatedControlID="ConfirmPasswordText" /></td>
            <td><telerik:RadTextBox ID="ConfirmPasswordText" runat="server" /></td>
        </tr>
        <tr>
            <td></td>
            <td><telerik:RadButton ID="UpdateButton" runat="server" OnClick="UpdateButton_Click" /></td>
        </tr>
    </table>
</asp:Content>
