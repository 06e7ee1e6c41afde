/*
 * Namespace node of the description tree, holding a full name and child elements (types and
 * sub-namespaces) as built by MetaDataHelper.GetNamespaceInfo.
 */
using System;

namespace DevExpress.SolriNex.Proxies {
  [Serializable]
  public class MetaNamespaceInfo : MetaElementInfo {
    private string _FullName;
    private MetaElementInfo[] _Children;

    /// <summary>
    /// Leaf form with an empty child array.
    /// </summary>
    public MetaNamespaceInfo(string fullName) : this(fullName, new MetaTypeInfo[0]) {
    }

    public MetaNamespaceInfo(string fullName, MetaElementInfo[] children) {
      _FullName = fullName;
      _Children = children;
    }

    public string FullName {
      get { return _FullName; }
    }

    public MetaElementInfo[] Children {
      get { return _Children; }
    }
  }
}
