<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Default.aspx.cs" Inherits="Belvalia.Web.Default" MasterPageFile="~/Main/MainStandardForm.Master" %>
<%@ Register TagPrefix="uc" TagName="ValidationSummary" Src="~/Controls/ValidationSummary.ascx" %>
<asp:Content ID="MainContent" ContentPlaceHolderID="MainStandardFormContent" runat="server">
    <telerik:RadAjaxManagerProxy ID="AjaxManagerProxy1" runat="server" />
    <telerik:RadAjaxLoadingPanel ID="PageLoadingPanel" runat="server" />
    <uc:ValidationSummary ID="PageMessages" runat="server" />
    <asp:Literal ID="BrowserProblemMessage" runat="server" />
    <p><asp:Image ID="LogOnImage" runat="server" /></p>
    <p><asp:Literal ID="WelcomeMessage" runat="server" /></p>
    <p><asp:Literal ID="Instructions" runat="server" /></p>
    <p><asp:Literal ID="ControlDisplay" runat="server" /></p>
    <uc:ValidationSummary ID="PageValidation" runat="server" />
    <table>
        <tr>
            <td><asp:Label ID="LogOnIdLabel" runat="server" AssociatedControlID="LogOnIdText" /></td>
            <td><telerik:RadTextBox ID="LogOnIdText" runat="server" /></td>
        </tr>
        <tr>
            <td><asp:Label ID="PasswordLabel" runat="server" AssociatedControlID="PasswordText" /></td>
            <td><telerik:RadTextBox ID="PasswordText" runat="server" /></td>
        </tr>
        <tr>
            <td></td>
            <td><telerik:RadButton ID="LogOnButton" runat="server" OnClick="LogOnButton_Click" /></td>
        </tr>
    </table>
</asp:Content>
