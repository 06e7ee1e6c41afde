/*
 * Runs inside a separate application domain and answers reflection queries about assemblies loaded
 * there, handing back serializable AssemblyInfo and Meta*Info objects rather than live Assembly
 * and Type references. The constructor hooks the domain's AssemblyLoad event, so each assembly
 * loaded afterwards is registered in a hashtable keyed by full name. LoadFrom also registers the
 * assembly it loads and pulls in that assembly's direct references. Per-assembly data lives in
 * AssemblyEntry, which caches exported types and a namespace index on first use. CleanUp clears
 * the table and unhooks the events before the domain goes away.
 */
namespace DevExpress.SolriNex.Proxies {
	using System;
	using System.Collections;
	using System.ComponentModel;
	using System.Reflection;

	public class AssemblyLoader : MarshalByRefObject {
		/// <summary>
		/// Pairs one registered assembly with its info; exported types and the namespace index are
		/// computed on first use and then kept for the entry's lifetime.
		/// </summary>
		private class AssemblyEntry {
			private Assembly _Assembly;
			private AssemblyInfo _AssemblyInfo;
			private Type[] _ExportedTypes;
			private Hashtable _Namespaces;
			public AssemblyEntry(Assembly assembly , AssemblyInfo info) {
				if (assembly == null) {
					throw new ArgumentNullException("assembly");
				}
				if (info == null) {
					throw new ArgumentNullException("info");
				}
				_Assembly = assembly;
				_AssemblyInfo = info;
			}
			#region Methods
			/// <summary>
			/// Builds a two-level index in which a namespace name (empty string for the global
			/// namespace) maps to a table from simple type name to Type. When two exported types in
			/// one namespace share a simple name, such as an outer type and a nested type both
			/// named Item, only the first one seen is kept.
			/// </summary>
			private void BuildNamespaces() {
				foreach (Type type in ExportedTypes) {
					if (type != null) {
						string name = type.Namespace;
						if (name == null) {
							name = string.Empty;
						}
						string typeName = type.Name;
						if (typeName != null) {
							Hashtable innerHash;
							object hashObject = Namespaces[name];
							if (hashObject == null) {
								innerHash = new Hashtable();
								innerHash.Add(typeName , type);
								Namespaces.Add(name , innerHash);
							} else {
								innerHash = (Hashtable)hashObject;
								hashObject = innerHash[typeName];
								if (hashObject == null) {
									innerHash.Add(typeName , type);
								}
							}
						}
					}
				}
			}
			public bool ContainsNamespace(string fullName) {
				// The field is tested instead of the Namespaces property, because the property
				// creates an empty table and would make this check skip the build.
				if (_Namespaces == null) {
					BuildNamespaces();
				}
				object hashObject = Namespaces[fullName];
				return hashObject != null;
			}
			public MetaTypeInfo[] GetNamespaceTypes(string fullName) {
				if (_Namespaces == null) {
					BuildNamespaces();
				}
				object hashObject = Namespaces[fullName];
				if (hashObject == null) {
					return new MetaTypeInfo[0];
				}
				Hashtable innerHash = (Hashtable)hashObject;
				ICollection values = innerHash.Values;
				ArrayList infos = new ArrayList();
				IEnumerator valuesE = values.GetEnumerator();
				while (valuesE.MoveNext()) {
					Type type = valuesE.Current as Type;
					if (type != null) {
						// Nested types are skipped, so only the namespace's top-level types are
						// listed.
						if (!MetaDataHelper.IsNestedType(type)) {
							infos.Add(new MetaTypeInfo(type , false));
						}
					}
				}
				return (MetaTypeInfo[])infos.ToArray(typeof(MetaTypeInfo));
			}
			public string[] GetChildNamespaces(string fullName) {
				// Child namespaces come from a fresh scan of the exported types, not from the
				// cached index.
				return MetaDataHelper.GetChildNamespaces(ExportedTypes , fullName);
			}
			public MetaNamespaceInfo GetNamespaceInfo(string fullName) {
				if (!ContainsNamespace(fullName)) {
					return null;
				}
				MetaTypeInfo[] types = GetNamespaceTypes(fullName);
				string[] nss = GetChildNamespaces(fullName);
				MetaNamespaceInfo[] namespaces = MetaDataHelper.GetNamespacesInfo(nss);
				ArrayList elements = new ArrayList();
				elements.AddRange(types);
				elements.AddRange(namespaces);
				// The array holds the namespace's top-level types first, then its child
				// namespaces.
				MetaElementInfo[] infos = (MetaElementInfo[])elements.ToArray(typeof(MetaElementInfo));
				return new MetaNamespaceInfo(fullName , infos);
			}
			#endregion
			private Hashtable Namespaces {
				get {
					if (_Namespaces == null) {
						_Namespaces = new Hashtable();
					}
					return _Namespaces;
				}
			}
			#region Properties
			public Assembly Assembly {
				get {
					return _Assembly;
				}
			}
			public AssemblyInfo AssemblyInfo {
				get {
					return _AssemblyInfo;
				}
			}
			public Type[] ExportedTypes {
				get {
					if (_ExportedTypes == null) {
						_ExportedTypes = MetaDataHelper.GetExportedTypes(_Assembly);
					}
					return _ExportedTypes;
				}
			}
			#endregion
		}
		private bool _AppDomainEventsHooked;
		private Hashtable _Assemblies;
		public AssemblyLoader() {
			// This object is created inside the target domain, so AppDomain.CurrentDomain here is
			// that domain and the handlers watch its loads and its unload.
			HookAppDomainEvents();
		}
		#region Event handling
		private void ehDomainUnload(object sender , EventArgs e) {
			ClearAssemblyHash();
		}
		private void ehAssemblyLoad(object sender , AssemblyLoadEventArgs args) {
			// Every assembly loaded after the hook passes through here, whether it comes from
			// LoadFrom, from a reference, or from an on-demand load. Assemblies loaded before the
			// hook enter the table only if LoadFrom registers them.
			RegisterAssembly(args.LoadedAssembly);
		}
		#endregion
		#region Assembly data manipulation
		private void HookAppDomainEvents() {
			if (_AppDomainEventsHooked) {
				return;
			}
			AppDomain current = AppDomain.CurrentDomain;
			current.DomainUnload += new EventHandler(ehDomainUnload);
			current.AssemblyLoad += new AssemblyLoadEventHandler(ehAssemblyLoad);
			_AppDomainEventsHooked = true;
		}
		private void UnhookAppDomainEvents() {
			if (!_AppDomainEventsHooked) {
				return;
			}
			AppDomain current = AppDomain.CurrentDomain;
			current.DomainUnload -= new EventHandler(ehDomainUnload);
			current.AssemblyLoad -= new AssemblyLoadEventHandler(ehAssemblyLoad);
			_AppDomainEventsHooked = false;
		}
		private void ClearAssemblyHash() {
			if (_Assemblies == null) {
				return;
			}
			_Assemblies.Clear();
			_Assemblies = null;
		}
		private void AddAssemblyToHash(AssemblyInfo info, Assembly assembly) {
			// The key is the full name, so an assembly registered first by the AssemblyLoad
			// handler and then again by LoadFrom keeps its first entry and cached data.
			if (!Assemblies.ContainsKey(info.FullName)) {
				Assemblies.Add(info.FullName , new AssemblyEntry(assembly,info));
			}
		}
		private void LoadReferencedAssemblies(Assembly assembly) {
			if (assembly == null) {
				return;
			}
			AssemblyName[] assemblies = assembly.GetReferencedAssemblies();
			LoadReferencedAssemblies(assemblies);
		}
		private Assembly LoadAssemblyFrom(string path) {
			return Assembly.LoadFrom(path);
		}
		private void LoadReferencedAssemblies(AssemblyName[] assemblies) {
			if (assemblies == null || assemblies.Length == 0) {
				return;
			}
			// Only direct references are walked. Each one whose path FrameworkHelper resolves and
			// whose full name is not yet in the table is loaded, which registers it through
			// ehAssemblyLoad; references of those references are not followed here.
			for (int i = 0 ; i < assemblies.Length ; i++) {
				AssemblyName assemblyName = assemblies[i];
				if (assemblyName != null) {
					string assemblyPath = FrameworkHelper.GetAssemblyPath(assemblyName);
					if (assemblyPath != null) {
						AssemblyInfo info = GetLoadedAssemblyFile(assemblyName);
						if (info == null) {
							LoadAssemblyFrom(assemblyPath);
						}
					}
				}
			}
		}
		private AssemblyInfo RegisterAssembly(Assembly assembly) {
			if (assembly == null) {
				throw new ArgumentNullException("assembly");
			}
			AssemblyInfo info = new AssemblyInfo(assembly);
			AddAssemblyToHash(info , assembly);
			return info;
		}
		private AssemblyEntry GetAssemblyByInfo(AssemblyInfo info) {
			return GetAssemblyByFullName(info.FullName);
		}
		private AssemblyEntry GetAssemblyByFullName(string fullName) {
			if (Assemblies.ContainsKey(fullName)) {
				return (AssemblyEntry)Assemblies[fullName];
			}
			return null;
		}
		private MetaTypeInfo GetParentTypeForNestedType(Assembly assembly , Type type ,bool throwOnError , bool ignoreCase) {
			string name = type.Name;
			string fullName = type.FullName;
			// Cuts off the simple name and the single delimiter before it to get the declaring
			// type's name; for example, "N.Outer+Inner" with name "Inner" gives "N.Outer".
			if (fullName.EndsWith(name)) {
				fullName = fullName.Substring(0 , fullName.Length - name.Length - 1);
			}
			return GetTypeInfo(assembly , fullName , throwOnError , ignoreCase);
		}
		/// <summary>
		/// Turns dots into nested-type delimiters from the right, one at a time. For example,
		/// "N.Outer.Inner" is tried as "N.Outer+Inner" and then as "N+Outer+Inner", stopping at the
		/// first match or when no dot remains past index 0.
		/// </summary>
		private Type FindNestedType(Assembly assembly, string fullName, bool throwOnError , bool ignoreCase) {
			Type result = null;
			int lastIndex = fullName.LastIndexOf(Type.Delimiter);
			while (result == null && lastIndex > 0) {
				fullName = fullName.Remove(lastIndex , 1);
				fullName = fullName.Insert(lastIndex , MetaDelimiters.NestedTypeDelimiter);
				result = assembly.GetType(fullName , throwOnError , ignoreCase);
				lastIndex = fullName.LastIndexOf(Type.Delimiter);
			}
			return result;
		}
		#endregion

