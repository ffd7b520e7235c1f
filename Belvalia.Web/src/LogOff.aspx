<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="LogOff.aspx.cs" Inherits="Belvalia.Web.LogOff" MasterPageFile="~/Main/MainStandardForm.Master" %>
<asp:Content ID="MainContent" ContentPlaceHolderID="MainStandardFormContent" runat="server">
    <p><asp:Literal ID="LogOffMessage" runat="server" /></p>
</asp:Content>
