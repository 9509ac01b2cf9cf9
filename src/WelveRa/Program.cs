using System;
using System.Configuration;
using System.Drawing;
using System.Windows.Forms;
using WebApiHost;
using WelveRa.HostObject;
using WelveRa.Utils;

namespace WelveRa
{
    internal static class Program
    {
        /// <summary>
        /// 程序入口：启动本地Web API服务，打开主窗口的登录页
        /// </summary>
        [STAThread]
        private static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            HostObjects.LoginSize = new Size(430, 330);
            using (StartWebApiServer(int.Parse(ConfigurationManager.AppSettings["WebApiPort"])))
            {
                var mainView = new FrmMainView();
                HostObjects.MainView = mainView;
                Application.Run(mainView);
            }
        }

        /// <summary>
        /// Mono's channel listener can drop the result of the first accept while the server opens,
        /// which faults the open task with a NullReferenceException although the accept goes on
        /// through its callback and the server answers.
        /// </summary>
        internal static WebApiServer StartWebApiServer(int port)
        {
            var server = new WebApiServer(port);
            try
            {
                server.StartAsync().Wait();
            }
            catch (AggregateException ex) when (ex.InnerException is NullReferenceException)
            {
                NLogHelper.Info("WebApiServer.StartAsync: " + ex.InnerException.Message);
            }
            return server;
        }
    }
}
