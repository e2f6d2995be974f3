<%@ Page Language="C#" %>
<%@ Register TagPrefix="uc" TagName="PopupHeader" Src="~/UserControls/PopupHeader.ascx" %>
<script runat="server">
    // Stands in for the host's sign-in: the session is filled from the query string before the header loads.
    void Page_Load(object sender, EventArgs e)
    {
        Session["Product"] = Request.QueryString["product"];
        Session["Interface"] = Request.QueryString["interface"];
        Session["UserID"] = Request.QueryString["userid"];
        Session[FT.GenericBL.SessionManager.LoggedinUserKey] = Request.QueryString["user"] == null ? null
            : new FT.TradingBL.User { UserId = Request.QueryString["user"], UserName = Request.QueryString["name"], IsLogonSuccess = true };
        if (!IsPostBack && Request.QueryString["logo"] != null)
        {
            hdr.LogoFileName = Request.QueryString["logo"];
        }
        if (Request.QueryString["chat"] == "off")
        {
            hdr.ShowLiveZillaSupport = false;
        }
    }

    void Page_PreRender(object sender, EventArgs e)
    {
        switch (Request.QueryString["call"])
        {
            case "faq": hdr.DisplayChartFAQ(); break;
            case "hideheader": hdr.HideTopHeader(); break;
            case "close": hdr.DisplayClose(); break;
            case "hideclose": hdr.HideClose(); break;
            case "vts": hdr.CheckVTSDetails(); break;
        }
    }
</script>
<html>
<head><title>Popup</title></head>
<body>
<form id="form1" runat="server">
    <uc:PopupHeader ID="hdr" runat="server" />
    <asp:Button ID="btnPost" runat="server" Text="Post back" />
</form>
</body>
</html>
