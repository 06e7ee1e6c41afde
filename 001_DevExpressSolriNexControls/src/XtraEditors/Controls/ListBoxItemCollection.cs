/*
 * Keeps the items of a list box and reports each change through a ListChanged event. ListBoxItem
 * wrappers are unwrapped to their Value before they are stored, so the inner list holds plain
 * values. The CollectionBase hooks turn each insert, remove, set and clear into a
 * ListChangedEventArgs. A BeginUpdate/EndUpdate pair holds these events back and then sends one
 * Reset. A per-index size cache is dropped whenever the index-to-item mapping may have moved. Sort
 * reorders the inner list in place with a comparer that puts null and DBNull first.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

namespace DevExpress.SolriNex.Controls.XtraEditors.Controls {
	[ListBindable(false)]
	public class ListBoxItemCollection : CollectionBase {
		/// <summary>
		/// Compares the stored values, unwrapping any ListBoxItem first, and reverses the sign for
		/// descending order. With SortOrder.None every pair compares equal, so the sort leaves no
		/// order it can be relied on.
		/// </summary>
		class ListItemComparer : IComparer {
			private SortOrder sortOrder;
			private ListBoxItemCollection collection;
			public ListItemComparer(SortOrder sortOrder, ListBoxItemCollection collection) {
				this.sortOrder = sortOrder;
				this.collection = collection;
			}
			#region IComparer Members
			int IComparer.Compare(object x, object y) {
				if (sortOrder == SortOrder.None) return 0;
				x = collection.ExtractValue(x);
				y = collection.ExtractValue(y);
				if (sortOrder == SortOrder.Ascending) return InternalCompare(x, y);
				return -InternalCompare(x,y);
			}
			#endregion
			/// <summary>
			/// Null and DBNull sort before every other value. Values that Comparer.Default cannot
			/// compare, for example a string against an int, throw, and the exception is swallowed
			/// so the pair counts as equal.
			/// </summary>
			private int InternalCompare(object x, object y) {
				if (x == y) return 0;
				if (x == null || x is System.DBNull) {
					return -1;
				}
				else if (y == null || y is System.DBNull) {
					return 1;
				}
				int result = 0;
				try {
					result = System.Collections.Comparer.Default.Compare(x, y);
				}
				catch{}
				return result;
			}
		}
		#region packaging 
		private ListChangedEventHandler fListChanged;
		/// <summary>
		/// Nesting depth of BeginUpdate calls. While it is above zero, OnListChanged drops events
		/// instead of queuing them.
		/// </summary>
		private int lockUpdate;
		/// <summary>
		/// Maps an item index to its cached Size. Entries are only valid while no insert, remove or
		/// sort has shifted the indices.
		/// </summary>
		private Hashtable itemSizes;
		[DescriptionAttribute("Gets or sets an item at the specified position within the collection.")]
		public object this[int index]  {
			get {return List[index]; }
			set {List[index] = ExtractItem(value); }
		}
		public event ListChangedEventHandler ListChanged {
			add {fListChanged += value;}
			remove {fListChanged -= value;}
		}
		#endregion
		public ListBoxItemCollection() : base() {
			lockUpdate = 0;
			itemSizes = new Hashtable();
		}
		/// <summary>
		/// A null array is ignored. The loop sits inside one update lock, so listeners get a single
		/// Reset instead of one ItemAdded per element, and the finally block keeps the lock from
		/// leaking if Add throws.
		/// </summary>
		public void AddRange(object[] items) {
			if (items == null) return;
			BeginUpdate();
			try {
				for (int i = 0; i < items.Length; i++) {
					Add(items[i]);
				}
			}
			finally {
				EndUpdate();
			}
		}
		public void Add(object item) {
			List.Add(ExtractItem(item));
		}
		public void Insert(int index, object item) {
			List.Insert(index, ExtractItem(item));
		}
		public virtual void Remove(object item) { 
			List.Remove(ExtractItem(item)); 
		}
		public virtual int IndexOf(object item) {
			return List.IndexOf(item);
		}
		public virtual void BeginUpdate() {
			lockUpdate ++;
		}
		public virtual void EndUpdate() {
			// Only the call that brings the counter back to zero raises Reset. For example, with
			// BeginUpdate called twice, the first EndUpdate is silent and the second one notifies.
			if (--lockUpdate == 0) OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1, -1));
		}
		protected virtual object ExtractItem(object item) {
			return ExtractValue(item);
		}
		protected virtual object ExtractValue(object item) {
			if (item is ListBoxItem) return (item as ListBoxItem).Value;
			return item;
		}
		protected override void OnInsertComplete(int index, object value) {
			Attach(value);
			OnListChanged(new ListChangedEventArgs(ListChangedType.ItemAdded, index, -1));
		}
		protected override void OnRemoveComplete(int index, object value) {
			Detach(value);
			OnListChanged(new ListChangedEventArgs(ListChangedType.ItemDeleted, index, -1));
		}
		protected override void OnClear() {
			foreach(object item in this) {
				Detach(item);
			}
		}
		protected override void OnSetComplete(int index, object oldValue, object newValue) {
			Detach(oldValue);
			Attach(newValue);
			OnListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, index, -1));
		}
		protected override void OnClearComplete() {
			OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1, -1));
		}
		protected virtual void OnItemChanged(object sender, EventArgs e) {
			OnListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, IndexOf(sender as ListBoxItem), -1));
		}
		/// <summary>
		/// Any change except ItemChanged can shift indices, so the whole size cache is cleared.
		/// ItemChanged evicts only the entry for e.NewIndex. Nothing is touched while locked, which
		/// is safe because the final Reset clears the cache anyway.
		/// </summary>
		protected virtual void OnListChanged(ListChangedEventArgs e) {
			if (lockUpdate != 0) return;
			if (e.ListChangedType != ListChangedType.ItemChanged) ClearItemsSize();
			else if (itemSizes.ContainsKey(e.NewIndex))
				itemSizes.Remove(e.NewIndex);
			if (fListChanged != null) fListChanged(this, e);
		}
		protected virtual void Attach(object item) {}
		protected virtual void Detach(object item) {}
		/// <summary>
		/// InnerList bypasses the CollectionBase set hooks, so sorting raises no ListChanged event.
		/// It only clears the cached sizes.
		/// </summary>
		protected internal virtual void Sort(SortOrder sortOrder) {
			InnerList.Sort(new ListItemComparer(sortOrder, this));
			ClearItemsSize();
		}
		/// <summary>
		/// A cache miss returns Size.Empty, so callers must treat an empty size as not yet
		/// measured.
		/// </summary>
		protected internal Size GetItemSize(int index) {
			if (itemSizes.ContainsKey(index))
				return (Size)itemSizes[index];
			return Size.Empty;
		}
		protected internal void SetItemSize(int index, Size value) {
			itemSizes[index] = value;
		}
		protected internal void ClearItemsSize() {
			itemSizes.Clear();
		}
	}
	public class ListBoxItem {
		protected internal event EventHandler ItemChanged;
		protected object fValue;
		/// <summary>
		/// The constructor is protected, so only derived classes can create items.
		/// </summary>
		protected ListBoxItem(object value) : base() {
			fValue = value; 
		}
		[DescriptionAttribute("Gets or sets the item's value."), TypeConverter(typeof(System.ComponentModel.StringConverter))]
		public virtual object Value{get{ return fValue;} set{ 
				// The operator on object compares references. Two separately boxed equal numbers
				// therefore count as a change and raise ItemChanged.
				if (Value != value) {
					fValue = value;
					Changed();
				}
			}}
		public override string ToString() {
			// A null or DBNull value falls back to object.ToString, which yields the type name.
			if (Value == null || Value == DBNull.Value) return base.ToString();
			return Value.ToString();
		}
		protected virtual void Changed() {
			if (ItemChanged != null) ItemChanged(this, EventArgs.Empty);
		}
	}
}
