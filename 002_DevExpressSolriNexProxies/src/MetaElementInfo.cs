/*
 * Abstract serializable base shared by namespace and member descriptions in the tree.
 */
using System;

namespace DevExpress.SolriNex.Proxies {
  [Serializable]
  public abstract class MetaElementInfo {
    protected MetaElementInfo() {
    }
  }
}
