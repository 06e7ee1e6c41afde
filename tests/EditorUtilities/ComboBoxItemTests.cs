/*
 * A ComboBoxItem calls OnChanged only when its Value is set to something new; CountingItem
 * overrides OnChanged to count the calls.
 */
using DevExpress.SolriNex.Controls.XtraEditors.Controls;
using Xunit;

namespace Tests.EditorUtilities {
	public class ComboBoxItemTests {
		class CountingItem : ComboBoxItem {
			public int Changes;
			public CountingItem(object value) : base(value) { }
			protected override void OnChanged() { Changes++; }
		}

		[Fact]
		public void OnlyANewValueReportsAChange() {
			object first = new object();
			CountingItem item = new CountingItem(first);
			// This is the same instance the constructor was given, so no change is reported.
			item.Value = first;
			Assert.Equal(0, item.Changes);
			item.Value = "other";
			Assert.Equal(1, item.Changes);
			Assert.Equal("other", item.Value);
		}
	}
}
