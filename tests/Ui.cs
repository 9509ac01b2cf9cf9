/*
 * Hosts one main window on a dedicated STA thread that runs a message loop for the whole test run.
 * Every test reaches that window through Invoke, which is why test parallelization is turned off.
 * The static constructor blocks until the window is shown, then records its page and size.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Web.WebView2.WinForms;
using WelveRa;
using WelveRa.HostObject;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace WelveRa.Tests
{
    /// <summary>
    /// One UI thread for all tests, with the main window started as Program starts it.
    /// </summary>
    internal static class Ui
    {
        public static FrmMainView Main { get; private set; }

        /// <summary>The main window's page and size right after it was shown.</summary>
        public static string StartPage { get; private set; }
        public static Size StartSize { get; private set; }

        static Ui()
        {
            // The thread must not touch Ui's own members while this constructor runs.
            var ready = new ManualResetEventSlim();
            // Locals, not Ui's properties: touching Ui from the thread would wait on this
            // still-running type initializer, which is itself waiting on ready, and so deadlock.
            FrmMainView main = null;
            string page = null;
            var thread = new Thread(() =>
            {
                // Set before the window is built, and MainView before Show, so the form can read
                // them as it starts.
                HostObjects.LoginSize = new Size(430, 330);
                main = new FrmMainView();
                HostObjects.MainView = main;
                main.Show();
                page = main.Controls.OfType<WebView2>().Single().CoreWebView2.Source;
                ready.Set();
                // Keeps the thread pumping messages so later Invoke calls are served.
                Application.Run();
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.IsBackground = true;
            thread.Start();
            ready.Wait();
            Main = main;
            StartPage = page;
            // Main is assigned by now, so Run can marshal to the UI thread.
            StartSize = Run(() => main.Size);
        }

        /// <summary>
        /// Invoke blocks until the delegate has run on the UI thread and returns its result.
        /// </summary>
        public static T Run<T>(Func<T> func) => (T)Main.Invoke(func);

        public static void Run(Action action) => Main.Invoke(action);

        public static void WaitFor(Func<bool> condition)
        {
            // Polls about every 50 ms, up to 100 times, roughly 5 s, then fails the test if the
            // condition still does not hold.
            for (int i = 0; i < 100 && !Run(condition); i++)
                Thread.Sleep(50);
            Assert.True(Run(condition));
        }

        public static WebView2 WebView(Form form) => form.Controls.OfType<WebView2>().Single();

        public static T Api<T>(Form form, string name) => (T)WebView(form).CoreWebView2.HostObjects[name];

        /// <summary>
        /// Searches nested controls too; Single fails on none or several matches.
        /// </summary>
        public static T Find<T>(Form form, string name) where T : Control => (T)form.Controls.Find(name, true).Single();
    }
}
