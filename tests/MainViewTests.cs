/*
 * Checks the running app. The main view must start on the login page at login size, and the exe
 * must start its Web API server. Pages under the skin domain must be served from PAGE_SOURCE,
 * while other sites are not navigated. Login and logout must switch pages, and IM notices must
 * drive the message window. Most tests act on Ui.Main and the static HostObjects, so they share
 * that state, such as the current page.
 */
using System;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Net.Http;
using System.Threading;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;
using WelveRa.Constant;
using WelveRa.HostObject;
using Xunit;

namespace WelveRa.Tests
{
    public class MainViewTests
    {
        [Fact]
        public void Start_OpensTheMainWindowOnTheLoginPageAtLoginSize()
        {
            Assert.Same(Ui.Main, HostObjects.MainView);
            Assert.Equal(FrmMainView.PageUrl(PageConstants.LOGIN_PAGE), Ui.StartPage);
            Assert.Equal(HostObjects.LoginSize, Ui.StartSize);
        }

        [Fact]
        public void Program_StartsTheWebApiServerOnTheConfiguredPort()
        {
            // The port is read from the exe's own config file, so the test follows whatever
            // WebApiPort is set there.
            string exe = Path.Combine(FolderConstants.EXE_PATH, "oct_skin_app.exe");
            string port = ConfigurationManager.OpenExeConfiguration(exe).AppSettings.Settings["WebApiPort"].Value;
            using (var app = Process.Start(new ProcessStartInfo("mono", $"\"{exe}\"") { UseShellExecute = false }))
            using (var client = new HttpClient())
            {
                try
                {
                    string answer = null;
                    // Polls up to 100 times at 100 ms intervals (about 10 seconds) and stops early
                    // on an answer or when the process exits. A refused connection surfaces from
                    // .Result as AggregateException.
                    for (int i = 0; i < 100 && answer == null && !app.HasExited; i++)
                    {
                        try { answer = client.GetStringAsync($"http://localhost:{port}/api/home/echo?name=Start").Result; }
                        catch (AggregateException) { Thread.Sleep(100); }
                    }
                    // If no answer came, answer stays null and this assertion fails.
                    Assert.Contains("hello Start", answer);
                    Assert.False(app.HasExited);
                }
                finally
                {
                    // Kill sits in finally so the server process is stopped even when an assertion
                    // fails.
                    app.Kill();
                }
            }
        }

        [Fact]
        public void PageRequests_UnderTheSkinDomainAreServedFromPageSource_OutsideSitesAreNotNavigated()
        {
            var core = Ui.Run(() => Ui.WebView(Ui.Main).CoreWebView2);
            // The query string is expected not to affect the lookup, so plain login.html is served
            // with status 200.
            Ui.Run(() => core.Navigate(FrmMainView.PageUrl("login.html?title=Login")));
            Assert.Equal(200, core.Response.StatusCode);
            Assert.Equal("Content-Type: text/html", core.Response.Headers);
            var content = new MemoryStream();
            core.Response.Content.CopyTo(content);
            Assert.Equal(File.ReadAllBytes(Path.Combine(FileConstants.PAGE_SOURCE, "login.html")), content.ToArray());

            // An address outside the skin domain is expected to be cancelled, so Source keeps the
            // previous login page.
            Ui.Run(() => core.Navigate("https://elsewhere.test/login.html"));
            Assert.Equal(FrmMainView.PageUrl("login.html?title=Login"), core.Source);
            // A missing page under the domain is navigated, but no Response is set for it, so
            // Response reads null.
            Ui.Run(() => core.Navigate(FrmMainView.PageUrl("missing.html")));
            Assert.Null(core.Response);
        }

        [Fact]
        public void Login_OnSuccessShowsHome_GetAuthGivesItBack_RefreshReplaces_ShowLoginReturns()
        {
            var login = Ui.Run(() => Ui.Api<LoginHandler>(Ui.Main, "api_login"));
            var sys = Ui.Run(() => Ui.Api<SysHandler>(Ui.Main, "api_sys"));
            string failed = null;
            login.Fail += message => failed = message;

            // OnSuccess is expected to switch the main view to the home page before it returns,
            // since Source is read with no waiting.
            login.OnSuccess("{\"AuthTicket\":\"t1\",\"AuthUser\":{\"UserId\":7,\"UserName\":\"Ann\"}}");
            Assert.Equal(FrmMainView.PageUrl(PageConstants.HOME_PAGE), Ui.Run(() => Ui.WebView(Ui.Main).CoreWebView2.Source));
            var auth = JObject.Parse(login.GetAuth());
            Assert.Equal("t1", (string)auth["AuthTicket"]);
            Assert.Equal("Ann", (string)auth["AuthUser"]["UserName"]);
            Assert.Equal(7, (int)auth["AuthUser"]["UserId"]);

            // A refresh holding only AuthTicket replaces the ticket, and the user fields are not
            // checked afterwards.
            login.RefreshAuth("{\"AuthTicket\":\"t2\"}");
            Assert.Equal("t2", (string)JObject.Parse(login.GetAuth())["AuthTicket"]);
            login.OnFail("denied");
            Assert.Equal("denied", failed);

            // ShowLogin reports 1 and returns to the login page at once. The resize back to login
            // size is waited for separately.
            Assert.Equal(1, sys.ShowLogin());
            Assert.Equal(FrmMainView.PageUrl(PageConstants.LOGIN_PAGE), Ui.Run(() => Ui.WebView(Ui.Main).CoreWebView2.Source));
            Ui.WaitFor(() => Ui.Main.Size == HostObjects.LoginSize);
        }

        [Fact]
        public void ImNotices_OpenShowAndCloseTheMessageWindow()
        {
            var im = Ui.Run(() => Ui.Api<IMNotifyHandler>(Ui.Main, "api_im"));
            FrmBase msgView = null;
            // Besides testing visibility, the local function stores the current message view
            // through the out variable.
            bool MsgViewShown() => HostObjects.ViewList.TryGetValue(FrmMainView.MSG_FRM_TYPE, out msgView) && msgView.Visible;

            // An empty JSON object is enough to open the message window.
            im.OnReceiveMsg("{}");
            Ui.WaitFor(MsgViewShown);
            var first = msgView;
            Assert.Equal(FrmMainView.PageUrl(PageConstants.MSG_PAGE), Ui.Run(() => Ui.WebView(first).CoreWebView2.Source));
            Ui.Run(() => first.Hide());
            // Receiving again while hidden must show the same instance, not open a second one.
            im.OnReceiveMsg("{}");
            Ui.WaitFor(MsgViewShown);
            Assert.Same(first, msgView);

            im.OnClearMsg("1,2");
            // Clearing is expected to close the window synchronously, since ViewList is checked
            // with no waiting.
            Assert.False(HostObjects.ViewList.ContainsKey(FrmMainView.MSG_FRM_TYPE));

            im.OnReceiveMsg("{}");
            Ui.WaitFor(MsgViewShown);
            Ui.Run(() => Ui.Main.Hide());
            // Clicking shows the hidden main window and closes the message window.
            im.OnClickMsg("1");
            Assert.True(Ui.Run(() => Ui.Main.Visible));
            Assert.False(HostObjects.ViewList.ContainsKey(FrmMainView.MSG_FRM_TYPE));

            Ui.Run(() => Ui.Main.Hide());
            // OnReceiveDing is expected to show the hidden main window too.
            im.OnReceiveDing();
            Assert.True(Ui.Run(() => Ui.Main.Visible));
        }
    }
}
