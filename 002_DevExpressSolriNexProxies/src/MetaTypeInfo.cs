using System;
using System.Reflection;

namespace DevExpress.SolriNex.Proxies {
  /// <summary>
  /// Serializable snapshot of a type. Element types, base types and parents are loaded one level
  /// deep without members, so building it never recurses endlessly.
  /// </summary>
  [Serializable]
  public class MetaTypeInfo : MetaMemberInfo {
    private const string STR_StandardModuleName = "Microsoft.VisualBasic.CompilerServices.StandardModuleAttribute";

    private string _Namespace;
    private string _AssemblyQualifiedName;
    private TypeAttributes _Attributes;
    private MetaTypeInfo _BaseType;
    private MetaTypeInfo _ParentType;
    private MetaTypeInfo _ElementType;
    private MetaMemberInfo[] _Members;

    private string _FullName;
    private int _ArrayRank;
    private bool _HasElementType;
    private bool _IsAbstract;
    private bool _IsAnsiClass;
    private bool _IsArray;
    private bool _IsAutoClass;
    private bool _IsAutoLayout;
    private bool _IsByRef;
    private bool _IsClass;
    private bool _IsModule;
    private bool _IsDelegate;
    private bool _IsCOMObject;
    private bool _IsContextful;
    private bool _IsEnum;
    private bool _IsExplicitLayout;
    private bool _IsImport;
    private bool _IsInterface;
    private bool _IsLayoutSequential;
    private bool _IsMarshalByRef;
    private bool _IsNestedAssembly;
    private bool _IsNestedFamANDAssem;
    private bool _IsNestedFamily;
    private bool _IsNestedFamORAssem;
    private bool _IsNestedPrivate;
    private bool _IsNestedPublic;
    private bool _IsNotPublic;
    private bool _IsPointer;
    private bool _IsPrimitive;
    private bool _IsPublic;
    private bool _IsSealed;
    private bool _IsSerializable;
    private bool _IsSpecialName;
    private bool _IsUnicodeClass;
    private bool _IsValueType;
    private bool _IsNestedType;

    private bool _IsSystemEnum;

    public MetaTypeInfo(Type type, MetaTypeInfo parentType, bool loadBaseType, bool loadMembers) : base(type) {
      if (type == null)
        throw new ArgumentNullException("type");

      _AssemblyQualifiedName = type.AssemblyQualifiedName;
      _Attributes = type.Attributes;
      _FullName = type.FullName;
      _HasElementType = type.HasElementType;
      _IsAbstract = type.IsAbstract;
      _IsAnsiClass = type.IsAnsiClass;
      _IsArray = type.IsArray;
      _IsAutoClass = type.IsAutoClass;
      _IsAutoLayout = type.IsAutoLayout;
      _IsByRef = type.IsByRef;
      _IsClass = type.IsClass;
      // A VB Module compiles to a sealed class carrying StandardModuleAttribute, so IsClass alone
      // cannot tell the two apart.
      _IsModule = IsVisualBasicModule(type);
      _IsDelegate = type.IsSubclassOf(typeof(Delegate));

      // Set only for System.Enum itself, not for enum types derived from it.
      _IsSystemEnum = type == typeof(Enum);

      _IsCOMObject = type.IsCOMObject;
      _IsContextful = type.IsContextful;
      _IsEnum = type.IsEnum;
      _IsExplicitLayout = type.IsExplicitLayout;
      _IsImport = type.IsImport;
      _IsInterface = type.IsInterface;
      _IsLayoutSequential = type.IsLayoutSequential;
      _IsMarshalByRef = type.IsMarshalByRef;
      _IsNestedAssembly = type.IsNestedAssembly;
      _IsNestedFamANDAssem = type.IsNestedFamANDAssem;
      _IsNestedFamily = type.IsNestedFamily;
      _IsNestedFamORAssem = type.IsNestedFamORAssem;
      _IsNestedPrivate = type.IsNestedPrivate;
      _IsNestedPublic = type.IsNestedPublic;
      _IsNotPublic = type.IsNotPublic;
      _IsPointer = type.IsPointer;
      _IsPrimitive = type.IsPrimitive;
      _IsPublic = type.IsPublic;
      _IsSealed = type.IsSealed;
      _IsSerializable = type.IsSerializable;
      _IsSpecialName = type.IsSpecialName;
      _IsUnicodeClass = type.IsUnicodeClass;
      _IsValueType = type.IsValueType;
      // Only the constructor that takes an explicit parent marks a type as nested; types built
      // through the other constructors report false even when reflection says they are nested.
      _IsNestedType = parentType != null;
      _ParentType = parentType;
      _Namespace = type.Namespace;

      if (type.IsArray)
        _ArrayRank = type.GetArrayRank();

      if (type.HasElementType) {
        // If Type.HasElementType is true, then this Type object represents one of:
        //   -> an array,
        //   -> a pointer
        //   -> or - a reference parameter.
        // Returns the object used to represent the element type an array,
        // the type pointed to by a pointer or the type of a reference parameter.
        Type elementType = type.GetElementType();
        // Example: for int[], the element type is int and ArrayRank is 1. A ref int parameter
        // yields an element type of int as well.
        _ElementType = new MetaTypeInfo(elementType, false, false);
      }

      // The base type is loaded without its own base, so the chain is exactly one level deep.
      if (loadBaseType)
        if (type.BaseType != null)
          _BaseType = new MetaTypeInfo(type.BaseType, false, false);

      // Members stays an empty array when not requested; with loadMembers it may be null on a
      // type-load failure.
      if (loadMembers)
        _Members = MetaDataHelper.CreateMembers(type);
      else
        _Members = new MetaMemberInfo[0];
    }

