/*
 * Static helpers that turn reflection objects into the serializable Meta* descriptions.
 * GetExportedTypes loads an assembly's types. GetNamespaceInfo groups the top-level types of one
 * namespace with the namespaces below it. CreateTypes and GetTypesInfo describe types without or
 * with their members. MetaTypeInfo calls CreateMembers when members are requested, which routes
 * each declared member through CreateMetaMember, and MetaMethodInfo calls CreateParameters. Each
 * method taking a Type array skips null entries or leaves the matching slot null, since a partial
 * assembly load yields such entries.
 */
using System;
using System.Collections;
using System.Reflection;

namespace DevExpress.SolriNex.Proxies {
  public class MetaDataHelper {
    private MetaDataHelper() {
    }

    /// <summary>
    /// Takes declared members only, both static and instance, of every visibility, so inherited
    /// members appear only in the base type's own description.
    /// </summary>
    private static BindingFlags GetBindingFlags() {
      return BindingFlags.Static | BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly;
    }

    private static MetaMethodInfo CreateMetaMethod(MethodInfo method) {
      return new MetaMethodInfo(method);
    }

    private static MetaMethodInfo CreateMetaMethod(ConstructorInfo method) {
      return new MetaMethodInfo(method);
    }

    private static MetaPropertyInfo CreateMetaProperty(PropertyInfo property) {
      return new MetaPropertyInfo(property);
    }

    private static MetaFieldInfo CreateMetaField(FieldInfo field) {
      return new MetaFieldInfo(field);
    }

    /// <summary>
    /// The parent is described without members, and the nested type without base type or members,
    /// so describing one type's members never recurses into other types' members.
    /// </summary>
    private static MetaTypeInfo CreateNestedType(Type parentType, Type type) {
      return new MetaTypeInfo(type, new MetaTypeInfo(parentType, false), false, false);
    }

    /// <summary>
    /// Returns null for anything it does not map: special-name methods such as property accessors
    /// or operators, events, and other member kinds. Arrays built from it can therefore hold null
    /// slots.
    /// </summary>
    private static MetaMemberInfo CreateMetaMember(Type type, MemberInfo member) {
      if (member == null)
        return null;

      switch (member.MemberType) {
        case MemberTypes.Constructor:
          return CreateMetaMethod((ConstructorInfo) member);

        case MemberTypes.Method:
          MethodInfo method = (MethodInfo) member;

          if (!method.IsSpecialName)
            return CreateMetaMethod(method);

          break;

        case MemberTypes.Property:
          return CreateMetaProperty((PropertyInfo) member);

        case MemberTypes.Field:
          return CreateMetaField((FieldInfo) member);
          
        case MemberTypes.NestedType:
          return CreateNestedType(type, (Type) member);
      }

      return null;
    }

    /// <summary>
    /// Returns the first namespace segment below fullName, or an empty string when test is not
    /// strictly inside it. For example, test "A.B.C" with fullName "A" gives rest "B.C" and then
    /// "B", while "AB.C" gives an empty string because the prefix checked is "A.".
    /// </summary>
    private static string GetChildNamespace(string test, string fullName) {
      if (String.IsNullOrEmpty(test))
        return String.Empty;

      if (String.IsNullOrEmpty(fullName))
        return String.Empty;

      if (fullName == test)
        return String.Empty;

      if (test.StartsWith(fullName + ".") == false)
        return String.Empty;

      string rest = test.Substring(fullName.Length + 1);
      int index = rest.IndexOf(".");

      if (index < 0)
        return rest;

      return rest.Substring(0, index);
    }

