using System;
using System.Collections;
using System.ComponentModel;
using DevExpress.SolriNex.Controls.Utils;
using DevExpress.SolriNex.Controls.XtraEditors.Controls;
using DevExpress.SolriNex.Controls.XtraEditors.ListControls;

namespace DevExpress.SolriNex.Controls.XtraEditors.Repository {
	public delegate void GetNotInListValueEventHandler(object sender, GetNotInListValueEventArgs e);
	public delegate void ProcessNewValueEventHandler(object sender, ProcessNewValueEventArgs e);
	/// <summary>
	/// Settings of a look-up editor: the rows of DataSource, shown in the popup by Columns (the
	/// DisplayMember alone without any); the edit value is a row's ValueMember, the text its
	/// DisplayMember. GetNotInListValue gives the values of columns the rows do not hold;
	/// ProcessNewValue is offered a typed text that matches no row.
	/// </summary>
	public class RepositoryItemLookUpEdit : RepositoryItemPopupBase {
		static readonly object getNotInListValue = new object(), processNewValue = new object();
		LookUpListDataAdapter dataAdapter;
		LookUpDataFilter filter;
		ArrayList columns;
		string displayMember, valueMember;
		SearchMode searchMode;
		bool caseSensitiveSearch;
		int dropDownRows;
		public RepositoryItemLookUpEdit() {
			dataAdapter = new LookUpListDataAdapter(this);
			filter = new LookUpDataFilter(this);
			columns = new ArrayList();
			displayMember = valueMember = string.Empty;
			searchMode = SearchMode.AutoFilter;
			dropDownRows = 7;
		}
		public override void Assign(RepositoryItem item) {
			RepositoryItemLookUpEdit source = item as RepositoryItemLookUpEdit;
			BeginUpdate();
			try {
				base.Assign(item);
				if(source == null) return;
				DataSource = source.DataSource;
				displayMember = source.DisplayMember;
				valueMember = source.ValueMember;
				searchMode = source.SearchMode;
				caseSensitiveSearch = source.CaseSensitiveSearch;
				dropDownRows = source.DropDownRows;
				columns.Clear();
				columns.AddRange(source.Columns);
			} finally {
				EndUpdate();
			}
		}
		[Browsable(false)]
		public override string EditorTypeName { get { return "LookUpEdit"; } }
		[DefaultValue(null), AttributeProvider(typeof(IListSource))]
		public object DataSource {
			get { return dataAdapter.DataSource; }
			set {
				dataAdapter.DataSource = value;
				OnPropertiesChanged();
			}
		}
		[DefaultValue("")]
		public string DisplayMember {
			get { return displayMember; }
			set {
				displayMember = value == null ? string.Empty : value;
				OnPropertiesChanged();
			}
		}
		[DefaultValue("")]
		public string ValueMember {
			get { return valueMember; }
			set {
				valueMember = value == null ? string.Empty : value;
				OnPropertiesChanged();
			}
		}
		/// <summary>
		/// The columns of the popup (LookUpColumnInfo).
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ArrayList Columns { get { return columns; } }
		[DefaultValue(SearchMode.AutoFilter)]
		public SearchMode SearchMode { get { return searchMode; } set { searchMode = value; } }
		[DefaultValue(false)]
		public bool CaseSensitiveSearch { get { return caseSensitiveSearch; } set { caseSensitiveSearch = value; } }
		/// <summary>
		/// The rows the popup shows at once.
		/// </summary>
		[DefaultValue(7)]
		public int DropDownRows { get { return dropDownRows; } set { dropDownRows = Math.Max(1, value); } }
		[Browsable(false)]
		public LookUpListDataAdapter DataAdapter { get { return dataAdapter; } }
		/// <summary>
		/// The records the popup shows, narrowed by the typed prefix in AutoFilter mode.
		/// </summary>
		[Browsable(false)]
		public ILookUpDataFilter Filter { get { return filter; } }
		protected internal FormatInfo ActiveFormat { get { return DisplayFormat; } }
		protected internal string GetValueDisplayText(FormatInfo format, object value) {
			return format.GetDisplayText(value);
		}
		/// <summary>
		/// The record whose DisplayMember text starts with text (equals it when exact); -1 if none.
		/// </summary>
		public int FindRecordByText(string text, bool exact) {
			StringComparison comparison = CaseSensitiveSearch ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase;
			for(int i = 0; i < DataAdapter.ItemCount; i ++) {
				string display = GetValueDisplayText(ActiveFormat, DataAdapter.GetValueAtIndex(DisplayMember, i));
				if(exact ? string.Equals(display, text, comparison) : display.StartsWith(text, comparison)) return i;
			}
			return -1;
		}
		/// <summary>
		/// The DisplayMember text of the row whose ValueMember is the value; a value in no row shows
		/// as itself.
		/// </summary>
		protected internal override string GetDisplayText(FormatInfo format, object editValue) {
			int index = IsNullValue(editValue) ? -1 : DataAdapter.FindValueIndex(ValueMember, editValue);
			if(index < 0) return base.GetDisplayText(format, editValue);
			return GetValueDisplayText(format, DataAdapter.GetValueAtIndex(DisplayMember, index));
		}
		public event GetNotInListValueEventHandler GetNotInListValue {
			add { Events.AddHandler(getNotInListValue, value); }
			remove { Events.RemoveHandler(getNotInListValue, value); }
		}
		public event ProcessNewValueEventHandler ProcessNewValue {
			add { Events.AddHandler(processNewValue, value); }
			remove { Events.RemoveHandler(processNewValue, value); }
		}
		protected internal bool CanRaiseGetNotInListValue { get { return Events[getNotInListValue] != null; } }
		protected internal void RaiseGetNotInListValue(GetNotInListValueEventArgs e) {
			GetNotInListValueEventHandler handler = (GetNotInListValueEventHandler)Events[getNotInListValue];
			if(handler != null) handler(GetEventSender(), e);
		}
		protected internal void RaiseProcessNewValue(ProcessNewValueEventArgs e) {
			ProcessNewValueEventHandler handler = (ProcessNewValueEventHandler)Events[processNewValue];
			if(handler != null) handler(GetEventSender(), e);
		}
	}
}
