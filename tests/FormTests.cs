/*
 * Checks window behaviour. It covers FormHandler commands on a FrmWebView, FormHandler results
 * with no form, FrmWebView.ExtractQueryParams, and SysHandler.LoadView opening and reusing views
 * by frame type. It also checks FrmBase's resize hit testing. Frame types 901 to 903 keep these
 * windows apart from the main (-1) and message (-2) types. Each closed view is expected to drop
 * out of HostObjects.ViewList.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using WelveRa.HostObject;
using WelveRa.Utils;
using Xunit;

namespace WelveRa.Tests
{
    public class FormTests
    {
        /// <summary>
        /// Sends WndProc a WM_NCHITTEST message (132) and returns the hit-test code the form puts
        /// in the result.
        /// </summary>
        private class HitTestForm : FrmBase
        {
            public int HitTest(Point client)
            {
                // lParam is left zero, so the tested point reaches the form only through the moved
                // cursor position.
                Cursor.Position = PointToScreen(client);
                var message = Message.Create(Handle, 132, IntPtr.Zero, IntPtr.Zero);
                WndProc(ref message);
                return message.Result.ToInt32();
            }
        }

        [Fact]
        public void FormHandler_WindowCommandsChangeTheShownForm()
        {
            var form = Ui.Run(() =>
            {
                var view = new FrmWebView(FrmMainView.PageUrl("msg.html"), 901, new Size(300, 200));
                view.Show();
                return view;
            });
            var api = Ui.Run(() => Ui.Api<FormHandler>(form, "api_form"));

            // Maximizing is expected to cap MaximumSize at the working area of the form's screen
            // and then grow the form to it. The size change is waited for, not assumed to be
            // immediate.
            Assert.True(api.Maximized());
            var workingArea = Ui.Run(() => Screen.FromControl(form).WorkingArea.Size);
            Assert.Equal(workingArea, Ui.Run(() => form.MaximumSize));
            Ui.WaitFor(() => form.Size == workingArea);
            Assert.True(api.Minimized());
            Ui.WaitFor(() => api.FormState() == "Minimized");
            Assert.True(api.Normal());
            Ui.WaitFor(() => api.FormState() == "Normal");
            Assert.True(api.Hide());
            // Hide and Show are expected to change Visible at once, with no waiting.
            Assert.False(Ui.Run(() => form.Visible));
            Assert.True(api.Show());
            Assert.True(Ui.Run(() => form.Visible));
            // Move is only called, and its result is not checked.
            api.Move();
            // Close must dispose the form and remove frame type 901 from ViewList.
            Assert.True(api.Close());
            Assert.True(Ui.Run(() => form.IsDisposed));
            Assert.False(HostObjects.ViewList.ContainsKey(901));
        }

        [Fact]
        public void FormHandler_WithoutAFormReportsSuccess_ButFormStateThrows()
        {
            // Without a form, commands still answer true, but FormState reads the form and throws
            // NullReferenceException.
            var api = new FormHandler(null);
            Assert.True(api.Maximized());
            Assert.True(api.Close());
            Assert.Throws<NullReferenceException>(() => api.FormState());
        }

        [Fact]
        public void ExtractQueryParams_ReadsPairs_ButNotAQueryAtIndexZero()
        {
            // A key with no "=" reads as an empty string. A URL with no "?", or with "?" at index
            // 0, gives an empty collection.
            var parameters = FrmWebView.ExtractQueryParams("a.html?title=Home&x");
            Assert.Equal("Home", parameters.Get("title"));
            Assert.Equal("", parameters.Get("x"));
            Assert.Empty(FrmWebView.ExtractQueryParams("a.html"));
            Assert.Empty(FrmWebView.ExtractQueryParams("?title=Home"));
        }

        [Fact]
        public void LoadView_OpensAScaledWindowForAFrmType_ThenReusesIt_AndShowsModal()
        {
            var sys = Ui.Run(() => Ui.Api<SysHandler>(Ui.Main, "api_sys"));
            sys.LoadView(FrmMainView.PageUrl("msg.html?title=First"), 902, 300, 200, false);
            Ui.WaitFor(() => HostObjects.ViewList.ContainsKey(902));
            var view = HostObjects.ViewList[902];
            // The title query parameter is expected to become the window text.
            Assert.Equal("First", Ui.Run(() => view.Text));
            // The width is expected to be scaled by DpiX / 96: at 144 DPI, 300 becomes 450.
            Assert.Equal((int)(300 * PrimaryScreen.DpiX / 96d), Ui.Run(() => view.Width));

            // Loading the same frame type again navigates the existing view instead of opening a
            // second one.
            sys.LoadView(FrmMainView.PageUrl("home.html"), 902, 300, 200, false);
            Ui.WaitFor(() => Ui.WebView(view).CoreWebView2.Source.EndsWith("/home.html"));
            Assert.Same(view, HostObjects.ViewList[902]);
            view.FormState(WindowStates.Close);

            // The final true opens a modal view. Opening is asynchronous, so both the registration
            // and Modal are waited for.
            sys.LoadView(FrmMainView.PageUrl("msg.html"), 903, 300, 200, true);
            Ui.WaitFor(() => HostObjects.ViewList.ContainsKey(903) && HostObjects.ViewList[903].Modal);
            HostObjects.ViewList[903].FormState(WindowStates.Close);
            Ui.WaitFor(() => !HostObjects.ViewList.ContainsKey(903));
        }

        [Fact]
        public void HitTest_ReportsResizeBordersAtTheEdges_WhenDragStretchIsOn()
        {
            Ui.Run(() =>
            {
                var form = new HitTestForm { ShowDragStretch = true };
                form.Show();
                int right = form.ClientSize.Width - 2, bottom = form.ClientSize.Height - 2;
                // Points 2 pixels inside each edge should give the Win32 border codes: 10 left, 11
                // right, 12 top, 13 top-left, 15 bottom, 17 bottom-right.
                Assert.Equal(10, form.HitTest(new Point(2, 100)));
                Assert.Equal(13, form.HitTest(new Point(2, 2)));
                Assert.Equal(11, form.HitTest(new Point(right, 100)));
                Assert.Equal(17, form.HitTest(new Point(right, bottom)));
                Assert.Equal(12, form.HitTest(new Point(100, 2)));
                Assert.Equal(15, form.HitTest(new Point(100, bottom)));
                // The centre is not on a border. Once ShowDragStretch is off, even the right edge
                // must not report one.
                Assert.NotInRange(form.HitTest(new Point(100, 100)), 10, 17);
                form.ShowDragStretch = false;
                Assert.NotInRange(form.HitTest(new Point(right, 100)), 10, 17);
                form.Close();
            });
        }
    }
}