    /// <summary>
    /// Creates MetaTypeInfo instances from the array of type instances.
    /// Note: The meta types do not contain members info for performance reasons.
    /// </summary>
    /// <param name="types"></param>
    /// <returns></returns>
    public static MetaTypeInfo[] CreateTypes(Type[] types) {
      // Null or empty input gives an empty array; otherwise the result has the input's length,
      // with null slots for null entries, and each type gets its base type described.
      if (types == null)
        return new MetaTypeInfo[0];

      int typesLength = types.Length;

      if (typesLength == 0)
        return new MetaTypeInfo[0];

      MetaTypeInfo[] metaTypes = new MetaTypeInfo[typesLength];

      for (int i = 0; i < typesLength; i++) {
        Type type = types[i];

        if (type != null)
          metaTypes[i] = new MetaTypeInfo(type, false);
      }

      return metaTypes;
    }

    /// <summary>
    /// Creates MetaParamInfo instances from the array of ParameterInfo instances.
    /// </summary>
    /// <param name="parameters"></param>
    /// <returns></returns>
    public static MetaParamInfo[] CreateParameters(ParameterInfo[] parameters) {
      if (parameters == null || parameters.Length == 0)
        return new MetaParamInfo[0];

      MetaParamInfo[] metaParams = new MetaParamInfo[parameters.Length];

      for (int i = 0; i < parameters.Length; i++)
        metaParams[i] = new MetaParamInfo(parameters[i]);

      return metaParams;
    }

    /// <summary>
    /// Returns an empty array for a null type, but null when GetMembers throws
    /// ReflectionTypeLoadException. If that exception arises inside the loop, the partly filled
    /// array is returned.
    /// </summary>
    public static MetaMemberInfo[] CreateMembers(Type type) {
      if (type == null)
        return new MetaMemberInfo[0];

      MetaMemberInfo[] members = null;

      try {
        BindingFlags flags = GetBindingFlags();
        MemberInfo[] metaMembers = type.GetMembers(flags);
        int membersLength = metaMembers.Length;

        members = new MetaMemberInfo[membersLength];

        for (int i = 0; i < membersLength; i++)
          members[i] = CreateMetaMember(type, metaMembers[i]);
      }
      catch (ReflectionTypeLoadException) {
      }

      return members;
    }

    /// <summary>
    /// Strips every '&amp;', e.g. "System.Int32&amp;" becomes "System.Int32"; null or empty gives
    /// an empty string.
    /// </summary>
    public static string RemoveByRefSuffix(string typeName) {
      if (String.IsNullOrEmpty(typeName))
        return String.Empty;

      return typeName.Replace("&", String.Empty);
    }

    public static bool IsByRefType(MetaTypeInfo typeInfo) {
      if (typeInfo == null)
        return false;

      return typeInfo.HasElementType && typeInfo.IsByRef;
    }

    /// <summary>
    /// Gets the full name of the type.
    /// Removes the '&' symbol char for by ref types.
    /// </summary>
    /// <param name="typeInfo"></param>
    /// <returns></returns>
    public static string GetUnderlyingTypeName(MetaTypeInfo typeInfo) {
      if (typeInfo == null)
        return String.Empty;

      string name = typeInfo.FullName;

      if (!typeInfo.HasElementType)
        return name;

      // Only by-ref types lose the suffix; an array name such as "System.Int32[]" is returned as
      // is.
      if (typeInfo.IsByRef)
        name = RemoveByRefSuffix(name);

      return name;
    }

    /// <summary>
    /// Matches the namespace exactly, so types found only in child namespaces do not count; types
    /// must not be null.
    /// </summary>
    public static bool ContainsNamespace(Type[] types, string fullName) {
      for (int i = 0; i < types.Length; i++) {
        Type type = types[i];

        if (type != null && type.Namespace == fullName)
          return true;
      }

      return false;
    }

    /// <summary>
    /// Returns null unless some type sits directly in fullName. The children list the namespace's
    /// top-level types first, then one entry per name from GetChildNamespaces, each created with no
    /// children of its own.
    /// </summary>
    public static MetaNamespaceInfo GetNamespaceInfo(Type[] types, string fullName) {
      if (!ContainsNamespace(types, fullName))
        return null;

      MetaTypeInfo[] metaTypes = GetNamespaceTypes(types, fullName);
      string[] childrenNames = GetChildNamespaces(types, fullName);
      MetaNamespaceInfo[] metaNamespaces = GetNamespacesInfo(childrenNames);

      ArrayList list = new ArrayList();

      list.AddRange(metaTypes);
      list.AddRange(metaNamespaces);

      MetaElementInfo[] children = (MetaElementInfo[]) list.ToArray(typeof(MetaElementInfo));

      return new MetaNamespaceInfo(fullName, children);
    }