		/// <summary>
		/// Drops every entry with its cached types and stops event handling, so later loads are no
		/// longer recorded; AppDomainHelper calls this before unloading the domain.
		/// </summary>
		public void CleanUp() {
			ClearAssemblyHash();
			UnhookAppDomainEvents();
			GC.Collect();
		}
		#region Core info retrieval
		public AssemblyInfo LoadFrom(string assemblyFile) {			
			Assembly assembly = null;
			AssemblyInfo info = null;
			try {
				// If the file's assembly is already loaded, loading it again raises no
				// AssemblyLoad event, so registering it here puts it in the table; otherwise this
				// second registration is ignored as a duplicate.
				assembly = LoadAssemblyFrom(assemblyFile);
				info = RegisterAssembly(assembly);
				LoadReferencedAssemblies(assembly);
			}catch(Exception ex) {
				// Any failure in loading, registering or loading references is rewrapped with the
				// file path, so callers only need to catch ZenmeRixAssemblyLoaderException.
				throw new ZenmeRixAssemblyLoaderException(
					string.Format("Problem loading assembly from: \"{0}\"" , assemblyFile) , ex);
			}
			return info;
		}
		public bool IsAssemblyLoaded(string fullName) {
			return (GetLoadedAssembly(fullName) != null);
		}
		public bool IsAssemblyLoadedFrom(string path) {
			return GetLoadedAssemblyFile(path) != null;		
		}
		public AssemblyInfo GetLoadedAssembly(string fullName) {
			try {
				if (fullName == null || fullName.Length == 0) {
					return null;
				}
				// The Hashtable indexer yields null for a missing key, so an unknown name returns
				// null instead of throwing.
				object assemblyObject = Assemblies[fullName];
				if (assemblyObject != null) {
					AssemblyEntry entry = assemblyObject as AssemblyEntry;
					return entry.AssemblyInfo;
				}
			} catch(Exception ex) {
				throw new ZenmeRixAssemblyLoaderException(
					string.Format("Problem loading assembly: \"{0}\"" , fullName) , ex);
			}
			return null;
		}
		public AssemblyInfo GetLoadedAssemblyFile(AssemblyName name) {
			if (name == null) {
				return null;
			}
			return GetLoadedAssembly(name.FullName);
		}
		public AssemblyInfo GetLoadedAssemblyFile(string path) {
			string localPath = PathUtils.GetLocalPath(path);
			if (localPath == null || localPath.Length == 0) {
				return null;
			}
			AssemblyName name = null;
			try {
				// Reads only the assembly identity from the file and then matches on full name, so
				// a file counts as loaded when any registered assembly has the same full name,
				// wherever it was loaded from.
				name = AssemblyName.GetAssemblyName(localPath);
			} catch (Exception ex) {
				throw new ZenmeRixAssemblyLoaderException(
					string.Format("Problem getting assembly name for file: \"{0}\"" , path) , ex);
			}
			return GetLoadedAssemblyFile(name);
		}
		#endregion
		#region Exported types info retrieval
		public MetaTypeInfo[] GetExportedTypes(AssemblyInfo info) {
			if (info == null) {
				throw new ArgumentNullException("info");
			}
			AssemblyEntry entry = GetAssemblyByInfo(info);
			if (entry == null) {
				return new MetaTypeInfo[0];
			}
			Type[] types = entry.ExportedTypes;
			return MetaDataHelper.GetTypesInfo(types);
		}
		public MetaTypeInfo[] GetExportedTypes(string assemblyFile) {
			if (assemblyFile == null) {
				throw new ArgumentNullException("assemblyFile");
			}
			AssemblyInfo info = GetLoadedAssemblyFile(assemblyFile);
			AssemblyEntry entry = info == null ? null : GetAssemblyByInfo(info);
			if (entry == null) {
				return new MetaTypeInfo[0];
			}
			Type[] types = entry.ExportedTypes;
			return MetaDataHelper.GetTypesInfo(types);
		}
		public MetaTypeInfo[] GetExportedTypesByFullName(string fullName) {
			AssemblyEntry entry = GetAssemblyByFullName(fullName);
			if (entry == null) {
				return new MetaTypeInfo[0];
			}
			Type[] types = entry.ExportedTypes;
			return MetaDataHelper.GetTypesInfo(types);
		}
		public MetaTypeInfo GetTypeInfo(string assemblyFullName, string fullName, bool throwOnError , bool ignoreCase) {
			if (assemblyFullName == null || assemblyFullName.Length == 0) {
				return null;
			}
			AssemblyEntry entry = GetAssemblyByFullName(assemblyFullName);
			if (entry == null) {
				return null;
			}
			return GetTypeInfo(entry.Assembly, fullName, throwOnError , ignoreCase);
		}
		public MetaTypeInfo GetTypeInfo(Assembly assembly, string fullName, bool throwOnError , bool ignoreCase) {
			if (assembly == null) {
				return null;
			}
			Type type = assembly.GetType(fullName , throwOnError , ignoreCase);
			if (type == null) {
				type = FindNestedType(assembly, fullName, throwOnError , ignoreCase);
				if (type == null) {
					return null;
				}
			}
			if (type.MemberType == MemberTypes.NestedType) {
				// The parent's info is resolved through GetParentTypeForNestedType, which calls
				// back into this method, so each level of nesting resolves its declaring type in
				// turn.
				return new MetaTypeInfo(type , GetParentTypeForNestedType(assembly , type , throwOnError , ignoreCase) , true , true);
			}
			return new MetaTypeInfo(type , true);
		}
		public bool ContainsNamespace(string assemblyFullName, string fullName) {
			AssemblyEntry entry = GetAssemblyByFullName(assemblyFullName);
			if (entry == null) {
				return false;
			}
			return entry.ContainsNamespace(fullName);
		}
		public MetaNamespaceInfo GetNamespaceInfo(string assemblyFullName, string fullName) {
			if (assemblyFullName == null || assemblyFullName.Length == 0) {
				return null;
			}
			AssemblyEntry entry = GetAssemblyByFullName(assemblyFullName);
			if (entry == null) {
				return null;
			}
			return entry.GetNamespaceInfo(fullName);
		}
		[Obsolete("Use GetNamespaceInfo(string assemblyFullName, string fullName) instead" , false) , EditorBrowsable(EditorBrowsableState.Never)]
		public MetaNamespaceInfo GetNamespaceInfo(Assembly assembly, string fullName) {
			if (assembly == null) {
				return null;
			}
			// Unlike the overload that takes a name, this one rescans the assembly's exported
			// types on every call and uses no cached index.
			Type[] types = MetaDataHelper.GetExportedTypes(assembly);
			return MetaDataHelper.GetNamespaceInfo(types, fullName);
		}
		public MetaTypeInfo[] GetNamespaceTypes(string assemblyFullName, string fullName) {
			AssemblyEntry entry = GetAssemblyByFullName(assemblyFullName);
			if (entry == null) {
				return new MetaTypeInfo[0];
			}
			return entry.GetNamespaceTypes(fullName);
		}
		public string [] GetChildNamespaces(string assemblyFullName , string fullName) {
			AssemblyEntry entry = GetAssemblyByFullName(assemblyFullName);
			if (entry == null) {
				return new string[0];
			}
			return entry.GetChildNamespaces(fullName);
		}
		#endregion
		/// <summary>
		/// AppDomainHelper keeps calling this object through its proxy for the domain's whole
		/// lifetime, and an expired lease would break that link.
		/// </summary>
		public override object InitializeLifetimeService() { 
			return null;  // live forever, see remoting docs
		}
		#region Properties
		private Hashtable Assemblies {
			get {
				if (_Assemblies == null) {
					_Assemblies = new Hashtable();
				}
				return _Assemblies;
			}
		}
		#endregion
		#region Read-only properties
		public AssemblyInfo [] LoadedAssemblies {
			get {
				// Reads the domain's full current assembly list, not the registration table, so
				// the result includes assemblies loaded before the events were hooked.
				Assembly[] assemblies = AppDomain.CurrentDomain.GetAssemblies();
				AssemblyInfo[] infos = new AssemblyInfo[assemblies.Length];
				for(int i = 0 ; i<assemblies.Length ; i++) {
					infos[i] = new AssemblyInfo(assemblies[i]);
				}
				return infos;
			}
		}
		public int Count {
			get { 
				Assembly[] assemblies = AppDomain.CurrentDomain.GetAssemblies();
				return assemblies.Length;
			}
		}
		/// <summary>
		/// Each access takes a new snapshot, so an index obtained from Count can fall out of range
		/// or point to another assembly if loads happen in between.
		/// </summary>
		public AssemblyInfo this[int index] {
			get {
				Assembly[] assemblies = AppDomain.CurrentDomain.GetAssemblies();
				return new AssemblyInfo(assemblies[index]);
			}
		}
		#endregion		
	}
	#region Delimiters class
	/// <summary>
	/// FindNestedType inserts NestedTypeDelimiter in place of a dot when it searches for nested
	/// types.
	/// </summary>
	public class MetaDelimiters {
		public const string
			ByRefSuffix         = "&",
			NestedTypeDelimiter = "+",
			NamespaceDelimiter  = ".";
	}
	#endregion
}
