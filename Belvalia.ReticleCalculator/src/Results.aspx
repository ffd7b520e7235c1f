<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Results.aspx.cs" Inherits="Belvalia.ReticleCalculator.Results" MasterPageFile="~/Main.Master" %>
<%@ Register TagPrefix="uc" TagName="ReviewInputDialog" Src="~/Controls/ReviewInputDialog.ascx" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <div class="Crumbs">
        <asp:LinkButton ID="SelectAmmunitionCrumb" runat="server" Text="Select Ammunition >" ToolTip="Select Ammunition" OnClick="SelectAmmunitionCrumb_Click" />
        <asp:LinkButton ID="BulletSelectionCrumb" runat="server" Text="Bullet Selection >" ToolTip="Bullet Selection" OnClick="BulletSelectionCrumb_Click" />
        <asp:LinkButton ID="AtmosphericConditionsCrumb" runat="server" Text="Atmospheric Conditions >" ToolTip="Atmospheric Conditions" OnClick="AtmosphericConditionsCrumb_Click" />
        <asp:LinkButton ID="ConfirmationCrumb" runat="server" Text="Confirmation >" ToolTip="Confirmation" OnClick="ConfirmationCrumb_Click" />
        Results
    </div>
    <h2>Results</h2>
    <telerik:RadAjaxPanel ID="RadAjaxPanel1" runat="server">
        <div class="Buttons">
            <asp:LinkButton ID="InputButton" runat="server" Text="Review Inputs" ToolTip="Review Inputs" OnClientClick="ShowReviewInputDialog(); return false;" />
        </div>
        <table class="ResultsTable">
            <tr>
                <td>
                    <h3>Velocity&trade; 600</h3>
                    <asp:Literal ID="Scope600NotFound" runat="server" />
                    <p><asp:Literal ID="Reticle600Name" runat="server" /></p>
                    <p><asp:Literal ID="Image600Link" runat="server" /></p>
                    <p>
                        <asp:HyperLink ID="DetailLink600" runat="server" Target="_blank" Text="Reticle Details" />
                        <asp:LinkButton ID="Detail600Button" runat="server" Text="Reticle Web Page" />
                    </p>
                    <p><asp:Literal ID="Optimum600Text" runat="server" /></p>
                    <asp:Literal ID="Scope600Label" runat="server" />
                    <ul><asp:PlaceHolder ID="Scope600ListHolder" runat="server" /></ul>
                    <asp:LinkButton ID="PrintButton600" runat="server" Text="Show Detailed Results" ToolTip="Show Detailed Results" OnClientClick="window.open('ResultsData.aspx?ReticleType=1'); return false;" />
                </td>
                <td>
                    <h3>Velocity&trade; 1000</h3>
                    <asp:Literal ID="Scope1000NotFound" runat="server" />
                    <p><asp:Literal ID="Reticle1000Name" runat="server" /></p>
                    <p><asp:Literal ID="Image1000Link" runat="server" /></p>
                    <p>
                        <asp:HyperLink ID="DetailLink1000" runat="server" Target="_blank" Text="Reticle Details" />
                        <asp:LinkButton ID="Detail1000Button" runat="server" Text="Reticle Web Page" />
                    </p>
                    <p><asp:Literal ID="Optimum1000Text" runat="server" /></p>
                    <asp:Literal ID="Scope1000Label" runat="server" />
                    <ul><asp:PlaceHolder ID="Scope1000ListHolder" runat="server" /></ul>
                    <asp:LinkButton ID="PrintButton1000" runat="server" Text="Show Detailed Results" ToolTip="Show Detailed Results" OnClientClick="window.open('ResultsData.aspx?ReticleType=2'); return false;" />
                </td>
            </tr>
        </table>
    </telerik:RadAjaxPanel>
    <div class="Buttons">
        <asp:LinkButton ID="BackButton" runat="server" Text="Back" ToolTip="Back" OnClick="BackButton_Click" />
        <asp:LinkButton ID="RestartButton" runat="server" Text="Restart" ToolTip="Restart" OnClick="RestartButton_Click" />
    </div>
    <uc:ReviewInputDialog ID="ReviewInputWindow" runat="server" />
</asp:Content>
