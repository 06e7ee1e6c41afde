/*
 * Converts a URI string to a local path, keeping any '#' fragment; null or empty is returned
 * unchanged.
 */
using System;

namespace DevExpress.SolriNex.Proxies {
  public sealed class PathUtils {
    private PathUtils() {
    }

    public static string GetLocalPath(string uri) {
      if (uri == null || uri.Length == 0)
        return uri;

      Uri u = new Uri(uri, true);

      return u.LocalPath + u.Fragment;
    }
  }
}
