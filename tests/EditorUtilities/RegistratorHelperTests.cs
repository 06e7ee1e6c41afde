/*
 * RegistratorHelper scans loaded assemblies: with a base type it reports subclasses at any depth
 * but not the base itself, and with null it reports every user type but none from the system
 * libraries.
 */
using System;
using System.Collections.Generic;
using DevExpress.SolriNex.Controls.Utils.Registrator;
using Xunit;

namespace Tests.EditorUtilities {
	public class RegistratorHelperTests {
		public class PlugInBase { }
		public class PlugIn : PlugInBase { }
		public class DerivedPlugIn : PlugIn { }

		static List<Type> Scan(Type baseType) {
			List<Type> found = new List<Type>();
			// Constructing the helper does the scan, passing each type it finds to the delegate.
			new RegistratorHelper(delegate(Type type) { found.Add(type); }, baseType, null);
			return found;
		}

		[Fact]
		public void ScanFindsSubclassesInLoadedUserAssemblies() {
			List<Type> found = Scan(typeof(PlugInBase));
			Assert.Contains(typeof(PlugIn), found);
			Assert.Contains(typeof(DerivedPlugIn), found);
			Assert.DoesNotContain(typeof(PlugInBase), found);
		}

		[Fact]
		public void ScanWithoutBaseTypeTakesEveryUserTypeButNoSystemOne() {
			List<Type> found = Scan(null);
			Assert.Contains(typeof(PlugInBase), found);
			Assert.DoesNotContain(typeof(string), found);
			Assert.DoesNotContain(typeof(System.Windows.Forms.Form), found);
		}
	}
}
