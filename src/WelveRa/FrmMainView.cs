/*
 * The main window opens on the login page at login size. When LoginHandler reports success, it
 * switches itself to the home page at 1000×680, scaled to the screen DPI. It also reacts to IM
 * notices from IMNotifyHandler. A received message opens the message window (frame type -2)
 * through SysHandler.LoadView, or shows it again if it is already open. A click shows the main
 * window again and closes that view, and clearing messages closes it. Open views are found in
 * HostObjects.ViewList by their frame type.
 */
using System.Drawing;
using WelveRa.Constant;
using WelveRa.HostObject;
using WelveRa.Utils;

namespace WelveRa
{
    /// <summary>
    /// 主窗口：先显示登录页，登录成功后显示首页
    /// </summary>
    public class FrmMainView : FrmWebView
    {
        public const int MAIN_FRM_TYPE = -1;
        public const int MSG_FRM_TYPE = -2;

        private static readonly Size MainSize = new Size(1000, 680);
        private static readonly Size MsgSize = new Size(320, 240);

        public FrmMainView() : base(PageUrl(PageConstants.LOGIN_PAGE), MAIN_FRM_TYPE, HostObjects.LoginSize)
        {
            // ExInvokeUi runs the page switch on this form's UI thread, directly when already on
            // it and otherwise through Invoke.
            HostObjects.LoginHandler.Success += message => this.ExInvokeUi(() => ShowLogin(false));
            // 收到消息：打开消息窗口，已打开则再次显示
            HostObjects.IMNotifyHandler.ReceiveMsg += message =>
                new SysHandler().LoadView(PageUrl(PageConstants.MSG_PAGE), MSG_FRM_TYPE, MsgSize.Width, MsgSize.Height, false);
            HostObjects.IMNotifyHandler.ClickMsg += msgid =>
            {
                FormState(WindowStates.Show);
                CloseMsgView();
            };
            HostObjects.IMNotifyHandler.ClearMsg += msgids => CloseMsgView();
        }

        /// <summary>
        /// 皮肤中页面的地址
        /// </summary>
        public static string PageUrl(string page)
        {
            return HostObjects.ResourceLoader.Domain + "/" + page;
        }

        /// <summary>
        /// true：回到登录页；false：显示首页
        /// </summary>
        public void ShowLogin(bool login)
        {
            Size size = login ? HostObjects.LoginSize : MainSize;
            // The scale factor is DpiX / 96, so at 144 DPI it is 1.5.
            SetScale(PrimaryScreen.DpiX / 96d, ref size);
            Size = size;
            LoadUrl(PageUrl(login ? PageConstants.LOGIN_PAGE : PageConstants.HOME_PAGE));
        }

        private void CloseMsgView()
        {
            // TryGetValue makes this do nothing when no message window is open.
            if (HostObjects.ViewList.TryGetValue(MSG_FRM_TYPE, out FrmBase msgView))
                msgView.FormState(WindowStates.Close);
        }
    }
}
