/*
 * Drives the popup header over HTTP against the shared running site. Each test sends a GET to
 * Example.aspx with a query string and a User-Agent, then searches the returned HTML for
 * hdr_-prefixed control ids, image paths, chat script URLs or new log lines. xUnit builds one Site
 * for the whole class, so every test talks to the same server and shares its log files.
 */
using System.Collections.Generic;
using System.Net.Http;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>
/// Each job of the popup header, through src/Example.aspx as ASP.NET serves it.
/// </summary>
public class PopupHeaderTests : IClassFixture<Site>
{
    /// <summary>
    /// Contains both "iPhone" and "Mobile", so it matches the phone pattern in
    /// Utility.DetectMobileDevice whatever includeTablets is. Desktop matches neither that pattern
    /// nor the tablet one.
    /// </summary>
    private const string Mobile = "Mozilla/5.0 (iPhone; CPU iPhone OS 17_0 like Mac OS X) Mobile/15E148";
    private const string Desktop = "Mozilla/5.0 (X11; Linux x86_64) Chrome/120.0";
    private readonly Site site;

    public PopupHeaderTests(Site site)
    {
        this.site = site;
    }

    private string Get(string query, string userAgent = Desktop)
    {
        var request = new HttpRequestMessage(HttpMethod.Get, "Example.aspx?" + query);
        request.Headers.Add("User-Agent", userAgent);
        return site.Client.SendAsync(request).Result.Content.ReadAsStringAsync().Result;
    }

    /// <summary>
    /// Both lists hold space-separated ids, and an empty string checks nothing. Each id is matched
    /// with its closing quote, so "lblClose" cannot match inside a longer id.
    /// </summary>
    private static void AssertShown(string html, string shown, string hidden)
    {
        foreach (string id in shown.Split(' ', System.StringSplitOptions.RemoveEmptyEntries))
        {
            Assert.Contains("id=\"hdr_" + id + "\"", html);
        }
        foreach (string id in hidden.Split(' ', System.StringSplitOptions.RemoveEmptyEntries))
        {
            Assert.DoesNotContain("id=\"hdr_" + id + "\"", html);
        }
    }

    /// <summary>
    /// Each row gives the query, the User-Agent, the expected logo file and a chat mode. "none"
    /// means no livezilla text at all, "titled" means the chat links plus the Live Help title, and
    /// "plain" means the links without it. For example, product=WMS gets logoM.gif with titled chat
    /// on the iPhone agent, but logo.gif and no chat on the desktop one.
    /// </summary>
    [Theory]
    [InlineData("", Desktop, "logo.gif", "plain")]
    [InlineData("product=iwin", Desktop, "logoM.gif", "titled")]
    [InlineData("product=WMS", Mobile, "logoM.gif", "titled")]
    [InlineData("product=WMS", Desktop, "logo.gif", "none")]
    [InlineData("logo=custom.gif", Desktop, "custom.gif", "plain")]
    [InlineData("logo=missing.gif", Desktop, "logo.gif", "plain")]
    [InlineData("logo=custom.gif&product=APIMOBILE", Desktop, "logoM.gif", "titled")]
    [InlineData("product=iwin&chat=off", Desktop, "logoM.gif", "none")]
    public void LogoAndLiveChatFollowProductDeviceAndPage(string query, string userAgent, string logo, string chat)
    {
        string html = Get(query, userAgent);
        // The id must directly follow src, so attribute order matters here.
        Assert.Contains("src=\"images/" + logo + "\" id=\"hdr_imgLogo\"", html);
        if (chat == "none")
        {
            Assert.DoesNotContain("livezilla", html);
        }
        else
        {
            Assert.Contains("window.open('http://127.0.0.1/livezilla/chat.php'", html);
            Assert.Contains("var src = \"http://127.0.0.1/livezilla/server.php?request=track", html);
            // This compares two booleans: "titled" needs the Live Help alt and title, and "plain"
            // needs them absent.
            Assert.Equal(chat == "titled", html.Contains("alt=\"Live Help\" title=\"Live Help\""));
        }
    }

