<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="TextDetail.ascx.cs" Inherits="Belvalia.Controls.TextDetail" %>
<%@ Register TagPrefix="uc" TagName="ValidationSummary" Src="~/Controls/ValidationSummary.ascx" %>
<telerik:RadAjaxLoadingPanel ID="TextDetailLoadingPanel" runat="server" />
<telerik:RadWindow ID="TextDetailWindow" runat="server">
    <ContentTemplate>
        <%-- RadWindowDiv opens a div. --%>
        <asp:Literal ID="RadWindowDiv" runat="server" />
        <uc:ValidationSummary ID="TextDetailValidation" runat="server" />
        <asp:Literal ID="TextDetailText" runat="server" />
        </div>
        <div class="DialogButtons">
            <telerik:RadButton ID="CloseTextDetailWindowButton" runat="server" />
        </div>
    </ContentTemplate>
</telerik:RadWindow>
