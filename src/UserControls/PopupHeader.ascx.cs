/*
 * Builds the header of a popup page from session values and configuration switches: it picks the
 * logo, may emit chat-support markup, shows or hides the back, close and welcome controls, and
 * picks one of two top navigation blocks. Page_Load does all of this in one pass and reads
 * Session["Product"], Session["UserID"], Session["Interface"] and the logged-in user from
 * SessionManager. The product code is upper-cased before each comparison, so the checks ignore
 * case. The public methods let a host page change visibility directly, and whichever visibility
 * change runs last is the one that shows.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using FT.GenericBL;
using System.Web.Security;
using System.Web.Profile;
using FT;
using System.IO;

public class UserControls_PopupHeader : BaseUC
{
    protected HtmlImage imgLogo;
    protected Literal livezillaSupport;
    protected FTWebControl.FTWebLiteral FTWebLiteral1;
    protected HtmlGenericControl lblWelcome;
    protected HtmlGenericControl topNav;
    protected FTWebControl.FTWebLiteral userid;
    protected FTWebControl.FTWebLiteral username;
    protected HtmlGenericControl topNavCTCL;
    protected FTWebControl.FTWebLiteral help;
    protected FTWebControl.FTWebLiteral FTWebLiteral2;
    protected HtmlAnchor aClose;
    protected HtmlGenericControl lblClose;
    protected HyperLink hlkback;
    protected HtmlGenericControl lblBack;
    protected HtmlGenericControl tphdrPop;
    protected FTWebControl.FTWebLiteral msg;
    protected HtmlGenericControl divFAQ;
    protected HtmlGenericControl divPopUpTitle;
    protected HyperLink lnkPopup;

    public string strUserId = string.Empty;
    public string strDisplayName = string.Empty;
    public string strHoverName = string.Empty;
    public int iUserNameChars = 15;
    public string strAdvChart = string.Empty;
    public string strHelpFileURL = string.Empty;

    /// <summary>
    /// Stored in ViewState so a value set by the host survives postbacks. The getter returns
    /// "logo.gif" when nothing is stored, and the setter stores "logo.gif" in place of null or
    /// empty.
    /// </summary>
    public string LogoFileName
    {
        get
        {
            if (ViewState["LogoFileName"] == null)
            {
                return ("logo.gif");
            }
            else
            {
                return ((string)ViewState["LogoFileName"]);
            }
        }
        set
        {
            string strLogoFileName = value;
            if (string.IsNullOrEmpty(strLogoFileName))
            {
                strLogoFileName = "logo.gif";
            }
            ViewState["LogoFileName"] = strLogoFileName;
        }
    }

    /// <summary>
    /// Passes straight through to the chat literal's Visible flag, so it hides or shows whatever
    /// markup Page_Load put there.
    /// </summary>
    public bool ShowLiveZillaSupport
    {
        get
        {
            return livezillaSupport.Visible;
        }
        set
        {
            livezillaSupport.Visible = value;
        }
    }

    /// <summary>
    /// Every step is inside one try block, so an exception is logged and ends the method, and
    /// controls keep whatever visibility was set before the failure.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        //Logo
        try
        {

            LogWriter.WriteLog("PopupHeader.aspx", "Page_Load", "Step 1 ", "netnet");
            imgLogo.Src = IMAGESFolder + "logo.gif";
            // The custom logo is used only when that file exists under ~/images on disk, otherwise
            // the default from IMAGESFolder stays.
            if (!string.IsNullOrEmpty(LogoFileName) && File.Exists(Server.MapPath("~/images/" + LogoFileName)))
            {
                imgLogo.Src = "../images/" + LogoFileName;
            }

            LogWriter.WriteLog("PopupHeader.aspx", "Page_Load", "Product " + Session["Product"], "step 2");
            LogWriter.WriteLog("PopupHeader.aspx", "Page_Load", "Product " + HttpContext.Current.Session["Product"], "step 3");
            LogWriter.WriteLog("PopupHeader.aspx", "Page_Load", "UserID " + HttpContext.Current.Session["UserID"], "step 4");

            
            // This branch runs after the custom-logo step, so for these products logoM.gif
            // replaces any LogoFileName.
            if (Session["Product"] != null && (Convert.ToString(Session["Product"]).ToUpper().Equals("IWIN") || Convert.ToString(Session["Product"]).ToUpper().Equals("NET.NET HT MOBILE") || Convert.ToString(Session["Product"]).ToUpper().Equals("APIMOBILE")))
            {
                imgLogo.Src = IMAGESFolder + "logoM.gif";
                if (ConfigManager.LIVEZILLA_SUPPORT == "ON")
                {
                    livezillaSupport.Text = "<!-- http://www.LiveZilla.net Chat Button Link Code --><div style=\"text-align:center;\"><a href='#' onclick=\"javascript:window.open('"
                        + ConfigManager.LIVEZILLA_SUPPORT_URL + "/chat.php','','width=590,height=580,left=0,top=0,resizable=yes,menubar=no,location=no,status=yes,scrollbars=yes')\"><img src=\""
                        + ConfigManager.LIVEZILLA_SUPPORT_URL + "/image.php?id=06\" width=\"160\" height=\"40\" border=\"0\" alt=\"Live Help\" title=\"Live Help\"></a></div>"
                        + "<div id=\"livezilla_tracking\" style=\"display:none\"></div><script type=\"text/javascript\">var script = document.createElement(\"script\");script.type=\"text/javascript\";var src = \""
                        + ConfigManager.LIVEZILLA_SUPPORT_URL + "/server.php?request=track&output=jcrpt&nse=\"+Math.random();"
                        + "setTimeout(\"script.src=src;document.getElementById('livezilla_tracking').appendChild(script)\",1);</script>";
                }
            }
            //For WMS Login, we want to display the mobile logo.
            else if ((Session["Product"] != null) && Convert.ToString(Session["Product"]).ToUpper().Equals("WMS"))
            {
                // For WMS the mobile logo and the chat markup are set only when this call returns
                // true, otherwise the earlier logo stays and no chat markup is set.
                if (FT.Utility.DetectMobileDevice(true))
                {
                    imgLogo.Src = IMAGESFolder + "logoM.gif";
                    if (ConfigManager.LIVEZILLA_SUPPORT == "ON")
                    {
                        livezillaSupport.Text = "<!-- http://www.LiveZilla.net Chat Button Link Code --><div style=\"text-align:center;\"><a href='#' onclick=\"javascript:window.open('"
                            + ConfigManager.LIVEZILLA_SUPPORT_URL + "/chat.php','','width=590,height=580,left=0,top=0,resizable=yes,menubar=no,location=no,status=yes,scrollbars=yes')\"><img src=\""
                            + ConfigManager.LIVEZILLA_SUPPORT_URL + "/image.php?id=06\" width=\"160\" height=\"40\" border=\"0\" alt=\"Live Help\" title=\"Live Help\"></a></div>"
                            + "<div id=\"livezilla_tracking\" style=\"display:none\"></div><script type=\"text/javascript\">var script = document.createElement(\"script\");script.type=\"text/javascript\";var src = \""
                            + ConfigManager.LIVEZILLA_SUPPORT_URL + "/server.php?request=track&output=jcrpt&nse=\"+Math.random();"
                            + "setTimeout(\"script.src=src;document.getElementById('livezilla_tracking').appendChild(script)\",1);</script>";
                    }
                }
            }
            else
            {
                // Every other product, including a missing one, gets the chat markup when the
                // switch is "ON". This string differs from the other two only in having no title
                // attribute on the image.
                if (ConfigManager.LIVEZILLA_SUPPORT == "ON")
                {
                    livezillaSupport.Text = "<!-- http://www.LiveZilla.net Chat Button Link Code --><div style=\"text-align:center;\"><a href='#' onclick=\"javascript:window.open('"
                        + ConfigManager.LIVEZILLA_SUPPORT_URL + "/chat.php','','width=590,height=580,left=0,top=0,resizable=yes,menubar=no,location=no,status=yes,scrollbars=yes')\"><img src=\""
                        + ConfigManager.LIVEZILLA_SUPPORT_URL + "/image.php?id=06\" width=\"160\" height=\"40\" border=\"0\" alt=\"Live Help\"></a></div>"
                        + "<div id=\"livezilla_tracking\" style=\"display:none\"></div><script type=\"text/javascript\">var script = document.createElement(\"script\");script.type=\"text/javascript\";var src = \""
                        + ConfigManager.LIVEZILLA_SUPPORT_URL + "/server.php?request=track&output=jcrpt&nse=\"+Math.random();"
                        + "setTimeout(\"script.src=src;document.getElementById('livezilla_tracking').appendChild(script)\",1);</script>";
                }
            }

            FT.TradingBL.User LoggedinUser = SessionManager.GetLoggedinUser;

            // Convert.ToString returns an empty string for a null session value, so a missing
            // product makes these comparisons false and does not throw.
            if ((LoggedinUser != null && LoggedinUser.IsLogonSuccess) || ((Convert.ToString(Session["Product"]).ToUpper() == "DIET") || (Convert.ToString(Session["Product"]).ToUpper() == "TWS") || (Convert.ToString(Session["Product"]).ToUpper() == "ADMIN")))
            {
                if (LoggedinUser != null)
                {
                    strUserId = LoggedinUser.UserId;
                }
                lblBack.Visible = false;
            }
            else if (HttpContext.Current.Session["UserID"] == null)
            {
                lblBack.Visible = false;
                lblWelcome.Visible = false;
                lblClose.Visible = false;
            }
            else
            {
                // A user id exists in session but there is no successful logon. Back is shown only
                // when the id converts to an empty string, for example Session["UserID"] = "".
                if (HttpContext.Current.Session["UserID"] != null)
                {
                    strUserId = Convert.ToString(HttpContext.Current.Session["UserID"]);
                }
                lblWelcome.Visible = false;
                lblClose.Visible = false;

                if (strUserId == string.Empty)
                {
                    lblBack.Visible = true;
                }
                else
                {
                    lblBack.Visible = false;
                }
            }

            //IBT/CTCL Implementation
            if ((Convert.ToString(Session["Product"]).ToUpper() == "DIET") || (Convert.ToString(Session["Product"]).ToUpper() == "TWS") || (Convert.ToString(Session["Product"]).ToUpper() == "ADMIN") || (Convert.ToString(Session["Product"]).ToUpper() == "IWIN"))
            {
                aClose.Visible = false;
                lblBack.Visible = false;
            }
            else
            {
                aClose.Visible = true;
            }

            strAdvChart = ConfigManager.ADVANCE_CHART;
            strHelpFileURL = "";
            // Always the same help target, whatever the product.
            lnkPopup.NavigateUrl = "~/WebHelp/Net.Net.htm#Welcome.htm";

            string v_product = "";
            if (Session["Product"] != null)
            {
                v_product = Convert.ToString(Session["Product"]).ToUpper();
            }
            string v_interface = Convert.ToString(Session["Interface"]).ToUpper();

            //If the username is longer than iUserNameChars characters, truncate the username.
            if (LoggedinUser != null)
            {
                // Example with the limit of 15: an 18-character name "ABCDEFGHIJKLMNOPQR" is shown
                // as "ABCDEFGHIJKLMNO", while strHoverName keeps all 18 characters.
                if (LoggedinUser.UserName.Length > iUserNameChars)
                {
                    strDisplayName = LoggedinUser.UserName.Substring(0, iUserNameChars);
                }
                else
                {
                    strDisplayName = LoggedinUser.UserName;
                }
                strHoverName = LoggedinUser.UserName;
            }

            // For any product not listed in these two checks, topNav and topNavCTCL keep their
            // markup defaults.
            if (v_product == "DIET" || v_product == "IWIN")
            {
                topNav.Visible = true;
                topNavCTCL.Visible = false;
            }
            if (v_product == "ADMIN" || v_product == "TWS" || v_product == "CNT")
            {
                topNav.Visible = false;
                topNavCTCL.Visible = true;
            }
            // This override comes after the navigation choice, so an interface of "CNT" only
            // affects the logo check below, not which navigation block is shown.
            if (v_interface == "CNT")
            {
                v_product = "CNT";
            }

            //IBT/CTCL Implementation
            //Page Header is visble on Allied Products
            if (ConfigManager.SHOW_HEADER_ON_ALLIED_PRODUCTS_IBT == "OFF")
            {
                // The switch is compared with "OFF" exactly, so any other value leaves the header
                // visible.
                if (v_product == "DIET" || v_product == "IWIN")
                {
                    HideTopHeader();
                }
            }
            //Page Header Logo
            if (ConfigManager.SHOW_HEADERLOGO_ON_ALLIED_PRODUCTS_CTCL == "OFF")
            {
                // Example: interface "CNT" with product "DIET" shows topNav, but its logo is still
                // hidden when this switch is "OFF".
                if (v_product == "ADMIN" || v_product == "TWS" || v_product == "CNT")
                {
                    imgLogo.Visible = false;
                }
            }


        }

        catch (Exception ex)
        {
            ErrorLog.WriteLog("PopupHeader.ascx", "Page_Load", GenericConfigManager.EXCEPTION_STACKTRACE_STATUS, ex);
        }

    }

    /// <summary>
    /// Sets an inline display style on the FAQ block, so it shows whatever the markup's stylesheet
    /// says.
    /// </summary>
    public void DisplayChartFAQ()
    {
        divFAQ.Style.Add("display", "block");
    }

    /// <summary>
    /// Hides the whole top header container. CheckVTSDetails can make it visible again.
    /// </summary>
    public void HideTopHeader()
    {
        tphdrPop.Visible = false;
    }

    /// <summary>
    /// Shows the close link and label and hides both the back label and its hyperlink. If the host
    /// calls this before this control's Page_Load runs, Page_Load can later reset aClose and
    /// lblBack for some products.
    /// </summary>
    public void DisplayClose()
    {
        lblClose.Visible = true;
        aClose.Visible = true;
        lblBack.Visible = false;
        hlkback.Visible = false;
    }

    /// <summary>
    /// Hides only the close controls and leaves the back controls as they are.
    /// </summary>
    public void HideClose()
    {
        lblClose.Visible = false;
        aClose.Visible = false;
    }

    /// <summary>
    /// Uses only the first pipe-separated part of the setting. If the setting is null, Split
    /// throws, and the exception is logged without changing visibility.
    /// </summary>
    public void CheckVTSDetails()
    {
        try
        {
            string[] strArray = ConfigManager.VTS_FillDetail_Header.Split('|');
            // The comparison is exact and case-sensitive. "ON|x" hides the header and title, while
            // "on|x" or an empty setting shows both, even after HideTopHeader hid them.
            if (strArray[0] == "ON")
            {
                tphdrPop.Visible = false;
                divPopUpTitle.Visible = false;
            }
            else
            {
                tphdrPop.Visible = true;
                divPopUpTitle.Visible = true;
            }
        }
        catch (Exception ex)
        {
            ErrorLog.WriteLog("PopupHeader.ascx", "CheckVTSDetails", GenericConfigManager.EXCEPTION_STACKTRACE_STATUS, ex);
        }
    }   
}
