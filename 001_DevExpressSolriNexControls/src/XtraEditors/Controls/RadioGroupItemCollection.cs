/*
 * Holds the value and description pairs of a radio group and reports each add, remove and clear
 * through CollectionChanged. Assign copies another collection item by item while a counter holds
 * the events back, so listeners get one Refresh rather than a clear notice followed by one Add per
 * item.
 */
using System;
using System.Collections;
using System.ComponentModel;

namespace DevExpress.SolriNex.Controls.XtraEditors.Controls {
	public class RadioGroupItem {
		object val;
		string description;
		public RadioGroupItem() : this(null, string.Empty) { }
		public RadioGroupItem(object val, string description) {
			this.val = val;
			this.description = description;
		}
		public object Value { get { return val; } set { val = value; } }
		public string Description { get { return description; } set { description = value; } }
	}
	/// <summary>
	/// Every add, remove or clear raises CollectionChanged; Assign raises it once.
	/// </summary>
	public class RadioGroupItemCollection : CollectionBase {
		/// <summary>
		/// Depth of running Assign calls; while it is above zero, RaiseCollectionChanged drops
		/// every event. The finally block puts it back even when a copy throws.
		/// </summary>
		int lockUpdate;
		public event CollectionChangeEventHandler CollectionChanged;
		public RadioGroupItem this[int index] { get { return (RadioGroupItem)List[index]; } }
		public int Add(RadioGroupItem item) { return List.Add(item); }
		public void Assign(RadioGroupItemCollection source) {
			lockUpdate ++;
			try {
				Clear();
				// Each copy is a new RadioGroupItem, so later setting Value or Description on a
				// source item does not change this collection.
				foreach(RadioGroupItem item in source) Add(new RadioGroupItem(item.Value, item.Description));
			} finally {
				lockUpdate --;
			}
			// Raised only once the counter is back at its outer level, so when Assign runs inside
			// another Assign only the outermost call reaches listeners.
			RaiseCollectionChanged(new CollectionChangeEventArgs(CollectionChangeAction.Refresh, null));
		}
		protected override void OnInsertComplete(int index, object value) {
			RaiseCollectionChanged(new CollectionChangeEventArgs(CollectionChangeAction.Add, value));
		}
		protected override void OnRemoveComplete(int index, object value) {
			RaiseCollectionChanged(new CollectionChangeEventArgs(CollectionChangeAction.Remove, value));
		}
		protected override void OnClearComplete() {
			RaiseCollectionChanged(new CollectionChangeEventArgs(CollectionChangeAction.Refresh, null));
		}
		protected virtual void RaiseCollectionChanged(CollectionChangeEventArgs e) {
			if(lockUpdate == 0 && CollectionChanged != null) CollectionChanged(this, e);
		}
	}
}
