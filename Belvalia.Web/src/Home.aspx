<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Home.aspx.cs" Inherits="Belvalia.Web.Home" MasterPageFile="~/Main/MainStandardForm.Master" %>
<%@ Register TagPrefix="uc" TagName="ValidationSummary" Src="~/Controls/ValidationSummary.ascx" %>
<asp:Content ID="MainContent" ContentPlaceHolderID="MainStandardFormContent" runat="server">
    <uc:ValidationSummary ID="PageValidation" runat="server" />
    <table>
        <tr>
            <td><asp:ImageButton ID="AddBulletImageButton" runat="server" ImageUrl="~/Images/Web/Home/AddBullet.png" AlternateText="Add Bullet" OnClick="AddBulletImageButton_Click" /></td>
            <td><asp:LinkButton ID="AddBulletLinkButton" runat="server" Text="Add Bullet" OnClick="AddBulletLinkButton_Click" /></td>
        </tr>
        <tr>
            <td><asp:ImageButton ID="AddAmmunitionImageButton" runat="server" ImageUrl="~/Images/Web/Home/AddAmmunition.png" AlternateText="Add Ammunition" OnClick="AddAmmunitionImageButton_Click" /></td>
            <td><asp:LinkButton ID="AddAmmunitionLinkButton" runat="server" Text="Add Ammunition" OnClick="AddAmmunitionLinkButton_Click" /></td>
        </tr>
        <tr>
            <td><asp:ImageButton ID="AddScopeImageButton" runat="server" ImageUrl="~/Images/Web/Home/AddScope.png" AlternateText="Add Scope" OnClick="AddScopeImageButton_Click" /></td>
            <td><asp:LinkButton ID="AddScopeLinkButton" runat="server" Text="Add Scope" OnClick="AddScopeLinkButton_Click" /></td>
        </tr>
        <tr>
            <td><asp:ImageButton ID="AddReticleImageButton" runat="server" ImageUrl="~/Images/Web/Home/AddReticle.png" AlternateText="Add Reticle" OnClick="AddReticleImageButton_Click" /></td>
            <td><asp:LinkButton ID="AddReticleLinkButton" runat="server" Text="Add Reticle" OnClick="AddReticleLinkButton_Click" /></td>
        </tr>
        <tr>
            <td><asp:ImageButton ID="AddReticleRangeImageButton" runat="server" ImageUrl="~/Images/Web/Home/AddReticleRange.png" AlternateText="Add Reticle Range" OnClick="AddReticleRangeImageButton_Click" /></td>
            <td><asp:LinkButton ID="AddReticleRangeLinkButton" runat="server" Text="Add Reticle Range" OnClick="AddReticleRangeLinkButton_Click" /></td>
        </tr>
        <tr>
            <td><asp:ImageButton ID="AddPartNumberImageButton" runat="server" ImageUrl="~/Images/Web/Home/AddPartNumber.png" AlternateText="Add Part Number" OnClick="AddPartNumberImageButton_Click" /></td>
            <td><asp:LinkButton ID="AddPartNumberLinkButton" runat="server" Text="Add Part Number" OnClick="AddPartNumberLinkButton_Click" /></td>
        </tr>
        <tr>
            <td><asp:ImageButton ID="OptionImageButton" runat="server" ImageUrl="~/Images/Web/Home/Option.png" AlternateText="Options" OnClick="OptionImageButton_Click" /></td>
            <td><asp:LinkButton ID="OptionLinkButton" runat="server" Text="Options" OnClick="OptionLinkButton_Click" /></td>
        </tr>
    </table>
</asp:Content>
