using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace WelveRa.HostObject
{
    /// <summary>
    /// Process-wide static state shared by all host objects and windows.
    /// </summary>
    public class HostObjects
    {
        public static Size LoginSize;
        public static SynchronizationContext UISyncContext { get; set; }
        public static FrmBase MainView { get; set; }

        public static Form ImageView { get; set; }

        /// <summary>
        /// Concurrent dictionary so windows can be added or removed from different threads.
        /// </summary>
        public static IDictionary<int, FrmBase> ViewLit = new ConcurrentDictionary<int, FrmBase>();

    }
}
