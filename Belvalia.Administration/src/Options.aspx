<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Options.aspx.cs" Inherits="Belvalia.Administration.Options" MasterPageFile="~/Main/MainStandardForm.Master" %>
<%@ Register TagPrefix="uc" TagName="ValidationSummary" Src="~/Controls/ValidationSummary.ascx" %>
<asp:Content ID="MainContent" ContentPlaceHolderID="MainStandardFormContent" runat="server">
    <telerik:RadAjaxManagerProxy ID="AjaxManagerProxy1" runat="server" />
    <telerik:RadAjaxLoadingPanel ID="PageLoadingPanel" runat="server" />
    <uc:ValidationSummary ID="PageValidation" runat="server" />
    <p><asp:Literal ID="RequiredFieldMessage" runat="server" /></p>
    <table>
        <tr>
            <td><asp:Label ID="UseAmmunitionG7Label" runat="server" AssociatedControlID="UseAmmunitionG7Combo" /></td>
            <td>
                <telerik:RadComboBox ID="UseAmmunitionG7Combo" runat="server">
                    <Items>
                        <telerik:RadComboBoxItem Text="Yes" Value="True" />
                        <telerik:RadComboBoxItem Text="No" Value="False" />
                    </Items>
                </telerik:RadComboBox>
            </td>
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
