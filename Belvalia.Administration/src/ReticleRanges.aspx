<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ReticleRanges.aspx.cs" Inherits="Belvalia.Administration.ReticleRanges" MasterPageFile="~/Main/Main100Height.Master" %>
<%@ Register TagPrefix="uc" TagName="ValidationSummary" Src="~/Controls/ValidationSummary.ascx" %>
<%@ Register TagPrefix="uc" TagName="OkCancelDialog" Src="~/Controls/OkCancelDialog.ascx" %>
<asp:Content ID="TopContent" ContentPlaceHolderID="MainTopContent" runat="server">
    <telerik:RadAjaxManagerProxy ID="AjaxManagerProxy1" runat="server" />
    <telerik:RadAjaxLoadingPanel ID="PageLoadingPanel" runat="server" />
    <asp:Literal ID="SelectedReticleRangeIdHidden" runat="server" />
    <asp:Literal ID="PageEventHidden" runat="server" />
    <asp:Literal ID="EditMessageHidden" runat="server" />
    <asp:Literal ID="DeleteMessageHidden" runat="server" />
    <asp:Literal ID="Expand100Control" runat="server" />
    <uc:ValidationSummary ID="PageValidation" runat="server" />
    <asp:Label ID="ReticleLabel" runat="server" AssociatedControlID="ReticleCombo" />
    <telerik:RadComboBox ID="ReticleCombo" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ReticleCombo_SelectedIndexChanged" />
    <telerik:RadButton ID="AddReticleRangeButton" runat="server" OnClick="AddReticleRangeButton_Click" />
</asp:Content>
<asp:Content ID="BottomContent" ContentPlaceHolderID="MainBottomContent" runat="server">
    <asp:Literal ID="ReticleRangeGridLabel" runat="server" />
    <asp:Literal ID="ReticleRangesNotFoundLabel" runat="server" />
    <telerik:RadGrid ID="ReticleRangeGrid" runat="server" OnNeedDataSource="ReticleRangeGrid_NeedDataSource" OnPageSizeChanged="ReticleRangeGrid_PageSizeChanged" OnItemDataBound="ReticleRangeGrid_ItemDataBound" OnItemCreated="ReticleRangeGrid_ItemCreated" />
    <uc:OkCancelDialog ID="PageWindow" runat="server" />
</asp:Content>
