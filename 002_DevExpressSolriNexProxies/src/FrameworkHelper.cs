using System;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;

namespace DevExpress.SolriNex.Proxies {
  public sealed class FrameworkHelper {
    private static readonly string[] Extensions = new string[] { ".dll", ".exe" };

    private FrameworkHelper() {
    }

    /// <summary>
    /// The file of a referenced assembly: its code base when that file exists, else a file of its
    /// simple name in the domain's base folder or in the runtime's folder; null when none is found.
    /// </summary>
    public static string GetAssemblyPath(AssemblyName name) {
      if (name == null || name.Name == null)
        return null;
      string codeBase = PathUtils.GetLocalPath(name.CodeBase);
      if (codeBase != null && File.Exists(codeBase))
        return codeBase;
      string[] folders = new string[] { AppDomain.CurrentDomain.BaseDirectory, RuntimeEnvironment.GetRuntimeDirectory() };
      foreach (string folder in folders) {
        if (folder == null || folder.Length == 0)
          continue;
        foreach (string extension in Extensions) {
          string path = Path.Combine(folder, name.Name + extension);
          if (File.Exists(path))
            return path;
        }
      }
      return null;
    }
  }
}
