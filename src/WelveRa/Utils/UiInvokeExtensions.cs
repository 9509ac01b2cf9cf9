/*
 * Runs actions on a control's UI thread, either waiting for them or only queueing them.
 */
using System;
using System.Windows.Forms;

namespace WelveRa.Utils
{
    /// <summary>
    /// 在控件的UI线程上执行
    /// </summary>
    public static class UiInvokeExtensions
    {
        /// <summary>
        /// 同步执行，等待完成
        /// </summary>
        public static void ExInvokeUi(this Control control, Action action)
        {
            // On the UI thread the action runs directly, and Invoke is used only from other
            // threads.
            if (control.InvokeRequired)
                control.Invoke(action);
            else
                action();
        }

        /// <summary>
        /// 异步执行，不等待
        /// </summary>
        public static void ExBeginInvokeUi(this Control control, Action action)
        {
            // BeginInvoke is used even on the UI thread, and it throws if the control has no
            // window handle yet.
            control.BeginInvoke(action);
        }
    }
}
