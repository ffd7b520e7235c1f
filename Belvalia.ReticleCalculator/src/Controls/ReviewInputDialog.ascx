<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ReviewInputDialog.ascx.cs" Inherits="Belvalia.ReticleCalculator.Controls.ReviewInputDialog" %>
<telerik:RadWindow ID="ReviewInputDialogWindow" runat="server">
    <ContentTemplate>
        <%-- RadWindowDiv and ContentDiv each open a div. --%>
        <asp:Literal ID="RadWindowDiv" runat="server" />
        <asp:Literal ID="ContentDiv" runat="server" />
        <asp:Literal ID="DialogMessage" runat="server" />
        </div>
        </div>
        <div class="DialogButtons">
            <asp:LinkButton ID="CloseButton" runat="server" Text="Close" ToolTip="Close" OnClientClick="CloseReviewInputDialog(); return false;" />
        </div>
    </ContentTemplate>
</telerik:RadWindow>
