<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Scopes.aspx.cs" Inherits="Belvalia.Administration.Scopes" MasterPageFile="~/Main/Main100Height.Master" %>
<%@ Register TagPrefix="uc" TagName="ValidationSummary" Src="~/Controls/ValidationSummary.ascx" %>
<%@ Register TagPrefix="uc" TagName="OkCancelDialog" Src="~/Controls/OkCancelDialog.ascx" %>
<asp:Content ID="TopContent" ContentPlaceHolderID="MainTopContent" runat="server">
    <telerik:RadAjaxManagerProxy ID="AjaxManagerProxy1" runat="server" />
    <telerik:RadAjaxLoadingPanel ID="PageLoadingPanel" runat="server" />
    <asp:Literal ID="SelectedScopeIdHidden" runat="server" />
    <asp:Literal ID="PageEventHidden" runat="server" />
    <asp:Literal ID="EditMessageHidden" runat="server" />
    <asp:Literal ID="DeleteMessageHidden" runat="server" />
    <asp:Literal ID="Expand100Control" runat="server" />
    <uc:ValidationSummary ID="PageValidation" runat="server" />
    <telerik:RadButton ID="AddScopeButton" runat="server" OnClick="AddScopeButton_Click" />
</asp:Content>
<asp:Content ID="BottomContent" ContentPlaceHolderID="MainBottomContent" runat="server">
    <asp:Literal ID="ScopeGridLabel" runat="server" />
    <asp:Literal ID="ScopesNotFoundLabel" runat="server" />
    <telerik:RadGrid ID="ScopeGrid" runat="server" OnNeedDataSource="ScopeGrid_NeedDataSource" OnPageSizeChanged="ScopeGrid_PageSizeChanged" OnItemDataBound="ScopeGrid_ItemDataBound" OnItemCreated="ScopeGrid_ItemCreated" OnDetailTableDataBind="ScopeGrid_DetailTableDataBind" OnColumnCreated="ScopeGrid_ColumnCreated" />
    <uc:OkCancelDialog ID="PageWindow" runat="server" />
</asp:Content>
