<%@ Application Language="C#" CodeBehind="Global.asax.cs" Inherits="Belvalia.ReticleCalculator.Global" %>
