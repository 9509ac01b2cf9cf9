/*
 * Serves entries of a Zip archive, opened either from a file path or from an embedded resource,
 * and optionally password-protected. Each constructor opens the archive once and keeps it in _zip
 * for every later ByUri call. The password is kept both on the archive and in _pwd, so extraction
 * can choose the password overload. ByUri maps the URI path straight to an entry name.
 */
using Ionic.Zip;
using System;
using System.IO;
using System.Linq;
using System.Reflection;

namespace WelveRa.ResourceLoader
{
  /// <summary>
  /// Zip加载器
  /// </summary>
  public class ZipLoader : ILoadResource
  {
    /// <summary>
    /// 域名
    /// </summary>
    public string Domain { get; }

    /// <summary>
    /// zip包
    /// </summary>
    private ZipFile _zip;

    /// <summary>
    /// 加密密码
    /// </summary>
    private string _pwd;

    /// <summary>
    /// 从Zip文件加载
    /// </summary>
    /// <param name="zipPath">Zip文件路径</param>
    /// <param name="domain">域名</param>
    /// <param name="pwd">密码</param>
    /// <exception cref="FileNotFoundException">Zip文件不存在</exception>
    /// <exception cref="NotSupportedException">不是Zip格式文件</exception>
    /// <exception cref="BadPasswordException">密码错误</exception>
    public ZipLoader(string zipPath, string domain, string pwd = null)
    {
      // The file is checked in this order: it must exist, be a Zip and accept the password. Only
      // then is it opened, so each failure throws its own documented exception.
      if (!File.Exists(zipPath))
      {
        throw new FileNotFoundException(zipPath);
      }

      if (!ZipFile.IsZipFile(zipPath))
      {
        throw new NotSupportedException("不是zip格式.");
      }

      // Without a password no check is made; encrypted entries would then fail only when
      // extracted.
      if (pwd != null)
      {
        if (!ZipFile.CheckZipPassword(zipPath, pwd))
        {
          throw new BadPasswordException("密码错误.");
        }
      }

      _zip = ZipFile.Read(zipPath);
      _zip.Password = pwd;
      _pwd = pwd;
      Domain = domain;
    }

    /// <summary>
    /// 从程序集的嵌入资源加载Zip包
    /// </summary>
    /// <param name="assembly">程序集</param>
    /// <param name="zipPath">Zip名称</param>
    /// <param name="domain">域名</param>
    /// <param name="pwd">密码</param>
    /// <exception cref="Exception">找不到资源</exception>
    /// <exception cref="NotSupportedException">不是Zip格式</exception>
    public ZipLoader(Assembly assembly, string zipPath, string domain, string pwd = null)
    {
      MemoryStream zipStream;
      // No namespace is prefixed, so the caller must pass the full manifest path: "/res/app.zip"
      // becomes "res.app.zip".
      zipPath = zipPath.TrimStart('/').Replace(@"/", @".");

      using (var stream = assembly.GetManifestResourceStream(zipPath))
      {
        if (stream == null)
          throw new Exception("Resource not found.");

        // The resource is copied into memory so the archive stays readable after the resource
        // stream is disposed.
        var ret = new byte[stream.Length];
        stream.Read(ret, 0, ret.Length);
        zipStream = new MemoryStream(ret);
      }

      // Unlike the file constructor, this one does not check the password up front.
      if (!ZipFile.IsZipFile(zipStream, false))
      {
        throw new NotSupportedException("不是zip格式.");
      }

      // IsZipFile moves the stream position, so it is rewound before reading.
      zipStream.Position = 0;
      _zip = Ionic.Zip.ZipFile.Read(zipStream);
      _zip.Password = pwd;
      _pwd = pwd;
      Domain = domain;
    }

    /// <summary>
    /// 加载文件
    /// </summary>
    /// <param name="uri">URI</param>
    public byte[] ByUri(Uri uri)
    {
      // Entry names have no leading slash and are unescaped: "/js/a%20b.js" becomes "js/a b.js".
      var url = Uri.UnescapeDataString(uri.AbsolutePath).TrimStart('/');
      //先看一下是否包含这个文件
      if (!_zip.ContainsEntry(url)) return null;

      var entry = _zip[url];

      if (entry == null)
      {
        return null;
      }

      using (var stream = new MemoryStream())
      {
        if (_pwd != null)
        {
          entry.ExtractWithPassword(stream, _pwd);
        }
        else
        {
          entry.Extract(stream);
        }

        return stream.ToArray();
      }
    }
  }
}