    [Fact]
    public void CustomLogoIsKeptAcrossPostback()
    {
        string html = Get("logo=custom.gif");
        var fields = new Dictionary<string, string> { { "btnPost", "Post back" } };
        // Collects the hidden fields whose names start with two underscores, such as __VIEWSTATE.
        // The regex expects the attributes in the order name, id, value.
        foreach (Match field in Regex.Matches(html, "name=\"(__\\w+)\" id=\"\\w+\" value=\"([^\"]*)\""))
        {
            fields[field.Groups[1].Value] = field.Groups[2].Value;
        }
        // The action attribute is HTML-encoded, so &amp; is turned back into & before it is used
        // as a URL.
        string action = Regex.Match(html, "action=\"([^\"]*)\"").Groups[1].Value.Replace("&amp;", "&");
        string posted = site.Client.PostAsync(action, new FormUrlEncodedContent(fields)).Result.Content.ReadAsStringAsync().Result;
        Assert.Contains("src=\"images/custom.gif\"", posted);
    }

    /// <summary>
    /// A 20-letter name is cut to its first 15 letters (ABCDEFGHIJKLMNO) in the visible text, while
    /// the title keeps the full name. "Bob" is shorter than 15 and passes through unchanged.
    /// </summary>
    [Theory]
    [InlineData("product=iwin&user=U1&name=ABCDEFGHIJKLMNOPQRST", "<span title=\"ABCDEFGHIJKLMNOPQRST\">ABCDEFGHIJKLMNO</span>")]
    [InlineData("user=U1&name=Bob", "<span title=\"Bob\">Bob</span>")]
    public void SignedInUserShowsIdAndNameCutToFifteen(string query, string name)
    {
        string html = Get(query);
        Assert.Contains("User ID: U1", html);
        Assert.Contains(name, html);
    }

    /// <summary>
    /// For example, product=ADMIN must render topNavCTCL and tphdrPop but none of topNav, aClose or
    /// imgLogo.
    /// </summary>
    [Theory]
    [InlineData("user=U1&name=Bob", "lblWelcome lblClose aClose", "lblBack")]
    [InlineData("", "imgLogo", "lblWelcome lblBack lblClose")]
    [InlineData("userid=", "lblBack hlkback", "lblWelcome lblClose")]
    [InlineData("product=DIET", "topNav imgLogo lblWelcome lblClose lnkPopup", "topNavCTCL aClose tphdrPop")]
    [InlineData("product=ADMIN", "topNavCTCL tphdrPop", "topNav aClose imgLogo")]
    [InlineData("product=DIET&interface=cnt", "topNav tphdrPop", "topNavCTCL imgLogo")]
    [InlineData("call=hideheader", "divPopUpTitle", "tphdrPop")]
    [InlineData("userid=&call=close", "lblClose aClose", "lblBack hlkback")]
    [InlineData("user=U1&name=Bob&call=hideclose", "lblWelcome", "lblClose aClose")]
    [InlineData("call=vts", "imgLogo", "tphdrPop divPopUpTitle")]
    public void LabelsNavigationAndPageCallsShowTheirControls(string query, string shown, string hidden)
    {
        AssertShown(Get(query), shown, hidden);
    }

    [Fact]
    public void HelpLinkAndChartFAQ()
    {
        // call=faq must show the FAQ div with display:block, whereas an empty query renders it
        // with display:none.
        string html = Get("call=faq");
        Assert.Contains("<a id=\"hdr_lnkPopup\" href=\"WebHelp/Net.Net.htm#Welcome.htm\"", html);
        Assert.Contains("<a href=\"AdvanceChart.aspx\">", html);
        Assert.Contains("id=\"hdr_divFAQ\" style=\"display:block", html);
        Assert.Contains("id=\"hdr_divFAQ\" style=\"display:none", Get(""));
    }

    [Fact]
    public void PageLoadTracesAndLogsItsCaughtException()
    {
        // Only the text appended after these lengths is searched, so lines written by earlier
        // tests cannot satisfy the asserts.
        int traced = site.Log("trace.log").Length;
        int logged = site.Log("error.log").Length;
        Get("product=Trace7&userid=U9&user=U1");
        string trace = site.Log("trace.log").Substring(traced);
        Assert.Contains("PopupHeader.aspx | Page_Load | Step 1  | netnet", trace);
        Assert.Contains("PopupHeader.aspx | Page_Load | Product Trace7 | step 3", trace);
        Assert.Contains("PopupHeader.aspx | Page_Load | UserID U9 | step 4", trace);
        string error = site.Log("error.log").Substring(logged);
        Assert.Contains("PopupHeader.ascx | Page_Load | Object reference not set", error);
        // The error entry has to carry the stack trace, and ErrorLog adds it only when its status
        // is "ON".
        Assert.Contains("UserControls_PopupHeader.Page_Load", error);
    }
}
