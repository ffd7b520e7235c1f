<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Product.cs" Inherits="Belvalia.ReticleCalculator.Product" MasterPageFile="~/Main.Master" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <h2>Terms of Use</h2>
    <p>The results of this calculator are computed from the values you enter and are a guide only. Check
        your rifle's drops at the range before relying on any reticle mark.</p>
    <p>Click Accept to agree to these terms and go on.</p>
    <div class="Buttons">
        <asp:LinkButton ID="AcceptButton" runat="server" Text="Accept" ToolTip="Accept" OnClick="AcceptButton_Click" />
        <asp:LinkButton ID="BackButton" runat="server" Text="Back" ToolTip="Back" OnClick="BackButton_Click" />
    </div>
</asp:Content>
