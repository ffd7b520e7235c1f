<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ValidationSummary.ascx.cs" Inherits="Belvalia.Controls.ValidationSummary" %>
<asp:Literal ID="PageValidationSummary" runat="server" />
