/*
 * Serializable snapshot of a property: its readability, writability, special-name flag and type,
 * plus method descriptions of its public getter and setter.
 */
using System;
using System.Reflection;

namespace DevExpress.SolriNex.Proxies {
  [Serializable]
  public class MetaPropertyInfo : MetaMemberInfo {
    private bool _CanRead;
    private bool _CanWrite;
    private bool _IsSpecialName;
    private MetaMethodInfo _Getter;
    private MetaMethodInfo _Setter;
    private MetaTypeInfo _PropertyType;

    public MetaPropertyInfo(PropertyInfo propertyInfo) : base(propertyInfo) {
      _CanRead = propertyInfo.CanRead;
      _CanWrite = propertyInfo.CanWrite;
      _IsSpecialName = propertyInfo.IsSpecialName;

      if (_CanRead) {
        // GetGetMethod without arguments returns only a public accessor. A property with a
        // non-public getter therefore has CanRead true but HasGetter false, and the setter below
        // behaves the same way.
        MethodInfo getter = propertyInfo.GetGetMethod();

        if (getter != null)
          _Getter = new MetaMethodInfo(getter);
      }

      if (_CanWrite) {
        MethodInfo setter = propertyInfo.GetSetMethod();

        if (setter != null)
          _Setter = new MetaMethodInfo(setter);
      }

      // The property type gets its base type but no members.
      _PropertyType = new MetaTypeInfo(propertyInfo.PropertyType, false);
    }

    public MetaTypeInfo PropertyType {
      get { return _PropertyType; }
    }

    public bool CanRead {
      get { return _CanRead; }
    }

    public bool CanWrite {
      get { return _CanWrite; }
    }

    public bool IsSpecialName {
      get { return _IsSpecialName; }
    }

    public MetaMethodInfo Getter {
      get { return _Getter; }
    }

    public bool HasGetter {
      get { return _Getter != null; }
    }

    public MetaMethodInfo Setter {
      get { return _Setter; }
    }

    public bool HasSetter {
      get { return _Setter != null; }
    }

  }
}
