/*
 * Carries a field name and record index to handlers, which may set Value to supply the data for
 * that cell; Value stays null until a handler assigns it.
 */
namespace DevExpress.SolriNex.Controls.XtraEditors.Controls {
	using System;

	public class GetNotInListValueEventArgs : EventArgs {
		private string fieldName;
		private int recordIndex;
		private object fValue;
		public GetNotInListValueEventArgs(string fieldName, int recordIndex) {
			this.fieldName = fieldName;
			this.recordIndex = recordIndex;
			fValue = null;
		}
		public string FieldName { get { return fieldName; } }
		public int RecordIndex { get { return recordIndex; } }
		public object Value {
			get { return fValue; }
			set { fValue = value; }
		}
	}
}
