/*
 * Holds static state shared across the host: the UI synchronization context, the main and image
 * views, a skin resource loader, one LoginHandler and one IMNotifyHandler used by every page, and
 * a map of open views keyed by integer.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using WelveRa.Constant;
using WelveRa.ResourceLoader;

namespace WelveRa.HostObject
{
    public class HostObjects
    {
        public static Size LoginSize;
        public static SynchronizationContext UISyncContext { get; set; }
        public static FrmBase MainView { get; set; }

        public static Form ImageView { get; set; }

        /// <summary>
        /// 皮肤加载器：页面地址在其Domain下的请求由它应答
        /// </summary>
        public static ILoadResource ResourceLoader = new FileLoader(FileConstants.PAGE_SOURCE, "https://skin.welvera");

        /// <summary>
        /// 所有页面共用的登录与IM回调对象
        /// </summary>
        public static LoginHandler LoginHandler = new LoginHandler();
        public static IMNotifyHandler IMNotifyHandler = new IMNotifyHandler();

        /// <summary>
        /// A ConcurrentDictionary is used so views can be added and removed from different threads
        /// without locking.
        /// </summary>
        public static IDictionary<int, FrmBase> ViewList = new ConcurrentDictionary<int, FrmBase>();

    }
}
