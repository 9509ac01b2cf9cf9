using System;
using System.Configuration;
using System.Drawing;
using System.Windows.Forms;
using WebApiHost;
using WelveRa.HostObject;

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
            using (var server = new WebApiServer(int.Parse(ConfigurationManager.AppSettings["WebApiPort"])))
            {
                server.StartAsync().Wait();
                var mainView = new FrmMainView();
                HostObjects.MainView = mainView;
                Application.Run(mainView);
            }
        }
    }
}
