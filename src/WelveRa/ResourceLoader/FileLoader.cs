/*
 * Serves files from a local folder by appending the URI path to the root directory. Anything that
 * resolves outside that folder, or does not exist, yields null.
 */
using System;
using System.IO;

namespace WelveRa.ResourceLoader
{
  public class FileLoader : ILoadResource
  {
    private string _domain;

    /// <summary>
    /// 指定的文件夹
    /// </summary>
    private string _rootDir;

    public FileLoader(string dir, string domain)
    {
      _rootDir = dir.TrimEnd('/');
      _domain = domain.TrimEnd('/');
    }

    public byte[] ByUri(Uri uri)
    {
      // GetFullPath resolves ".." segments, so "/../x" escapes the root and fails the prefix test
      // below.
      var resAbsPath = Path.GetFullPath(_rootDir + Uri.UnescapeDataString(uri.AbsolutePath).Replace(@"/", Path.DirectorySeparatorChar.ToString()));
      // 只读取指定文件夹之内的文件
      var inRootDir = resAbsPath.StartsWith(Path.GetFullPath(_rootDir) + Path.DirectorySeparatorChar);
      return inRootDir && File.Exists(resAbsPath) ? File.ReadAllBytes(resAbsPath) : null;
    }

    public string Domain => _domain;
  }
}
