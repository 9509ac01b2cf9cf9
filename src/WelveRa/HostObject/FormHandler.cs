/*
 * Gives COM clients window commands for an FrmBase form, and each command forwards a WindowStates
 * value to the form's FormState method. When the form is null, most commands do nothing and still
 * return true. Close, Hide, Show and Exit catch exceptions from the form, log them and return
 * false, while Maximized, Minimized and Normal let exceptions propagate. Restart is static and
 * does not touch the form.
 */
using System;
using System.Windows.Forms;

namespace WelveRa.HostObject
{
    /// <summary>
    /// 窗体操作相关
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
    public class FormHandler
    {
        FrmBase _form;
        /// <summary>
        /// The form may be null; every command method checks for that except FormState().
        /// </summary>
        public FormHandler(FrmBase form)
        {
            _form = form;
        }

        /// <summary>
        /// 重启
        /// </summary>
        public static void Restart()
        {
            // The new instance is launched before Application.Exit, so for a short time both
            // processes run at once.
            System.Diagnostics.Process.Start(Application.ExecutablePath);
            Application.Exit();
        }

        /// <summary>
        /// 最大化
        /// </summary>
        public bool Maximized()
        {
            if (_form != null)
                _form.FormState(WindowStates.Maximized);

            // Returns true whether or not a form was present, so the result does not confirm the
            // window changed.
            return true;
        }

        /// <summary>
        /// 最小化
        /// </summary>
        public bool Minimized()
        {
            if (_form != null)
                _form.FormState(WindowStates.Minimized);
            return true;
        }

        /// <summary>
        /// 还原
        /// </summary>
        public bool Normal()
        {
            if (_form != null)
                _form.FormState(WindowStates.Normal);
            return true;
        }


        /// <summary>
        /// 关闭窗体
        /// </summary>
        public bool Close()
        {
            try
            {


                if (_form != null)
                    _form.FormState(WindowStates.Close);
                return true;
            }
            catch (Exception ex)
            {
                Utils.NLogHelper.Error("关闭窗体报错:" + ex);
                return false;
            }
        }

        /// <summary>
        /// 隐藏窗体
        /// </summary>
        public bool Hide()
        {
            try
            {
                if (_form != null)
                    _form.FormState(WindowStates.Hide);
                return true;
            }
            catch (Exception ex)
            {
                Utils.NLogHelper.Error("隐藏窗体报错:" + ex);
                return false;
            }
        }

        /// <summary>
        /// 显示窗体
        /// </summary>
        public bool Show()
        {
            try
            {
                if (_form != null)
                    _form.FormState(WindowStates.Show);
                return true;
            }
            catch (Exception ex)
            {
                Utils.NLogHelper.Error("显示窗体报错:" + ex);
                return false;
            }
        }

        /// <summary>
        /// 退出程序
        /// </summary>
        public bool Exit()
        {
            try
            {
                if (_form != null)
                    _form.FormState(WindowStates.Exit);
                return true;
            }
            catch (Exception ex)
            {
                Utils.NLogHelper.Error("退出程序报错:" + ex);
                return false;
            }
        }

        /// <summary>
        /// There is no null check here, so a handler built with a null form throws; otherwise this
        /// returns the name of the form's WindowState value, for example "Maximized".
        /// </summary>
        public string FormState()
        {
            return _form.WindowState.ToString();
        }

        /// <summary>
        /// 移动窗体
        /// </summary>
        public void Move()
        {
            // Unlike the other commands this returns nothing, and any error from the form is only
            // logged.
            try
            {
                if (_form != null)
                    _form.FormState(WindowStates.Move);
            }
            catch (Exception ex)
            {
                Utils.NLogHelper.Error("移动窗体报错：" + ex);
            }
        }
    }
}
