/*
 * Common base for member descriptions. It copies the member's name and kind at construction and
 * rejects a null member.
 */
using System;

using System.Reflection;

namespace DevExpress.SolriNex.Proxies {
  [Serializable]
  public abstract class MetaMemberInfo : MetaElementInfo {
    private string _Name;
    private MemberTypes _MemberType;

    public MetaMemberInfo(MemberInfo memberInfo) {
      if (memberInfo == null)
        throw new ArgumentNullException("memberInfo");

      _Name = memberInfo.Name;
      _MemberType = memberInfo.MemberType;
    }

    /// <summary>
    /// Lets subclasses replace the reflected name, as MetaMethodInfo does for constructors.
    /// </summary>
    protected void SetName(string name) {
      _Name = name;
    }

    public string Name {
      get { return _Name; }
    }

    public MemberTypes MemberType {
      get { return _MemberType; }
    }
  }
}
