/*
 * ListBoxItemCollection is driven through the Items subclass, which exposes the protected sort and
 * item-size cache. Ascending order puts DBNull first and descending is its exact reverse, values
 * of mixed types still sort without losing items, sorting clears measured sizes, and AddRange
 * raises a single Reset while storing ListBoxItem objects as their values.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.SolriNex.Controls.XtraEditors.Controls;
using Xunit;

namespace Tests.EditorUtilities {
	public class ListBoxItemCollectionTests {
		// Sort and the size cache are for the list box; a subclass reaches them.
		class Items : ListBoxItemCollection {
			public void SortBy(SortOrder order) { Sort(order); }
			public Size SizeAt(int index) { return GetItemSize(index); }
			/// <summary>
			/// Stores a fixed 10×10 size so the test can see whether sorting clears it.
			/// </summary>
			public void Measure(int index) { SetItemSize(index, new Size(10, 10)); }
		}
		class Item : ListBoxItem {
			public Item(object value) : base(value) { }
		}

		[Fact]
		public void SortsAscendingWithDBNullFirstAndDescendingReversed() {
			Items items = new Items();
			items.AddRange(new object[] { 3, 1, DBNull.Value, 2 });

			items.SortBy(SortOrder.Ascending);
			Assert.Equal(new object[] { DBNull.Value, 1, 2, 3 }, items.Cast<object>());

			items.SortBy(SortOrder.Descending);
			Assert.Equal(new object[] { 3, 2, 1, DBNull.Value }, items.Cast<object>());
		}

		[Fact]
		public void ValuesThatCannotBeComparedDoNotBreakTheSort() {
			Items items = new Items();
			// Strings and an int cannot all be compared; the test only requires that none of them
			// is lost.
			items.AddRange(new object[] { "b", 2, "a" });
			items.SortBy(SortOrder.Ascending);
			Assert.Equal(3, items.Count);
		}

		[Fact]
		public void SortingForgetsMeasuredSizes() {
			Items items = new Items();
			items.AddRange(new object[] { "b", "a" });
			items.Measure(0);
			items.SortBy(SortOrder.Ascending);
			Assert.Equal(Size.Empty, items.SizeAt(0));
		}

		[Fact]
		public void AddRangeSendsOneResetAndItemsAreStoredAsTheirValues() {
			Items items = new Items();
			List<ListChangedType> changes = new List<ListChangedType>();
			items.ListChanged += delegate(object sender, ListChangedEventArgs e) { changes.Add(e.ListChangedType); };
			items.AddRange(new object[] { new Item("x"), "y" });
			Assert.Equal(ListChangedType.Reset, Assert.Single(changes));
			// Item("x") is kept as its value "x", not as the wrapper.
			Assert.Equal("x", items[0]);
		}
	}
}
