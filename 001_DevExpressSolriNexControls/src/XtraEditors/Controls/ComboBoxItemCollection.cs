using System;
using System.Collections;
using System.ComponentModel;
namespace DevExpress.SolriNex.Controls.XtraEditors.Controls {
	/// <summary>
	/// Provides the storage of items for the combo box editors.
	/// </summary>
	[ListBindable(false)]
	public class ComboBoxItemCollection : CollectionBase {
		int lockUpdate;
		/// <summary>
		/// Caches item-to-position lookups for IndexOf. Every change that shifts positions must
		/// update or clear it.
		/// </summary>
		Hashtable indexes;
		DevExpress.SolriNex.Controls.XtraEditors.Repository.RepositoryItemComboBox properties;
		/// <summary>
		/// Actives whenever the collection undergoes any further data-modifying changes to the collection
		/// items themselves.
		/// </summary>
		public event CollectionChangeEventHandler CollectionChanged;
		public ComboBoxItemCollection(DevExpress.SolriNex.Controls.XtraEditors.Repository.RepositoryItemComboBox properties) : base() {
			this.properties = properties;
			this.indexes = new Hashtable();
			this.lockUpdate = 0;
		}
		protected virtual DevExpress.SolriNex.Controls.XtraEditors.Repository.RepositoryItemComboBox Properties { get { return properties; } }
		/// <summary>
		/// Replaces the contents. A null collection is ignored. Only one Refresh event is raised,
		/// at the end.
		/// </summary>
		public virtual void Assign(ComboBoxItemCollection collection) {
			if(collection == null) return;
			BeginUpdate();
			try {
				// base.Clear also empties Indexes through OnClearComplete. Its event is suppressed
				// by the lock.
				base.Clear();
				for(int i = 0; i < collection.Count; i++) {
					Add(this.CloneItem(collection[i]));
				}
			}
			finally {
				EndUpdate();
			}
		}
		public virtual string GetItemDescription(object item) {
			if(item == null || item == DBNull.Value) return "";
			return item.ToString();
		}
		/// <summary>
		/// Gets or sets an item at the specified position.
		/// </summary>
		[Description("Gets or sets an item at the specified position.")]
		public object this[int index] {
			get { return List[index]; }
			set {
				// ComboBoxItem wrappers are stored as their Value.
				object item = ExtractItem(value);
				if(!CanAddItem(item)) return;
				List[index] = item;
			}
		}
		protected virtual Hashtable Indexes { get { return indexes; } }
		protected virtual object CloneItem(object item) {
			return item;
		}
		protected virtual object ExtractItem(object item) {
			if(item is ComboBoxItem) return (item as ComboBoxItem).Value;
			return item;
		}
		public virtual void BeginUpdate() {
			++lockUpdate;
		}
		public virtual void EndUpdate() {
			// Nested calls are counted. Only the outermost EndUpdate raises the single Refresh
			// event.
			if(--lockUpdate == 0) RaiseCollectionChanged(new CollectionChangeEventArgs(CollectionChangeAction.Refresh, null));
		}
		public virtual int Add(object item) {
			item = ExtractItem(item);
			if(!CanAddItem(item)) return -1;
			return List.Add(item);
		}
		public virtual void AddRange(object[] items) {
			BeginUpdate();
			try {
				foreach(object i in items) {
					Add(i);
				}
			}
			finally {
				EndUpdate();
			}
		}
		public virtual void Remove(object item) {
			List.Remove(item);
		}
		public virtual void Insert(int index, object item) {
			item = ExtractItem(item);
			if(!CanAddItem(item)) return;
			List.Insert(index, item);
		}
		/// <summary>
		/// Null is never cached, so null lookups always fall back to a linear search.
		/// </summary>
		public virtual int IndexOf(object item) {
			if(item != null && Indexes.Contains(item))
				return (int)Indexes[item];
			int res = List.IndexOf(item);
			if(item != null && res > -1) Indexes[item] = res;
			return res;
		}
		public virtual bool Contains(object item) {
			return IndexOf(item) != -1;
		}
		protected virtual bool CanAddItem(object item) {
			return true;
		}
		protected override void OnSetComplete(int index, object oldValue, object newValue) {
			if(oldValue != null) Indexes.Remove(oldValue);
			// The new value may stand earlier too, so its position is looked up anew.
			if(newValue != null) Indexes.Remove(newValue);
			RaiseCollectionChanged(new CollectionChangeEventArgs(CollectionChangeAction.Refresh, newValue));
		}
		protected override void OnInsertComplete(int index, object item) {
			// An insert at the end shifts nothing; the item may stand earlier too, so only its entry
			// is dropped. An insert elsewhere shifts later positions, so the whole cache is dropped.
			if(index != Count - 1)
				Indexes.Clear();
			else
				if(item != null) Indexes.Remove(item);
			 RaiseCollectionChanged(new CollectionChangeEventArgs(CollectionChangeAction.Add, item));
		}
		protected override void OnRemoveComplete(int index, object item) {
			// Count is already reduced here, so index == Count means the last item was removed.
			// Otherwise positions shifted and the cache is dropped.
			if(index != Count)
				Indexes.Clear();
			else
				if(item != null) Indexes.Remove(item);
			RaiseCollectionChanged(new CollectionChangeEventArgs(CollectionChangeAction.Remove, item));
		}
		protected override void OnClearComplete() {
			Indexes.Clear();
			RaiseCollectionChanged(new CollectionChangeEventArgs(CollectionChangeAction.Refresh, null));
		}
		protected bool IsLockUpdate { get { return lockUpdate != 0; } } 
		protected virtual void RaiseCollectionChanged(CollectionChangeEventArgs e) {
			// While locked, events are dropped rather than queued. The Refresh raised by EndUpdate
			// stands in for them.
			if(IsLockUpdate) return;
			if(CollectionChanged != null) CollectionChanged(this, e);
		}
	}
}
