/*
 * Each test gets a fresh AppDomainHelper whose second domain has the test assembly's folder as its
 * base; it loads this test assembly there and unloads in Dispose. Queries go through RemoteProxy,
 * an AssemblyLoader, and are checked against the Sample types: exported types and their members, a
 * nested type, and the namespace tree.
 */
using System;
using System.IO;
using System.Linq;
using DevExpress.SolriNex.Proxies;
using Tests.Proxies.Sample;
using Xunit;

namespace Tests.Proxies {
	public class AppDomainHelperTests : IDisposable {
		const string SampleNamespace = "Tests.Proxies.Sample";
		readonly AppDomainHelper helper;
		readonly AssemblyInfo info;

		public AppDomainHelperTests() {
			string file = typeof(Outer).Assembly.Location;
			AppDomainSetup setup = new AppDomainSetup();
			setup.ApplicationBase = Path.GetDirectoryName(file);
			helper = new AppDomainHelper(setup, "ProxiesTests");
			helper.Intialize();
			info = helper.LoadAssemblyFrom(file);
		}
		public void Dispose() {
			// UnloadEndsTheDomain has already unloaded by the time this runs, so this second call
			// must do no harm.
			helper.UnLoadAssemblies();
		}

		[Fact]
		public void LoadsAnAssemblyFileIntoANewDomain() {
			Assert.Equal(typeof(Outer).Assembly.FullName, info.FullName);
			Assert.NotEqual(AppDomain.CurrentDomain, helper.AppDomain);
			Assert.True(helper.RemoteProxy.IsAssemblyLoaded(info.FullName));
		}
		[Fact]
		public void AMissingFileGivesNull() {
			Assert.Null(helper.LoadAssemblyFrom(Path.Combine(Path.GetTempPath(), "no-such-assembly.dll")));
		}
		[Fact]
		public void ListsTheDomainsAssemblies() {
			string[] names = helper.GetLoadedAssemblies().Select(a => a.FullName).ToArray();
			Assert.Contains(info.FullName, names);
			Assert.Contains(typeof(AppDomainHelper).Assembly.FullName, names);
		}
		[Fact]
		public void ReadsExportedTypesWithTheirMembers() {
			// Null entries are filtered out before matching, and Single demands exactly one match.
			MetaTypeInfo outer = helper.RemoteProxy.GetExportedTypes(info).Single(t => t != null && t.FullName == typeof(Outer).FullName);
			Assert.Contains(helper.RemoteProxy.GetExportedTypes(typeof(Outer).Assembly.Location), t => t != null && t.FullName == outer.FullName);
			string[] members = outer.Members.Where(m => m != null).Select(m => m.Name).ToArray();
			Assert.Contains("Count", members);
			Assert.Contains("Title", members);
			Assert.Contains("Swap", members);
			Assert.Contains("Inner", members);
			// The property's get_Title accessor is not listed as a member in its own right.
			Assert.DoesNotContain("get_Title", members);
			Assert.Equal("Object", outer.BaseType.Name);
		}
		[Fact]
		public void FindsANestedTypeByItsDottedFullName() {
			// The lookup uses the dotted name, while reflection's FullName for a nested type uses
			// "+", as in Outer+Inner.
			MetaTypeInfo inner = helper.RemoteProxy.GetTypeInfo(info.FullName, SampleNamespace + ".Outer.Inner", false, false);
			Assert.True(inner.IsNestedType);
			Assert.Equal(typeof(Outer.Inner).FullName, inner.FullName);
			Assert.Equal(typeof(Outer).FullName, inner.ParentType.FullName);
			Assert.Null(helper.RemoteProxy.GetTypeInfo(info.FullName, SampleNamespace + ".Missing", false, false));
		}
		[Fact]
		public void BrowsesNamespaces() {
			AssemblyLoader loader = helper.RemoteProxy;
			Assert.True(loader.ContainsNamespace(info.FullName, SampleNamespace));
			// Sample.Child holds no types of its own, so it is not a namespace of the assembly,
			// yet Child.Deep is listed as Sample's child, skipping the empty level.
			Assert.False(loader.ContainsNamespace(info.FullName, SampleNamespace + ".Child"));
			Assert.Equal(new[] { "Outer" }, loader.GetNamespaceTypes(info.FullName, SampleNamespace).Select(t => t.Name).ToArray());
			Assert.Equal(new[] { SampleNamespace + ".Child.Deep" }, loader.GetChildNamespaces(info.FullName, SampleNamespace));
			MetaNamespaceInfo ns = loader.GetNamespaceInfo(info.FullName, SampleNamespace);
			Assert.IsType<MetaTypeInfo>(ns.Children[0]);
			Assert.Equal(SampleNamespace + ".Child.Deep", ((MetaNamespaceInfo)ns.Children[1]).FullName);
			Assert.Null(loader.GetNamespaceInfo(info.FullName, SampleNamespace + ".Child"));
		}
		[Fact]
		public void UnloadEndsTheDomain() {
			helper.UnLoadAssemblies();
			// After unloading, the proxy is gone, the list is empty and loading gives null rather
			// than throwing.
			Assert.Null(helper.RemoteProxy);
			Assert.Empty(helper.GetLoadedAssemblies());
			Assert.Null(helper.LoadAssemblyFrom(typeof(Outer).Assembly.Location));
		}
	}
}
