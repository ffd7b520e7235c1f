<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ErrorLogs.aspx.cs" Inherits="Belvalia.Administration.ErrorLogs" MasterPageFile="~/Main/Main100Height.Master" %>
<%@ Register TagPrefix="uc" TagName="ValidationSummary" Src="~/Controls/ValidationSummary.ascx" %>
<%@ Register TagPrefix="uc" TagName="OkCancelDialog" Src="~/Controls/OkCancelDialog.ascx" %>
<%@ Register TagPrefix="uc" TagName="TextDetail" Src="~/Controls/TextDetail.ascx" %>
<asp:Content ID="TopContent" ContentPlaceHolderID="MainTopContent" runat="server">
    <telerik:RadAjaxManagerProxy ID="AjaxManagerProxy1" runat="server" />
    <telerik:RadAjaxLoadingPanel ID="PageLoadingPanel" runat="server" />
    <asp:Literal ID="SelectedErrorLogIdHidden" runat="server" />
    <asp:Literal ID="PageEventHidden" runat="server" />
    <asp:Literal ID="Expand100Control" runat="server" />
    <uc:ValidationSummary ID="PageValidation" runat="server" />
    <%-- No server handler: ErrorLogs.js confirms the click in DeleteWindow and posts PageEventHidden=ClearAll. --%>
    <telerik:RadButton ID="ClearAllErrorLogsButton" runat="server" />
    <uc:OkCancelDialog ID="DeleteWindow" runat="server" />
    <uc:TextDetail ID="ErrorDetails" runat="server" />
</asp:Content>
<asp:Content ID="BottomContent" ContentPlaceHolderID="MainBottomContent" runat="server">
    <asp:Literal ID="ErrorLogGridLabel" runat="server" />
    <asp:Literal ID="ErrorLogsNotFoundLabel" runat="server" />
    <telerik:RadGrid ID="ErrorLogGrid" runat="server" OnNeedDataSource="ErrorLogGrid_NeedDataSource" OnPageSizeChanged="ErrorLogGrid_PageSizeChanged" OnItemDataBound="ErrorLogGrid_ItemDataBound" OnItemCreated="ErrorLogGrid_ItemCreated" />
</asp:Content>
