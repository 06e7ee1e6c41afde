/*
 * Serializable snapshot of a method or constructor, holding access and modifier flags, raw
 * attributes, return type and parameters, all read in the constructor. MetaDataHelper creates one
 * for each declared ordinary method and constructor. MetaPropertyInfo creates one for each public
 * accessor.
 */
using System;

using System.Reflection;

namespace DevExpress.SolriNex.Proxies {
  [Serializable]
  public class MetaMethodInfo : MetaMemberInfo {
    private bool _IsConstructor;
    private bool _IsAbstract;
    private bool _IsAssembly;
    private bool _IsFamily;
    private bool _IsFamilyAndAssembly;
    private bool _IsFamilyOrAssembly;
    private bool _IsFinal;
    private bool _IsHideBySig;
    private bool _IsPrivate;
    private bool _IsPublic;
    private bool _IsSpecialName;
    private bool _IsStatic;
    private bool _IsVirtual;
    private MethodAttributes _Attributes;
    private MetaTypeInfo _ReturnType;
    private MetaParamInfo[] _Parameters;


    public MetaMethodInfo(MethodBase method) : base(method) {
      _Attributes = method.Attributes;
      _IsConstructor = method.IsConstructor;
      _IsAbstract = method.IsAbstract;
      _IsAssembly = method.IsAssembly;
      _IsFamily = method.IsFamily;
      _IsFamilyAndAssembly = method.IsFamilyAndAssembly;
      _IsFamilyOrAssembly = method.IsFamilyOrAssembly;
      _IsFinal = method.IsFinal;
      _IsHideBySig = method.IsHideBySig;
      _IsPrivate = method.IsPrivate;
      _IsPublic = method.IsPublic;
      _IsSpecialName = method.IsSpecialName;
      _IsStatic = method.IsStatic;
      _IsVirtual = method.IsVirtual;
      _ReturnType = null;

      // Ordinary methods record their return type, with base type but no members; a void method
      // still gets a description of System.Void. ReturnType stays null for constructors.
      if (!method.IsConstructor && method is MethodInfo) {
        MethodInfo info = (MethodInfo) method;

        _ReturnType = new MetaTypeInfo(info.ReturnType, false);
      }

      else {
        if (method.DeclaringType != null)
          SetName(method.DeclaringType.Name);
      }

      // Parameters come in declaration order, and a method without parameters gets an empty array,
      // not null.
      _Parameters = MetaDataHelper.CreateParameters(method.GetParameters());
    }
  
    public MethodAttributes Attributes {
      get { return _Attributes; }
    }

    public MetaTypeInfo ReturnType {
      get { return _ReturnType; }
    }

    public bool IsConstructor {
      get { return _IsConstructor; }
    }

    public bool IsAbstract {
      get { return _IsAbstract; }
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

    public bool IsFinal {
      get { return _IsFinal; }
    }

    public bool IsHideBySig {
      get { return _IsHideBySig; }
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

    public bool IsVirtual {
      get { return _IsVirtual; }
    }

    public MetaParamInfo[] Parameters {
      get { return _Parameters; }
    }
  }
}
