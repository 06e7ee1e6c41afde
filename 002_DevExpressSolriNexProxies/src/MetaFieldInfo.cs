/*
 * Captures a field's access flags, raw attributes and type into a serializable snapshot that a
 * type's member list can hold. Every value is read once in the constructor, so the object keeps no
 * FieldInfo and later reads come from stored fields. MetaDataHelper.CreateMetaMember creates one
 * for each declared field.
 */
using System;
using System.Reflection;

namespace DevExpress.SolriNex.Proxies {
  [Serializable]
  public class MetaFieldInfo : MetaMemberInfo {
    /// <summary>
    /// Raw FieldAttributes bitmask; the access and modifier booleans below are read separately
    /// through FieldInfo's own properties.
    /// </summary>
    private FieldAttributes _Attributes;
    private bool _IsAssembly;
    private bool _IsFamily;
    private bool _IsFamilyAndAssembly;
    private bool _IsFamilyOrAssembly;
    private bool _IsInitOnly;
    private bool _IsLiteral;
    private bool _IsNotSerialized;
    private bool _IsPinvokeImpl;
    /// <summary>
    /// _IsFinal, _IsHideBySig and _IsVirtual are never assigned and have no public properties, so
    /// they always stay false.
    /// </summary>
    private bool _IsFinal;
    private bool _IsHideBySig;
    private bool _IsPrivate;
    private bool _IsPublic;
    private bool _IsSpecialName;
    private bool _IsStatic;
    private bool _IsVirtual;
    private MetaTypeInfo _FieldType;

    /// <summary>
    /// A null fieldInfo is rejected by the base constructor before any property here is read.
    /// </summary>
    public MetaFieldInfo(FieldInfo fieldInfo) : base(fieldInfo) {
      _Attributes = fieldInfo.Attributes;
      _IsAssembly = fieldInfo.IsAssembly;
      _IsFamily = fieldInfo.IsFamily;
      _IsFamilyAndAssembly = fieldInfo.IsFamilyAndAssembly;
      _IsFamilyOrAssembly = fieldInfo.IsFamilyOrAssembly;
      _IsInitOnly = fieldInfo.IsInitOnly;
      _IsLiteral = fieldInfo.IsLiteral;
      _IsNotSerialized = fieldInfo.IsNotSerialized;
      _IsPinvokeImpl = fieldInfo.IsPinvokeImpl;
      _IsPrivate = fieldInfo.IsPrivate;
      _IsPublic = fieldInfo.IsPublic;
      _IsSpecialName = fieldInfo.IsSpecialName;
      _IsStatic = fieldInfo.IsStatic;

      // The field type is described with its base type but without members, so describing a field
      // never walks another type's member list.
      if (fieldInfo.FieldType != null)
        _FieldType = new MetaTypeInfo(fieldInfo.FieldType, false);
    }

    public FieldAttributes Attributes {
      get { return _Attributes; }
    }

    public MetaTypeInfo FieldType {
      get { return _FieldType; }
    }

    public bool IsAssembly {
      get { return _IsAssembly; }
    }

    public bool IsFamily {
      get { return _IsFamily; }
    }

    public bool IsFamilyAndAssembly {
      get { return _IsFamilyAndAssembly; }
    }

    public bool IsFamilyOrAssembly {
      get { return _IsFamilyOrAssembly; }
    }

    public bool IsInitOnly {
      get { return _IsInitOnly; }
    }

    public bool IsLiteral {
      get { return _IsLiteral; }
    }

    public bool IsNotSerialized {
      get { return _IsNotSerialized; }
    }

    public bool IsPinvokeImpl {
      get { return _IsPinvokeImpl; }
    }

    public bool IsPrivate {
      get { return _IsPrivate; }
    }

    public bool IsPublic {
      get { return _IsPublic; }
    }

    public bool IsSpecialName {
      get { return _IsSpecialName; }
    }

    public bool IsStatic {
      get { return _IsStatic; }
    }

  }
}
