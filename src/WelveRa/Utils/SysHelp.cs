/*
 * Manages start-on-boot for the current user through a named value under the per-user Run registry
 * key. Each method opens the key, reads or changes the value and closes the key again.
 */
using Microsoft.Win32;
using System.Windows.Forms;

namespace WelveRa.Utils
{
  public class SysHelp
  {
    /// <summary>
    /// 检查是否开机启动
    /// </summary>
    public static bool CheckStartOnBoot(string projectName)
    {
      var runRegistryKey = Registry.CurrentUser.OpenSubKey("SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Run");
      var isSet = runRegistryKey.GetValue(projectName) != null;
      runRegistryKey.Close();
      return isSet;
    }

    public static void SetStartOnBoot(string projectName)
    {
      var runRegistryKey = Registry.CurrentUser.OpenSubKey("SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Run", true);
      // The value stores the running executable's path, which Windows launches at logon.
      runRegistryKey.SetValue(projectName, Application.ExecutablePath ?? "");
      runRegistryKey.Close();
    }

    public static void RemoveStartOnBoot(string projectName)
    {
      var runRegistryKey = Registry.CurrentUser.OpenSubKey("SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Run", true);
      // DeleteValue throws if the value is absent, so callers may need CheckStartOnBoot first.
      runRegistryKey.DeleteValue(projectName);
      runRegistryKey.Close();
    }
  }
}
