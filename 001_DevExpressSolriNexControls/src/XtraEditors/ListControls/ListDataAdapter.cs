/*
 * Wraps a data source as an IList so that callers can find, read and write field values by row
 * index and field name. Setting DataSource resolves the list (a DataTable through its DefaultView,
 * any IListSource through GetList). It also moves the ListChanged forwarding to the new list when
 * that list is an IBindingList, and then raises DataSourceChanged. Field access tries a matching
 * property descriptor first, then unbound data that subclasses may supply, and then the row object
 * itself. A MarshalByValueComponent source that gets disposed is dropped, and Dispose clears the
 * source the same way.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;

namespace DevExpress.SolriNex.Controls.XtraEditors.ListControls {
	public class ListDataAdapter : IDisposable {
		IList list;
		object dataSource;
		ListChangedEventHandler listChanged;
		EventHandler dataSourceChanged;
		public event ListChangedEventHandler ListChanged {
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add { listChanged += value; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove { listChanged -= value; }
		}
		public event EventHandler DataSourceChanged {
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add { dataSourceChanged += value; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove { dataSourceChanged -= value; }
		}
		public ListDataAdapter() {
			list = null;
			dataSource = null;
		}
		public virtual void Dispose() {
			DataSource = null;
		}
		public int FindValueIndex(string propName, object value) { return FindValueIndex(propName, value, 0); }
		/// <summary>
		/// Returns the first index at or after indexFrom whose field value equals value, or -1 if
		/// there is none; a negative indexFrom starts at 0. For example, with row Ids 5, 7, 7 and
		/// indexFrom 2, searching for 7 returns 2.
		/// </summary>
		public virtual int FindValueIndex(string propName, object value, int indexFrom) {
			if(ItemCount == 0) return -1;
			if(indexFrom < 0) indexFrom = 0;
			PropertyDescriptor descr = GetPropertyDescriptor(propName);
			if(descr != null) {
				for(int i = indexFrom; i < ItemCount; i++) {
					object current = List[i];
					// ObjectsEqual lets a null value match only null.
					if(ObjectsEqual(value, descr.GetValue(current))) return i;
				}
			} else
				if(UnboundDataExists) {
					for(int i = indexFrom; i < ItemCount; i++) {
						object current = GetUnboundData(propName,i);
						if(ObjectsEqual(value, current)) return i;
					}
				} else {
					// With no matching property and no unbound data, the row object itself is
					// compared, as for a list of plain values.
					for(int i = indexFrom; i < ItemCount; i++) {
						object current = List[i];
						if(ObjectsEqual(value, current)) return i;
					}
				}
			return -1;
		}
		public virtual object GetValueAtIndex(string fieldName, int index) {
			// An out-of-range index returns Null, which is DBNull.Value for a DataView list and
			// null otherwise.
			if(index < 0 || index > ItemCount - 1) return Null;
			object row = List[index];
			PropertyDescriptor descr = GetPropertyDescriptor(fieldName);
			if(descr != null) return descr.GetValue(row);
			else {
				if(UnboundDataExists)
					return GetUnboundData(fieldName, index);
				else return row;
			}
		}
		public virtual void SetValueAtIndex(string fieldName, int index, object value) {
			if(index < 0 || index > ItemCount - 1) return;
			PropertyDescriptor descr = GetPropertyDescriptor(fieldName);
			if(descr != null) {
				object row = List[index];
				// The write is bracketed by BeginEdit and EndEdit on rows that support editing,
				// and EndEdit runs even when the write fails.
				IEditableObject editable = row as IEditableObject;
				if(editable != null) editable.BeginEdit();
				try {
					try {
						// DataRowView rows are written through their column indexer; any exception
						// from the write is swallowed, so the method returns without reporting it.
						if(row is DataRowView) ((DataRowView)row)[fieldName] = value;
						else descr.SetValue(row, value);
					} catch { }
				} finally {
					if(editable != null) editable.EndEdit();
				}
			} else {
				if(UnboundDataExists) {
					SetUnboundData(fieldName, index, value);
				} else List[index] = value;
			}
		}
		public virtual object GetDataSourceRowAtIndex(int index) {
			if(List == null || index < 0 || index > List.Count - 1) return null;
			return List[index];
		}
		public PropertyDescriptorCollection PropertyCollection {
			get {
				// An ITypedList reports its own item properties. Otherwise the first row's
				// properties stand for every row, so an empty list or a row type with no
				// properties yields null.
				if(List is ITypedList) return (List as ITypedList).GetItemProperties(null);
				else {
					if(ItemCount > 0) {
						PropertyDescriptorCollection props = TypeDescriptor.GetProperties(List[0]);
						if(props == null || props.Count == 0) return null;
						return props;
					} else return null;
				}
			}
		}
		public PropertyDescriptor GetPropertyDescriptor(string propName) {
			PropertyDescriptorCollection props = PropertyCollection;
			if(props == null) return null;
			for(int n = 0; n < props.Count; n++) {
				PropertyDescriptor pd = props[n];
				// Names are compared case-sensitively, and the first match wins.
				if(pd.Name == propName) return pd;
			}
			return null;
		}
		public Type GetFieldType(string propName) {
			PropertyDescriptor pd = GetPropertyDescriptor(propName);
			if (pd != null) return pd.PropertyType;
			return typeof(object);
		}
		public bool PropertyIsInList(string propName) {
			return GetPropertyDescriptor(propName) != null;
		}
		public bool IsHiddenColumn(string propName) {
			// Only DataView lists can report hidden columns; a column that is missing or not
			// mapped as Hidden gives false.
			if(List is DataView && (List as DataView).Table.Columns[propName] != null) 
				if((List as DataView).Table.Columns[propName].ColumnMapping == MappingType.Hidden)
					return true;
			return false;
		}
		/// <summary>
		/// DataTable and DataView sources both go through the view's IListSource.GetList; other
		/// sources must be an IListSource or an IList, or the result is null.
		/// </summary>
		public static IList GetList(object dataSource) { 
			if(dataSource == null) return null;
			DataView view = null;
			if(dataSource is DataView) view =  dataSource as DataView;
			else if(dataSource is DataTable) view = ((DataTable)dataSource).DefaultView;
			if(view != null) dataSource = view;
			if(dataSource is IListSource) return ((IListSource)dataSource).GetList();
			return dataSource as IList;
		}
		static bool ObjectsEqual(object x, object y) {
			if (x == null) return (y == null);
			return x.Equals(y);
		}
		public object Null { get { if (List is DataView) return DBNull.Value; return null; } }
		public int ItemCount { get { return List == null ? 0 : List.Count; } }
		public IList List { get { return list; } }
		public virtual object DataSource {
			get { return dataSource; }
			set {
				// Assigning the same instance again does nothing, so no event is raised.
				if(DataSource == value) return;
				// The old component's Disposed handler is removed first, so disposing a replaced
				// source no longer clears this adapter.
				if(DataSource is MarshalByValueComponent) ((MarshalByValueComponent)DataSource).Disposed -= new EventHandler(OnDataSourceDisposed);
				dataSource = value;
				if(DataSource is MarshalByValueComponent) ((MarshalByValueComponent)DataSource).Disposed += new EventHandler(OnDataSourceDisposed);
				SetList(GetList(DataSource));
				OnDataSourceChanged();
			}
		}
		/// <summary>
		/// Subclasses override these three members together to supply values for fields that are
		/// not properties of the rows.
		/// </summary>
		protected virtual bool UnboundDataExists { get { return false; } }
		protected virtual object GetUnboundData(string propName, int index) { return null; }
		protected virtual void SetUnboundData(string propName, int index, object value) { }
		void SetList(IList newList) {
			// The handler is removed from the old list before it is added to the new one, so only
			// the current list's changes are forwarded.
			if(List is IBindingList) ((IBindingList)List).ListChanged -= new ListChangedEventHandler(OnListChanged);
			if(newList is IBindingList) ((IBindingList)newList).ListChanged += new ListChangedEventHandler(OnListChanged);
			list = newList;
		}
		void OnDataSourceDisposed(object sender, EventArgs e) {
			DataSource = null;
		}
		protected virtual void OnDataSourceChanged() {
			if(dataSourceChanged != null) dataSourceChanged(this, EventArgs.Empty);
		}
		protected virtual void OnListChanged(object sender, ListChangedEventArgs e) {
			// The original sender is passed through, so handlers see the list that changed rather
			// than the adapter.
			if(listChanged != null) listChanged(sender, e);
		}
	}
}
