/*
 * Serves embedded resources by mapping a request URI onto a manifest resource name in the given
 * assembly, prefixed by the namespace of the assembly's entry-point type and the configured
 * folder. Returns null when no resource has that name.
 */
using System;
using System.Linq;
using System.Reflection;

namespace WelveRa.ResourceLoader
{
  public class EmbedLoader : ILoadResource
  {
    private Assembly _resAssembly;

    /// <summary>
    /// 响应嵌入资源的文件夹
    /// </summary>
    private string _resAsmDir;

    /// <summary>
    /// 命名空间包含嵌入资源的程序集的命名空间
    /// </summary>
    private string _resAsmNameSpace;

    public EmbedLoader(Assembly resAssembly, string resAsmDir, string domain)
    {
      Domain = domain;
      _resAssembly = resAssembly;
      _resAsmDir = resAsmDir;
      _resAsmNameSpace = resAssembly.EntryPoint.DeclaringType?.Namespace;
    }

    public byte[] ByUri(System.Uri uri)
    {
      var parent = string.Join("", uri.Segments
        .Take(uri.Segments.Length - 1)
        .Select(i => i.Replace(@"/", @".")));

      parent = parent.TrimStart('.')
        .Replace(@"/", ".");

      var resName = string.Join(".", new[] {_resAsmNameSpace, _resAsmDir, parent + Uri.UnescapeDataString(uri.Segments.Last())});

      // A missing resource yields a null stream, which ends the lookup with null.
      using (var stream = _resAssembly.GetManifestResourceStream(resName))
      {
        if (stream == null) return null;
        var ret = new byte[stream.Length];
        stream.Read(ret, 0, ret.Length);
        return ret;
      }
    }

    public string Domain { get; }
  }
}
