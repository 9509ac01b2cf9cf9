/*
 * Checks whether the main executable needs updating and reports system version info. Both paths
 * come from AutoUpdater objects, and both swallow exceptions by logging and returning a neutral
 * result.
 */
using Newtonsoft.Json;
using System;
using System.Diagnostics;
using WelveRa.Constant;
using WelveRa.Model;

namespace WelveRa.Utils
{
  public class VersionHelper
  {
    /// <summary>
    /// 检查是否需要更新
    /// </summary>
    public static bool CheckUpdate()
    {
      try
      {
        var current = FileVersionInfo.GetVersionInfo(FileConstants.MAIN_EXE);
        // The first Factory result supplies the Url from which the second, newest-update object is
        // built.
        var sys = AutoUpdater.Factory();
        var recentlyUpdate = AutoUpdater.Factory(sys.Url);

        // The version comparison runs only when the update info reports NeedUpdate; otherwise, and
        // on any error, the result is false.
        return recentlyUpdate.NeedUpdate
          ? AutoUpdater.CheckUpdate(current.FileVersion, recentlyUpdate)
          : false;
      }
      catch (Exception ex)
      {
        NLogHelper.Error("VersionHelper.CheckUpdate:" + ex);
        return false;
      }
    }

    /// <summary>
    /// 获取系统信息
    /// </summary>
    public static string GetSysVersion()
    {
      try
      {
        var sys = AutoUpdater.Factory();
        // The info is returned as JSON, or as an empty string on failure.
        return JsonConvert.SerializeObject(sys);
      }
      catch (Exception ex)
      {
        NLogHelper.Error("VersionHelper.GetSysVersion:" + ex);
        return string.Empty;
      }
    }
  }
}
