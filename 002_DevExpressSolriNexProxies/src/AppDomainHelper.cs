/*
 * Creates a separate application domain, places an AssemblyLoader inside it, and forwards assembly
 * queries to that loader across the domain boundary, so loaded assemblies are released by
 * unloading the whole domain. The constructor only stores the setup and name; Intialize must run
 * first, and until then the queries return null or an empty array.
 */
namespace DevExpress.SolriNex.Proxies {
	using System;
	using System.Reflection;
	using System.Threading;
	using DevExpress.SolriNex.Diagnostics.Internal;

	public sealed class AppDomainHelper {
		private const string
			STR_AssemblyLoader = "AssemblyLoader";
		#region Privates Fields
		private string _DomainName;
		private AppDomainSetup _Setup;
		private AppDomain _AppDomain;
		private AssemblyLoader _RemoteProxy;
		#endregion

		public AppDomainHelper(AppDomainSetup setup, string domainName) {
			if (setup == null) {
				throw new ArgumentNullException("setup");
			}
			if (domainName == null) {
				throw new ArgumentNullException("domainName");
			}
			_Setup = setup;
			_DomainName = domainName;
		}
		#region Methods
		#region Core domain manipulation
		private void InitializeAppDomain() {
			_AppDomain = AppDomain.CreateDomain(DomainName, null, Setup);
			// Load the remote proxy assembly loader in the domain
			_RemoteProxy = LoadRemoteProxy(_AppDomain);
		}
		private AssemblyLoader LoadRemoteProxy(AppDomain appDomain) {
			if (appDomain == null) {
				throw new ArgumentNullException("appDomain");
			}
			// The type name is the assembly's simple name plus STR_AssemblyLoader, so an assembly
			// named DevExpress.SolriNex.Proxies gives DevExpress.SolriNex.Proxies.AssemblyLoader;
			// it resolves only while namespace and assembly name match.
			return (AssemblyLoader)appDomain.CreateInstanceFromAndUnwrap(ProxiesAssembly.Location, RemoteProxyName);
		}
		private void UnloadAppDomainWorker(object appDomain) {
			AppDomain.Unload((AppDomain)appDomain);
			// A domain created by Intialize in the meantime stays.
			Interlocked.CompareExchange(ref _AppDomain, null, (AppDomain)appDomain);
		}
		#endregion
		#region Public interface
		public void Intialize() {
			InitializeAppDomain();
		}
		public AssemblyInfo LoadAssemblyFrom(string assemblyFile) {
			if (!IsAppDomainValid) {
				return null;
			}
			try {
				return RemoteProxy.LoadFrom(assemblyFile);
			} catch(ZenmeRixAssemblyLoaderException ex) {
				Log.SendException(ex);
				return null;
			}
		}
		public AssemblyInfo[] GetLoadedAssemblies() {
			if (!IsAppDomainValid) {
				return new AssemblyInfo[0];
			}
			try {
				return RemoteProxy.LoadedAssemblies;
			}catch (ZenmeRixAssemblyLoaderException ex) {
				Log.SendException(ex);
				return new AssemblyInfo[0];
			}
		}		
		public void UnLoadAssemblies() {
			if (!IsAppDomainValid) {
				return;
			}
			// CleanUp runs while the proxy still reaches the domain; nulling _RemoteProxy then
			// makes IsAppDomainValid false at once, so later queries return empty results before
			// the unload finishes.
			_RemoteProxy.CleanUp();
			_RemoteProxy = null;
			// AppDomain.Unload blocks until the domain's threads stop, so it runs on its own
			// thread and this call returns immediately.
			ParameterizedThreadStart ts = new ParameterizedThreadStart(UnloadAppDomainWorker);
			Thread thread = new Thread(ts);
			thread.Start(_AppDomain);
		}
		#endregion
		#endregion
		#region Properties
		#region Infrastructure
		private AppDomainSetup Setup {
			get {
				return _Setup;
			}
		}
		#endregion
		#region Remote proxy info properties
		private Assembly ProxiesAssembly {
			get {
				return Assembly.GetExecutingAssembly();
			}
		}
		private AssemblyName ProxiesAssemblyName {
			get {
				return ProxiesAssembly.GetName();
			}
		}
		private string RemoteProxyName {
			get {
				return string.Format("{0}.{1}" , ProxiesAssemblyName.Name , STR_AssemblyLoader);
			}
		}
		#endregion
		private bool IsAppDomainValid {
			get {
				return RemoteProxy != null && _AppDomain != null && !_AppDomain.IsFinalizingForUnload();
			}
		}
		public string DomainName {
			get {
				return _DomainName;
			}
		}
		public AppDomain AppDomain {
			get {
				return _AppDomain;
			}
		}
		public AssemblyLoader RemoteProxy { 
			get { 
				return _RemoteProxy; 
			} 
		}
		#endregion		
	}
}
