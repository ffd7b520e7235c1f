<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Bullets.aspx.cs" Inherits="Belvalia.Administration.Bullets" MasterPageFile="~/Main/Main100Height.Master" %>
<%@ Register TagPrefix="uc" TagName="ValidationSummary" Src="~/Controls/ValidationSummary.ascx" %>
<%@ Register TagPrefix="uc" TagName="OkCancelDialog" Src="~/Controls/OkCancelDialog.ascx" %>
<asp:Content ID="TopContent" ContentPlaceHolderID="MainTopContent" runat="server">
    <telerik:RadAjaxManagerProxy ID="AjaxManagerProxy1" runat="server" />
    <telerik:RadAjaxLoadingPanel ID="PageLoadingPanel" runat="server" />
    <asp:Literal ID="SelectedBulletIdHidden" runat="server" />
    <asp:Literal ID="PageEventHidden" runat="server" />
    <asp:Literal ID="EditMessageHidden" runat="server" />
    <asp:Literal ID="DeleteMessageHidden" runat="server" />
    <asp:Literal ID="Expand100Control" runat="server" />
    <uc:ValidationSummary ID="PageValidation" runat="server" />
    <telerik:RadButton ID="AddBulletButton" runat="server" OnClick="AddBulletButton_Click" />
    <uc:OkCancelDialog ID="PageWindow" runat="server" />
</asp:Content>
<asp:Content ID="BottomContent" ContentPlaceHolderID="MainBottomContent" runat="server">
    <asp:Literal ID="BulletGridLabel" runat="server" />
    <asp:Literal ID="BulletsNotFoundLabel" runat="server" />
    <telerik:RadGrid ID="BulletGrid" runat="server" OnNeedDataSource="BulletGrid_NeedDataSource" OnPageSizeChanged="BulletGrid_PageSizeChanged" OnItemDataBound="BulletGrid_ItemDataBound" OnItemCreated="BulletGrid_ItemCreated" />
</asp:Content>
