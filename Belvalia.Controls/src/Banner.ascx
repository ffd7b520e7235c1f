<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="Banner.ascx.cs" Inherits="Belvalia.Controls.Banner" %>
<div id="bannerDiv" class="Banner">
    <asp:Image runat="server" ImageUrl="~/Images/CommonImages/BelvaliaLogo.png" AlternateText="Belvalia" />
    <span class="BannerTitle">Belvalia</span>
</div>
