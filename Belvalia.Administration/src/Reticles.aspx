<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Reticles.aspx.cs" Inherits="Belvalia.Administration.Reticles" MasterPageFile="~/Main/Main100Height.Master" %>
<%@ Register TagPrefix="uc" TagName="ValidationSummary" Src="~/Controls/ValidationSummary.ascx" %>
<%@ Register TagPrefix="uc" TagName="OkCancelDialog" Src="~/Controls/OkCancelDialog.ascx" %>
<asp:Content ID="TopContent" ContentPlaceHolderID="MainTopContent" runat="server">
    <telerik:RadAjaxManagerProxy ID="AjaxManagerProxy1" runat="server" />
    <telerik:RadAjaxLoadingPanel ID="PageLoadingPanel" runat="server" />
    <asp:Literal ID="SelectedReticleIdHidden" runat="server" />
    <asp:Literal ID="PageEventHidden" runat="server" />
    <asp:Literal ID="EditMessageHidden" runat="server" />
    <asp:Literal ID="DeleteMessageHidden" runat="server" />
    <asp:Literal ID="Expand100Control" runat="server" />
    <uc:ValidationSummary ID="PageValidation" runat="server" />
    <telerik:RadButton ID="AddReticleButton" runat="server" OnClick="AddReticleButton_Click" />
</asp:Content>
<asp:Content ID="BottomContent" ContentPlaceHolderID="MainBottomContent" runat="server">
    <asp:Literal ID="ReticleGridLabel" runat="server" />
    <asp:Literal ID="ReticlesNotFoundLabel" runat="server" />
    <telerik:RadGrid ID="ReticleGrid" runat="server" OnNeedDataSource="ReticleGrid_NeedDataSource" OnPageSizeChanged="ReticleGrid_PageSizeChanged" OnItemDataBound="ReticleGrid_ItemDataBound" OnItemCreated="ReticleGrid_ItemCreated" OnDetailTableDataBind="ReticleGrid_DetailTableDataBind" OnColumnCreated="ReticleGrid_ColumnCreated" />
    <uc:OkCancelDialog ID="PageWindow" runat="server" />
</asp:Content>
