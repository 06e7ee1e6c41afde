/*
 * Scans every assembly loaded in the current application domain and passes each type derived from
 * a given base type to the caller's callback. Construction runs the scan at once unless the
 * callback is null. Assemblies whose lowercased simple name appears in a fixed list are skipped.
 */
using System;
using System.Reflection;
using System.ComponentModel.Design;
using System.Globalization;

namespace DevExpress.SolriNex.Controls.Utils.Registrator {
	#region RegistratorHelper
	public class RegistratorHelper {
		#region Fields
		/// <summary>
		/// Matched against lowercased assembly simple names, so entries must stay lowercase to have
		/// any effect.
		/// </summary>
		string[] systemNames = new String[] { 
			"mscorlib", 
			"system.windows.forms", 
			"microsoft.vsdesigner", 
			"system.data", 
			"system.drawing", 
			"system",
            "system.design",
            "envdte",
            "microsoft.visualbasic",
            "office",
            "microsoft.visualstudio",
            "vslangproj",
            "system.xml",
            "devexpress.utils",
            "devexpress.xtragrid",
            "devexpress.xtraeditors",
            "devexpress.data",
            "devexpress.xtranavbar"
        };
		#endregion

		#region RegistratorHelper ctr
		public RegistratorHelper(CheckTypeHandler handler, Type baseType, IDesignerHost designerHost) {
			if (handler == null) return;
			RegisterUserItems(handler, baseType, designerHost);
		}
		#endregion

		#region RegisterUserItems
		/// <summary>
		/// An assembly whose GetTypes throws is skipped silently; any other exception aborts the
		/// whole scan silently, types already passed to the handler stay registered.
		/// </summary>
		protected virtual void RegisterUserItems(CheckTypeHandler handler, Type baseType, IDesignerHost designerHost) {
			try {
				if (designerHost != null) {
					try {
						// Resolving the root component's class may cause its assembly to be loaded
						// before the domain's assemblies are listed. Any failure here is ignored.
						designerHost.GetType(designerHost.RootComponentClassName);
					} catch {;}
				}
				Assembly[] loadedAssemblies = AppDomain.CurrentDomain.GetAssemblies();
				if ((loadedAssemblies == null) || (loadedAssemblies.Length == 0))
					return;

				foreach (Assembly assembly in loadedAssemblies) {
					if (Array.IndexOf(systemNames, assembly.GetName().Name.ToLower(CultureInfo.InvariantCulture)) == -1) {
						Type[] types;
						try { types = assembly.GetTypes(); } catch(ReflectionTypeLoadException) { continue; }
						foreach (Type type in types) {
							// A null base type passes every type. IsSubclassOf is false for the
							// base type itself, so it is never passed.
							if ((baseType == null) || type.IsSubclassOf(baseType))
								handler(type);
						}
					}
				}
			}
			catch {;}
		}
		#endregion
	}
	#endregion
}
