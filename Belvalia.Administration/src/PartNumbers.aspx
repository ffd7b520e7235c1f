<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="PartNumbers.aspx.cs" Inherits="Belvalia.Administration.PartNumbers" MasterPageFile="~/Main/Main100Height.Master" %>
<%@ Register TagPrefix="uc" TagName="ValidationSummary" Src="~/Controls/ValidationSummary.ascx" %>
<%@ Register TagPrefix="uc" TagName="OkCancelDialog" Src="~/Controls/OkCancelDialog.ascx" %>
<asp:Content ID="TopContent" ContentPlaceHolderID="MainTopContent" runat="server">
    <telerik:RadAjaxManagerProxy ID="AjaxManagerProxy1" runat="server" />
    <telerik:RadAjaxLoadingPanel ID="PageLoadingPanel" runat="server" />
    <asp:Literal ID="SelectedPartNumberIdHidden" runat="server" />
    <asp:Literal ID="PageEventHidden" runat="server" />
    <asp:Literal ID="EditMessageHidden" runat="server" />
    <asp:Literal ID="DeleteMessageHidden" runat="server" />
    <asp:Literal ID="Expand100Control" runat="server" />
    <uc:ValidationSummary ID="PageValidation" runat="server" />
    <telerik:RadButton ID="AddPartNumberButton" runat="server" OnClick="AddPartNumberButton_Click" />
</asp:Content>
<asp:Content ID="BottomContent" ContentPlaceHolderID="MainBottomContent" runat="server">
    <asp:Literal ID="PartNumberGridLabel" runat="server" />
    <asp:Literal ID="PartNumbersNotFoundLabel" runat="server" />
    <telerik:RadGrid ID="PartNumberGrid" runat="server" OnNeedDataSource="PartNumberGrid_NeedDataSource" OnPageSizeChanged="PartNumberGrid_PageSizeChanged" OnItemDataBound="PartNumberGrid_ItemDataBound" OnItemCreated="PartNumberGrid_ItemCreated" />
    <uc:OkCancelDialog ID="PageWindow" runat="server" />
</asp:Content>
