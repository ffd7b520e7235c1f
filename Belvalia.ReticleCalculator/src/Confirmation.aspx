<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="confirmation.aspx.cs" Inherits="Belvalia.ReticleCalculator.Confirmation" MasterPageFile="~/Main.Master" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <telerik:RadAjaxManagerProxy ID="AjaxManagerProxy1" runat="server" />
    <input type="hidden" id="ToFocusID" runat="server" />
    <div class="Crumbs">
        <asp:LinkButton ID="SelectAmmunitionCrumb" runat="server" Text="Select Ammunition >" ToolTip="Select Ammunition" OnClick="SelectAmmunitionCrumb_Click" />
        <asp:LinkButton ID="BulletSelectionCrumb" runat="server" Text="Bullet Selection >" ToolTip="Bullet Selection" OnClick="BulletSelectionCrumb_Click" />
        <asp:LinkButton ID="AtmosphericConditionsCrumb" runat="server" Text="Atmospheric Conditions >" ToolTip="Atmospheric Conditions" OnClick="AtmosphericConditionsCrumb_Click" />
        Confirmation
    </div>
    <h2>Confirmation</h2>
    <p>Check your values. Click Modify to change them, then Find Best Reticles.</p>
    <table class="FieldTable">
        <tr>
            <td><asp:Label ID="BulletWeightLabel" runat="server" Text="Bullet Weight (gr)" /></td>
            <td><asp:Label ID="TextBox5Text" runat="server" /></td>
            <td><asp:Label ID="TextBox1Label" runat="server" /></td>
            <td>
                <telerik:RadNumericTextBox ID="TextBox1" runat="server" ClientEvents-OnValueChanged="TextBox1_ValueChanged" />
                <asp:Label ID="TextBox1Text" runat="server" />
            </td>
        </tr>
        <tr>
            <td><asp:Label ID="BallisticCoefficientLabel" runat="server" Text="Ballistic Coefficient" AssociatedControlID="BallisticCoefficientText" /></td>
            <td>
                <telerik:RadNumericTextBox ID="BallisticCoefficientText" runat="server" ClientEvents-OnValueChanged="BallisticCoefficientText_ValueChanged" />
                <asp:Label ID="TextBox6Text" runat="server" />
            </td>
            <td><asp:Label ID="TextBox2Label" runat="server" /></td>
            <td>
                <telerik:RadNumericTextBox ID="TextBox2" runat="server" ClientEvents-OnValueChanged="TextBox2_ValueChanged" />
                <asp:Label ID="TextBox2Text" runat="server" />
            </td>
        </tr>
        <tr>
            <td><asp:Label ID="MuzzleVelocityLabel" runat="server" Text="Muzzle Velocity (f/s)" AssociatedControlID="MuzzleVelocityText" /></td>
            <td>
                <telerik:RadNumericTextBox ID="MuzzleVelocityText" runat="server" ClientEvents-OnValueChanged="MuzzleVelocityText_ValueChanged" />
                <asp:Label ID="TextBox7Text" runat="server" />
            </td>
            <td><asp:Label ID="TextBox3Label" runat="server" /></td>
            <td>
                <telerik:RadNumericTextBox ID="TextBox3" runat="server" ClientEvents-OnValueChanged="TextBox3_ValueChanged" />
                <asp:Label ID="TextBox3Text" runat="server" />
            </td>
        </tr>
        <tr>
            <td><asp:Label ID="BallisticCoefficientTypeLabel" runat="server" /></td>
            <td><asp:Label ID="BallisticCoefficientTypeText" runat="server" /></td>
            <td><asp:Label ID="TextBox4Label" runat="server" /></td>
            <td>
                <telerik:RadNumericTextBox ID="TextBox4" runat="server" />
                <asp:Label ID="TextBox4Text" runat="server" />
            </td>
        </tr>
    </table>
    <div class="Buttons">
        <asp:LinkButton ID="ModifyButton" runat="server" Text="Modify" ToolTip="Modify" OnClick="ModifyButton_Click" />
    </div>
    <asp:Literal ID="PageEntryError" runat="server" />
    <div class="Buttons">
        <asp:LinkButton ID="BestReticleButton" runat="server" Text="Find Best Reticles" ToolTip="Find Best Reticles" OnClick="BestReticleButton_Click" />
        <asp:LinkButton ID="BackButton" runat="server" Text="Back" ToolTip="Back" OnClick="BackButton_Click" />
        <asp:LinkButton ID="RestartButton" runat="server" Text="Restart" ToolTip="Restart" OnClick="RestartButton_Click" />
    </div>
</asp:Content>