    public MetaTypeInfo(Type type, bool loadMembers) : this(type, null, true, loadMembers) {
    }

    public MetaTypeInfo(Type type, bool loadBaseType, bool loadMembers) : this(type, null, loadBaseType, loadMembers) {
    }

    /// <summary>
    /// Checks if the type is a visual basic nested Module declaration.
    /// The Module declarations mapped to the sealed classes with StandardModuleAttribute.
    /// </summary>
    private bool IsVisualBasicModule(Type type) {
      if (type == null)
        return false;

      if (!type.IsSealed)
        return false;

      object[] attributes = type.GetCustomAttributes(false);

      foreach (object attribute in attributes) {
        Attribute actualAtt = attribute as Attribute;

        if (actualAtt != null) {
          Type attributeType = actualAtt.GetType();

          if (attributeType != null && attributeType.FullName == STR_StandardModuleName)
            return true;
        }
      }

      return false;
    }

    public string Namespace {
      get { return _Namespace; }
    }

    public string AssemblyQualifiedName {
      get { return _AssemblyQualifiedName; }
    }

    /// <summary>
    /// Gets the attributes asscociated with Type.
    /// </summary>
    public TypeAttributes Attributes {
      get { return _Attributes; }
    }

    /// <summary>
    /// Gets the Type from which the current Type directly inherits.
    /// </summary>
    public MetaTypeInfo BaseType {
      get { return _BaseType; }
    }

    /// <summary>
    /// Gets the Type in which the current Type is declared.
    /// </summary>
    public MetaTypeInfo ParentType {
      get { return _ParentType; }
    }

    /// <summary>
    /// Gets the fully qualified name of the Type, including its namespace but not its assembly.
    /// </summary>
    public string FullName {
      get { return _FullName; }
    }

    /// <summary>
    /// Gets a value indicating whether Type encompasses or refers to another type;
    /// that is, whether Type is an array, a pointer, or is passed by reference.
    /// </summary>
    public bool HasElementType {
      get { return _HasElementType; }
    }

    /// <summary>
    /// Gets a value indicating whether Type is abstract and must be overridden.
    /// </summary>
    public bool IsAbstract {
      get { return _IsAbstract; }
    }

    /// <summary>
    /// Gets a value indicating whether type format is AnsiClass.
    /// </summary>
    public bool IsAnsiClass {
      get { return _IsAnsiClass; }
    }

    /// <summary>
    /// Gets a value indicating whether type is an array.
    /// </summary>
    public bool IsArray {
      get { return _IsArray; }
    }

    /// <summary>
    /// Gets a value indicating whether type format is AutoClass.
    /// </summary>
    public bool IsAutoClass {
      get { return _IsAutoClass; }
    }

    /// <summary>
    /// Gets a value indicating whether type layout is auto.
    /// </summary>
    public bool IsAutoLayout {
      get { return _IsAutoLayout; }
    }

    /// <summary>
    /// Gets a value indicating whether type is passed by reference.
    /// </summary>
    public bool IsByRef {
      get { return _IsByRef; }
    }

    /// <summary>
    /// Gets a value indicating whether type is a class; that is, not a value type or interface.
    /// </summary>
    public bool IsClass {
      get { return _IsClass; }
    }

    /// <summary>
    /// Gets a value indicating whether type is a Visual Basic module.
    /// </summary>
    public bool IsModule {
      get { return _IsModule; }
    }

