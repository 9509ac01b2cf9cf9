/*
 * Receives login callbacks as JSON strings and keeps the current AuthInfo in DataCache under the
 * key "auth". OnSuccess and RefreshAuth both parse the JSON and store it, but only OnSuccess
 * raises Success. GetAuth serializes the stored value back to JSON. Errors are not rethrown:
 * OnSuccess logs them and shows a message box, RefreshAuth only logs, and GetAuth logs and returns
 * an empty string.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using WelveRa.Model;
using WelveRa.Utils;

namespace WelveRa.HostObject
{
    /// <summary>
    /// 登录回调汇总
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class LoginHandler
    {
        public event Action<string> Success;

        public event Action<string> Fail;
        /// <summary>
        /// 登录成功执行有回调
        /// </summary>
        /// <param name="message"></param>
        public void OnSuccess(string message)
        {
            try
            {
                NLogHelper.Info("LoginSuccess:...");
                // Parsing and caching come before the event, so malformed JSON skips Success
                // entirely and the previous cached auth stays in place.
                var auth = Newtonsoft.Json.JsonConvert.DeserializeObject<AuthInfo>(message);
                DataCache.SetData("auth", auth);
                // Subscribers receive the original JSON string, not the parsed object; an
                // exception thrown by a subscriber also ends in the catch below and shows the
                // error box.
                Success?.Invoke(message);
            }
            catch (Exception ex)
            {
                NLogHelper.Error("登录状态改变回调报错了:" + ex);
                MessageBox.Show($"登录状态改变回调出错了!\n{ex}", "错误提示");
            }
        }

        /// <summary>
        /// 登录失败执行有回调
        /// </summary>
        /// <param name="message"></param>
        public void OnFail(string message)
        {
            // The failure message is passed through unchanged, with no parsing, caching or
            // logging.
            Fail?.Invoke(message);
        }


        /// <summary>
        /// 登录状态改变的数据
        /// </summary>
        /// <returns></returns>
        public string GetAuth()
        {
            try
            {
                var auth = DataCache.GetData<AuthInfo>("auth");
                return Newtonsoft.Json.JsonConvert.SerializeObject(auth);
            }
            catch (Exception ex)
            {
                NLogHelper.Error(" 获取登录状态改变的数据报错了：" + ex);
                return string.Empty;
            }
        }

        /// <summary>
        /// 刷新Token
        /// </summary>
        /// <param name="message"></param>
        public void RefreshAuth(string message)
        {
            try
            {
                var auth = Newtonsoft.Json.JsonConvert.DeserializeObject<AuthInfo>(message);
                DataCache.SetData("auth", auth);
            }
            catch (System.Exception ex)
            {
                NLogHelper.Error("刷新Token回调报错了:" + ex);
            }

        }
    }
}
