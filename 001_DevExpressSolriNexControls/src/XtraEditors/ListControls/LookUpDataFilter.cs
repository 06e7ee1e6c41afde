/*
 * Narrows a lookup's rows to those whose display text begins with a typed prefix, when the search
 * mode is AutoFilter. Setting FilterPrefix rebuilds a list of matching record indexes and then
 * raises CollectionChanged. It either scans every item or, when the new prefix extends the old
 * one, filters the previous matches. RowCount and GetRecordIndex map visible rows onto data
 * records through that list, or one to one when it is null.
 */
namespace DevExpress.SolriNex.Controls.XtraEditors.ListControls {
	using System;
	using System.Collections;
	using DevExpress.SolriNex.Controls.XtraEditors.Controls;
	using DevExpress.SolriNex.Controls.XtraEditors.Repository;

	public class LookUpDataFilter : ILookUpDataFilter {
		/// <summary>
		/// Keeps the display text already lowered when search ignores case, so later narrowing
		/// compares without reading the data again.
		/// </summary>
		protected class RecordIndexInfo {
			public string DisplayText;
			public int RecordIndex;
			internal RecordIndexInfo(string displayText, int recordIndex) {
				this.DisplayText = displayText;
				this.RecordIndex = recordIndex;
			}
		}
		private ArrayList indexes;
		private string filterPrefix;
		private RepositoryItemLookUpEdit properties;
		public LookUpDataFilter(RepositoryItemLookUpEdit properties) {
			this.properties = properties;
			indexes = null;
			filterPrefix = string.Empty;
		}
		private void RebuildRecordIndexes(string beginWith) {
			// Clearing the list here makes rows map straight to records again; the event fires
			// only in AutoFilter mode.
			if (Properties.SearchMode != SearchMode.AutoFilter || beginWith == string.Empty) {
				filterPrefix = string.Empty;
				Indexes = null;
				if (Properties.SearchMode == SearchMode.AutoFilter)
					RaiseCollectionChanged();
				return;
			}
			if (!Properties.CaseSensitiveSearch)
				beginWith = beginWith.ToLower();
			// Example: old prefix "ab" and new "abc" reuse the previous matches, while new "ax"
			// scans all items. An empty old prefix always forces a full scan.
			if (beginWith.StartsWith(FilterPrefix) && FilterPrefix != string.Empty)
				PartialRebuild(beginWith);
			else
				FullRebuild(beginWith);

			filterPrefix = beginWith;
			RaiseCollectionChanged();
		}
		protected virtual void FullRebuild(string beginning) {
			if (Indexes == null) Indexes = new ArrayList();
			Indexes.Clear();
			for (int i = 0; i < Properties.DataAdapter.ItemCount; i++) {
				string displayText = Properties.GetValueDisplayText(Properties.ActiveFormat, Properties.DataAdapter.GetValueAtIndex(Properties.DisplayMember, i));
				if (!Properties.CaseSensitiveSearch)
					displayText = displayText.ToLower();
				if (displayText.StartsWith(beginning)) 
					Indexes.Add(new RecordIndexInfo(displayText, i));
			}
		}
		protected virtual void PartialRebuild(string beginning) {
			ArrayList newIndexes = new ArrayList();
			if (Indexes != null)
				for (int i = 0; i < Indexes.Count; i++) {
					RecordIndexInfo info = (RecordIndexInfo)Indexes[i];
					if(info.DisplayText.StartsWith(beginning))
						newIndexes.Add(info);
				}
			Indexes = newIndexes;		
		}
		protected virtual void RaiseCollectionChanged() {
			if (CollectionChanged != null) CollectionChanged(this, EventArgs.Empty);
		}
		protected ArrayList Indexes {
			get { return indexes; }
			set { indexes = value; }
		}
		protected RepositoryItemLookUpEdit Properties { get { return properties; } }
		public virtual int GetRecordIndex(int rowIndex) {
			int res = rowIndex;
			// Rows outside the filtered range, and any row when no filter is active, are returned
			// unchanged as record indexes.
			if (Indexes != null && rowIndex > -1 && rowIndex < Indexes.Count)
				res = ((RecordIndexInfo)indexes[rowIndex]).RecordIndex;
			return res;
		}
		public virtual string FilterPrefix {
			get { return filterPrefix; }
			set {
				if (value == null) value = string.Empty;
				if (FilterPrefix == value) return;
				RebuildRecordIndexes(value);
			}
		}
		public virtual int RowCount {
			get { return (Indexes == null) ? Properties.DataAdapter.ItemCount : Indexes.Count; }
		}
		public event EventHandler CollectionChanged;
	}
}