    public bool IsDelegate {
      get { return _IsDelegate; }
    }

    /// <summary>
    /// Gets a value indicating whether type represents a COM type.
    /// </summary>
    public bool IsCOMObject {
      get { return _IsCOMObject; }
    }

    /// <summary>
    /// Gets a value indicating whether type can be hosted in a context.
    /// </summary>
    public bool IsContextful {
      get { return _IsContextful; }
    }

    /// <summary>
    /// Gets a value indicating whether type represents an enumeration.
    /// </summary>
    public bool IsEnum {
      get { return _IsEnum; }
    }

    /// <summary>
    /// Gets a value indicating whether type object layout is explicit.
    /// </summary>
    public bool IsExplicitLayout {
      get { return _IsExplicitLayout; }
    }

    /// <summary>
    /// Gets a value indicating whether type has the ComImportAttribute applied.
    /// </summary>
    public bool IsImport {
      get { return _IsImport; }
    }

    /// <summary>
    /// Gets a value indicating whether type is an interface; that is, not a class or a value type.
    /// </summary>
    public bool IsInterface {
      get { return _IsInterface; }
    }

    /// <summary>
    /// Gets a value indicating whether type fields will be laid out sequentially in the type object layout.
    /// </summary>
    public bool IsLayoutSequential {
      get { return _IsLayoutSequential; }
    }

    public bool IsMarshalByRef {
      get { return _IsMarshalByRef; }
    }

    /// <summary>
    /// Gets a value indicating whether type visibility is nested assembly.
    /// </summary>
    public bool IsNestedAssembly {
      get { return _IsNestedAssembly; }
    }

    /// <summary>
    /// Gets a value indicating whether type visibility is nested family and assembly.
    /// </summary>
    public bool IsNestedFamANDAssem {
      get { return _IsNestedFamANDAssem; }
    }

    /// <summary>
    /// Gets a value indicating whether type visibility is nested family.
    /// </summary>
    public bool IsNestedFamily {
      get { return _IsNestedFamily; }
    }

    /// <summary>
    /// Gets a value indicating whether type visibility is nested family or assembly.
    /// </summary>
    public bool IsNestedFamORAssem {
      get { return _IsNestedFamORAssem; }
    }

    /// <summary>
    /// Gets a value indicating whether type visibility is nested Private.
    /// </summary>
    public bool IsNestedPrivate {
      get { return _IsNestedPrivate; }
    }

    /// <summary>
    /// Gets a value indicating whether type visibility is nested public.
    /// </summary>
    public bool IsNestedPublic {
      get { return _IsNestedPublic; }
    }

    /// <summary>
    /// Gets a value indicating whether type visibility is not public.
    /// </summary>
    public bool IsNotPublic {
      get { return _IsNotPublic; }
    }

    /// <summary>
    /// Gets a value indicating whether type is a pointer.
    /// </summary>
    public bool IsPointer {
      get { return _IsPointer; }
    }

    /// <summary>
    /// Gets a value indicating whether type is one of the primitive types.
    /// </summary>
    public bool IsPrimitive {
      get { return _IsPrimitive; }
    }

    /// <summary>
    /// Gets a value indicating whether type visibility is public.
    /// </summary>
    public bool IsPublic {
      get { return _IsPublic; }
    }

    /// <summary>
    /// Gets a value indicating whether type is sealed.
    /// </summary>
    public bool IsSealed {
      get { return _IsSealed; }
    }

    /// <summary>
    /// Gets a value indicating whether type is serializable.
    /// </summary>
    public bool IsSerializable {
      get { return _IsSerializable; }
    }

    /// <summary>
    /// Gets a value indicating whether type has a name that requires special handling.
    /// </summary>
    public bool IsSpecialName {
      get { return _IsSpecialName; }
    }

    /// <summary>
    /// Gets a value indicating whether type format is UnicodeClass.
    /// </summary>
    public bool IsUnicodeClass {
      get { return _IsUnicodeClass; }
    }

    /// <summary>
    /// Gets a value indicating whether type is a value type.
    /// </summary>
    public bool IsValueType {
      get { return _IsValueType; }
    }

    public bool IsNestedType {
      get { return _IsNestedType; }
    }

    public bool IsSystemEnum {
      get { return _IsSystemEnum; }
    }

    public MetaMemberInfo[] Members {
      get { return _Members; }
    }

    public int ArrayRank {
      get { return _ArrayRank; }
    }

    public MetaTypeInfo ElementType {
      get { return _ElementType; }
    }
  }
}
