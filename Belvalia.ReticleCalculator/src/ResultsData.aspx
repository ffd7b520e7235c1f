<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ResultsData.aspx.cs" Inherits="Belvalia.ReticleCalculator.ResultsData" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <meta charset="utf-8" />
    <title>Belvalia Velocity&trade; Reticle Calculator: Detailed Results</title>
    <telerik:RadStyleSheetManager ID="RadStyleSheetManager1" runat="server" />
    <link href="~/Styles/ReticleCalculator.css" rel="stylesheet" type="text/css" runat="server" />
</head>
<body>
    <form id="form1" runat="server">
        <telerik:RadScriptManager ID="RadScriptManager1" runat="server" />
        <telerik:RadAjaxManager ID="RadAjaxManager1" runat="server" />
        <div class="Buttons">
            <asp:LinkButton ID="PrintButton" runat="server" Text="Print" ToolTip="Print" OnClientClick="window.print(); return false;" />
        </div>
        <h2><asp:Literal ID="VelocityHeader" runat="server" /></h2>
        <p><asp:Image ID="VelocityImage" runat="server" AlternateText="" /></p>
        <h3><asp:Literal ID="VelocityName" runat="server" /></h3>
        <%-- Rows of the scope table and the optimum sight-in. --%>
        <table class="InputTable">
            <asp:Literal ID="AvailableScopes" runat="server" />
            <asp:Literal ID="OptimumText" runat="server" />
        </table>
        <h3><asp:Literal ID="InformationTextHeader" runat="server" /></h3>
        <telerik:RadAjaxPanel ID="RadAjaxPanel1" runat="server">
            <p>
                <asp:Label ID="DeviationTypeLabel" runat="server" Text="Show Deviation In:" />
                <asp:RadioButton ID="MOARadio" runat="server" GroupName="DeviationType" Text="MOA" Checked="true" AutoPostBack="true" OnCheckedChanged="MOARadio_CheckedChanged" />
                <asp:RadioButton ID="InchesRadio" runat="server" GroupName="DeviationType" Text="Inches" AutoPostBack="true" OnCheckedChanged="InchesRadio_CheckedChanged" />
            </p>
            <table class="DataTable">
                <asp:Literal ID="VelocityHeaders" runat="server" />
                <asp:Literal ID="VelocityRows" runat="server" />
            </table>
            <asp:Literal ID="VelocityStatement" runat="server" />
            <asp:Literal ID="VelocityNote" runat="server" />
            <h3>Your Inputs</h3>
            <asp:Literal ID="InputValues" runat="server" />
        </telerik:RadAjaxPanel>
    </form>
</body>
</html>
