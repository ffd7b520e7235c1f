<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ReticleRangeAddEdit.aspx.cs" Inherits="Belvalia.Administration.ReticleRangeAddEdit" MasterPageFile="~/Main/MainStandardForm.Master" %>
<%@ Register TagPrefix="uc" TagName="ValidationSummary" Src="~/Controls/ValidationSummary.ascx" %>
<asp:Content ID="MainContent" ContentPlaceHolderID="MainStandardFormContent" runat="server">
    <telerik:RadAjaxManagerProxy ID="AjaxManagerProxy1" runat="server" />
    <telerik:RadAjaxLoadingPanel ID="PageLoadingPanel" runat="server" />
    <uc:ValidationSummary ID="PageValidation" runat="server" />
    <p><asp:Literal ID="RequiredFieldMessage" runat="server" /></p>
    <asp:Literal ID="ReticleRangeIdLabel" runat="server" />
    <asp:Literal ID="ReticleRangeIdInfo" runat="server" />
    <table>
        <tr>
            <td><asp:Label ID="ReticleLabel" runat="server" AssociatedControlID="ReticleCombo" /></td>
            <td><telerik:RadComboBox ID="ReticleCombo" runat="server" /></td>
        </tr>
        <tr>
            <td><asp:Label ID="RangeLabel" runat="server" AssociatedControlID="RangeText" /></td>
            <td><telerik:RadNumericTextBox ID="RangeText" runat="server" /></td>
        </tr>
        <tr>
            <td><asp:Label ID="BallisticDropLabel" runat="server" AssociatedControlID="BallisticDropText" /></td>
            <td><telerik:RadNumericTextBox ID="BallisticDropText" runat="server" /></td>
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
