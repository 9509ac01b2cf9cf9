/*
 * Relays IM callbacks from the page to .NET subscribers through three events, and has two
 * callbacks that act directly: one plays the new-message sound and one shows the main view. Only
 * OnReceiveMsg raises its event on a thread-pool task, so its subscribers run off the calling
 * thread and must marshal to the UI themselves. Clicks and clears are raised synchronously.
 */
using System;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using WelveRa.Utils;

namespace WelveRa.HostObject
{
    /// <summary>
    /// IM聊天相关
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class IMNotifyHandler
    {

        public event Action<string> ReceiveMsg;
        public event Action<string> ClickMsg;
        public event Action<string> ClearMsg;



        /// <summary>
        /// 收到消息执行有回调
        /// </summary>
        /// <param name="message"></param>
        public void OnReceiveMsg(string message)
        {
            // StartNew returns at once, so an exception in a ReceiveMsg handler stays inside the
            // unobserved task and is not reported to the caller.
            Task.Factory.StartNew(() =>
            {
                ReceiveMsg?.Invoke(message);

            });
        }


        public void OnNewReceiveMsg()
        {
            SoundsHelper.PlayNewRecieve();
        }

        public void OnReceiveDing()
        {
            // Does nothing if MainView has not been set yet.
            HostObjects.MainView?.FormState(WindowStates.Show);
        }

        /// <summary>
        /// 点击消息有回调
        /// </summary>
        /// <param name="msgid"></param>
        public void OnClickMsg(string msgid)
        {
            ClickMsg?.Invoke(msgid);
        }

        /// <summary>
        /// 清理消息有回调
        /// </summary>
        /// <param name="msgids"></param>
        public void OnClearMsg(string msgids)
        {
            ClearMsg?.Invoke(msgids);
        }
    }
}
