<%@ Control Language="C#" AutoEventWireup="true" Inherits="UserControls_PopupHeader" %>
<%@ Register TagPrefix="FT" Namespace="FTWebControl" Assembly="Web" %>
<div id="tphdrPop" runat="server"><FT:FTWebLiteral ID="FTWebLiteral1" runat="server" Text="Online Trading" /></div>
<img id="imgLogo" runat="server" alt="Logo" />
<asp:Literal ID="livezillaSupport" runat="server" />
<span id="lblWelcome" runat="server">Welcome <FT:FTWebLiteral ID="userid" runat="server" Text="User ID:" /> <%: strUserId %>
    <FT:FTWebLiteral ID="username" runat="server" Text="Name:" /> <span title="<%: strHoverName %>"><%: strDisplayName %></span></span>
<div id="topNav" runat="server"><a href="<%: strAdvChart %>">Advance Chart</a></div>
<div id="topNavCTCL" runat="server"><a href="<%: strHelpFileURL %>"><FT:FTWebLiteral ID="FTWebLiteral2" runat="server" Text="Help File" /></a></div>
<asp:HyperLink ID="lnkPopup" runat="server" Target="_blank"><FT:FTWebLiteral ID="help" runat="server" Text="Help" /></asp:HyperLink>
<span id="lblClose" runat="server"><a id="aClose" runat="server" href="javascript:window.close();">Close</a></span>
<span id="lblBack" runat="server"><asp:HyperLink ID="hlkback" runat="server" NavigateUrl="javascript:history.back();">Back</asp:HyperLink></span>
<div id="divFAQ" runat="server" style="display:none"><FT:FTWebLiteral ID="msg" runat="server" Text="Chart FAQ" /></div>
<div id="divPopUpTitle" runat="server">Popup</div>
