<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Ammunition.aspx.cs" Inherits="Belvalia.Administration.Ammunition" MasterPageFile="~/Main/Main100Height.Master" %>
<%@ Register TagPrefix="uc" TagName="ValidationSummary" Src="~/Controls/ValidationSummary.ascx" %>
<%@ Register TagPrefix="uc" TagName="OkCancelDialog" Src="~/Controls/OkCancelDialog.ascx" %>
<asp:Content ID="TopContent" ContentPlaceHolderID="MainTopContent" runat="server">
    <telerik:RadAjaxManagerProxy ID="AjaxManagerProxy1" runat="server" />
    <telerik:RadAjaxLoadingPanel ID="PageLoadingPanel" runat="server" />
    <asp:Literal ID="SelectedAmmunitionIdHidden" runat="server" />
    <asp:Literal ID="PageEventHidden" runat="server" />
    <asp:Literal ID="EditMessageHidden" runat="server" />
    <asp:Literal ID="DeleteMessageHidden" runat="server" />
    <asp:Literal ID="Expand100Control" runat="server" />
    <uc:ValidationSummary ID="PageValidation" runat="server" />
    <telerik:RadButton ID="AddAmmunitionButton" runat="server" OnClick="AddAmmunitionButton_Click" />
    <uc:OkCancelDialog ID="PageWindow" runat="server" />
</asp:Content>
<asp:Content ID="BottomContent" ContentPlaceHolderID="MainBottomContent" runat="server">
    <asp:Literal ID="AmmunitionGridLabel" runat="server" />
    <asp:Literal ID="AmmunitionNotFoundLabel" runat="server" />
    <telerik:RadGrid ID="AmmunitionGrid" runat="server" OnNeedDataSource="AmmunitionGrid_NeedDataSource" OnPageSizeChanged="AmmunitionGrid_PageSizeChanged" OnItemDataBound="AmmunitionGrid_ItemDataBound" OnItemCreated="AmmunitionGrid_ItemCreated" />
</asp:Content>
