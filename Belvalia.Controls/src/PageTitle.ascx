<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="PageTitle.ascx.cs" Inherits="Belvalia.Controls.PageTitle" %>
<div id="pageTitleDiv">
    <asp:Image ID="PageTitleImage" runat="server" />
    <asp:Literal ID="PageTitleDisplay" runat="server" />
</div>