    /// <summary>
    /// True for any nested type, whatever its visibility, since a nested type carries exactly one
    /// of these six visibilities.
    /// </summary>
    public static bool IsNestedType(Type type) {
      if (type == null)
        return false;

      return
        type.IsNestedAssembly ||
        type.IsNestedFamANDAssem ||
        type.IsNestedFamily ||
        type.IsNestedFamORAssem ||
        type.IsNestedPrivate ||
        type.IsNestedPublic;
    }

    /// <summary>
    /// Unlike CreateTypes, this rejects null input and loads each type's members as well as its
    /// base type; null entries stay null.
    /// </summary>
    public static MetaTypeInfo[] GetTypesInfo(Type[] types) {
      if (types == null)
        throw new ArgumentNullException("types");

      MetaTypeInfo[] metaInfos = new MetaTypeInfo[types.Length];

      for (int i = 0; i < types.Length; i++) {
        Type type = types[i];

        if (type != null)
          metaInfos[i] = new MetaTypeInfo(type, true);
      }

      return metaInfos;
    }

    public static MetaNamespaceInfo[] GetNamespacesInfo(string[] namespaceNames) {
      int namespacesCount = namespaceNames.Length;
      MetaNamespaceInfo[] metaInfo = new MetaNamespaceInfo[namespacesCount];

      for (int i = 0; i < namespacesCount; i++)
        metaInfo[i] = new MetaNamespaceInfo(namespaceNames[i]);

      return metaInfo;
    }

    public static MetaTypeInfo[] GetNamespaceTypes(Type[] types, string fullName) {
      ArrayList items = new ArrayList();

      for (int i = 0; i < types.Length; i++) {
        Type type = types[i];

        // Nested types report their enclosing type's namespace, so this filter keeps only the
        // top-level types of fullName.
        if (type != null && type.Namespace == fullName)
          if (!IsNestedType(type))
            items.Add(new MetaTypeInfo(type, false));
      }

      return (MetaTypeInfo[]) items.ToArray(typeof(MetaTypeInfo));
    }

    /// <summary>
    /// Collects each distinct full namespace below fullName at any depth, in first-seen order. For
    /// example, types in A.B and A.B.C under A give both "A.B" and "A.B.C".
    /// </summary>
    public static string[] GetChildNamespaces(Type[] types, string fullName) {
      Hashtable table = new Hashtable();
      ArrayList namespaces = new ArrayList();

      for (int i = 0; i < types.Length; i++) {
        Type type = types[i];

        if (type != null) {
          string child = GetChildNamespace(type.Namespace, fullName);

          if (child != null) {
            if (child.Length > 0) {
              // The hashtable, keyed by namespace and holding the first type seen, keeps
              // duplicates out of the list.
              object value = table[type.Namespace];

              if (value == null) {
                table.Add(type.Namespace, type);
                namespaces.Add(type.Namespace);
              }
            }
          }
        }
      }

      return (string[]) namespaces.ToArray(typeof(string));
    }

    /// <summary>
    /// Uses GetTypes, so non-public types are included. On a partial load it returns
    /// exception.Types, whose entries are null for types that failed to load. A null assembly gives
    /// an empty array.
    /// </summary>
    public static Type[] GetExportedTypes(Assembly assembly) {
      if (assembly == null)
        return new Type[0];

      Type[] types = new Type[0];

      try {
        types = assembly.GetTypes();
      }
      catch (ReflectionTypeLoadException exception) {
        types = exception.Types;
      }

      return types;
    }
  }
}
