using Microsoft.Win32;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace WelveRa.Utils
{
  public class SysHelp
  {
    /// <summary>
    /// 检查是否开机启动
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static bool CheckStartOnBoot(string projectName)
    {
      var runRegistryKey = Registry.CurrentUser.OpenSubKey("SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Run");
      var flag = runRegistryKey.GetValue(projectName) != null;
      runRegistryKey.Close();
      return flag;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void SetStartOnBoot(string projectName)
    {
      var runRegistryKey = Registry.CurrentUser.OpenSubKey("SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Run", true);
      runRegistryKey.SetValue(projectName, Application.ExecutablePath ?? "");
      runRegistryKey.Close();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void RemoveStartOnBoot(string projectName)
    {
      var runRegistryKey = Registry.CurrentUser.OpenSubKey("SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Run", true);
      runRegistryKey.DeleteValue(projectName);
      runRegistryKey.Close();
    }
  }
}
