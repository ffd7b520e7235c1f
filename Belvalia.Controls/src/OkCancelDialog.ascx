<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="OkCancelDialog.ascx.cs" Inherits="Belvalia.Controls.OkCancelDialog" %>
<telerik:RadWindow ID="OkCancelDialogWindow" runat="server">
    <ContentTemplate>
        <%-- RadWindowDiv and ContentDiv each open a div. --%>
        <asp:Literal ID="RadWindowDiv" runat="server" />
        <asp:Literal ID="ContentDiv" runat="server" />
        <asp:Literal ID="DialogMessage" runat="server" />
        </div>
        </div>
        <div class="DialogButtons">
            <telerik:RadButton ID="OkButton" runat="server" />
            <telerik:RadButton ID="CancelButton" runat="server" />
        </div>
    </ContentTemplate>
</telerik:RadWindow>
