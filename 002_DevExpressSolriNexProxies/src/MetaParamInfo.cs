/*
 * Serializable snapshot of one method parameter: name, attribute flags, direction flags, position
 * and type. MetaDataHelper.CreateParameters builds one per reflected parameter, and a null
 * parameter throws before any field is set.
 */
using System;
using System.Reflection;

namespace DevExpress.SolriNex.Proxies {
  [Serializable]
  public class MetaParamInfo {
    private string _Name;
    private ParameterAttributes _Attributes;
    private bool _IsIn;
    private bool _IsLcid;
    private bool _IsOptional;
    private bool _IsOut;
    private bool _IsRetval;
    private bool _IsParamArray;
    private int _Position;
    private MetaTypeInfo _ParameterType;

    public MetaParamInfo(ParameterInfo param) {
      if (param == null)
        throw new ArgumentNullException("param");

      _Name = param.Name;
      _Attributes = param.Attributes;
      _IsIn = param.IsIn;
      _IsLcid = param.IsLcid;
      _IsOptional = param.IsOptional;
      _IsOut = param.IsOut;
      _IsRetval = param.IsRetval;
      _Position = param.Position;
      // A C# params parameter carries ParamArrayAttribute, which this check detects without
      // searching inherited definitions.
      _IsParamArray = param.IsDefined(typeof(ParamArrayAttribute), false);
      // Ref and out parameters have a by-ref type whose full name ends in '&', e.g.
      // "System.Int32&"; MetaDataHelper.GetUnderlyingTypeName strips that suffix.
      _ParameterType = new MetaTypeInfo(param.ParameterType, false);
    }

    public string Name {
      get { return _Name; }
    }

    public ParameterAttributes Attributes {
      get { return _Attributes; }
    }

    public bool IsIn {
      get { return _IsIn; }
    }

    public bool IsLcid {
      get { return _IsLcid; }
    }

    public bool IsOptional {
      get { return _IsOptional; }
    }

    public bool IsOut {
      get { return _IsOut; }
    }

    public bool IsRetval {
      get { return _IsRetval; }
    }

    public int Position {
      get { return _Position; }
    }

    public MetaTypeInfo ParameterType {
      get { return _ParameterType; }
    }

    public bool IsParamArray {
      get { return _IsParamArray; }
    }
  }
}
