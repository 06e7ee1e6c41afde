/*
 * Calls MetaDataHelper's static methods directly on types in this domain, using the Sample types
 * as known content.
 */
using System;
using DevExpress.SolriNex.Proxies;
using Tests.Proxies.Sample;
using Xunit;

namespace Tests.Proxies {
	public class MetaDataHelperTests {
		[Fact]
		public void ByRefParameterTypesLoseTheirSuffix() {
			MetaTypeInfo byRef = new MetaTypeInfo(typeof(Outer).GetMethod("Swap").GetParameters()[0].ParameterType, false);
			Assert.True(MetaDataHelper.IsByRefType(byRef));
			// Swap's ref int parameter has the type System.Int32&; the & is dropped, while an
			// array type keeps its [].
			Assert.Equal("System.Int32", MetaDataHelper.GetUnderlyingTypeName(byRef));
			Assert.Equal("System.Int32[]", MetaDataHelper.GetUnderlyingTypeName(new MetaTypeInfo(typeof(int[]), false)));
		}
		[Fact]
		public void NestedTypesAreLeftOutOfTheirNamespace() {
			Type[] types = { typeof(Outer), typeof(Outer.Inner) };
			Assert.True(MetaDataHelper.IsNestedType(typeof(Outer.Inner)));
			Assert.Single(MetaDataHelper.GetNamespaceTypes(types, "Tests.Proxies.Sample"));
		}
		[Fact]
		public void ChildNamespacesAreThoseStrictlyBelow() {
			// SampleSibling shares "Tests.Proxies.Sample" as a text prefix but does not lie below
			// it, and the null entry is passed over. Child.Deep is reported, not Child.
			Type[] types = { typeof(Outer), typeof(Tests.Proxies.Sample.Child.Deep.Leaf), typeof(Tests.Proxies.SampleSibling.Other), null };
			Assert.Equal(new[] { "Tests.Proxies.Sample.Child.Deep" }, MetaDataHelper.GetChildNamespaces(types, "Tests.Proxies.Sample"));
			Assert.Empty(MetaDataHelper.GetChildNamespaces(types, "Tests.Proxies.Sample.Child.Deep"));
		}
	}
}
