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
        /// Mono's channel listener can lose the first accept while the server opens, which faults
        /// the open task with a NullReferenceException; a new server on the port is tried then.
        /// </summary>
        internal static WebApiServer StartWebApiServer(int port)
        {
            for (int attempt = 1; ; attempt++)
            {
                var server = new WebApiServer(port);
                try
                {
                    server.StartAsync().Wait();
                    return server;
                }
                catch (AggregateException ex) when (attempt < 5 && ex.InnerException is NullReferenceException)
                {
                    NLogHelper.Error("本地Web API服务启动失败，重试：" + ex);
                    server.Dispose();
                }
            }
        }
    }
}
