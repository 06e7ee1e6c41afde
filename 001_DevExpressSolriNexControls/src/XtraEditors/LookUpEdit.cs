using System;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.SolriNex.Controls.XtraEditors.Controls;
using DevExpress.SolriNex.Controls.XtraEditors.Popup;
using DevExpress.SolriNex.Controls.XtraEditors.Repository;

namespace DevExpress.SolriNex.Controls.XtraEditors {
	/// <summary>
	/// An editor whose value is chosen from the rows of Properties.DataSource: EditValue is the
	/// row's ValueMember, the box shows its DisplayMember. Typed text completes to the first row it
	/// starts (AutoFilter also opens the popup on the rows it starts); a text that matches no row
	/// is offered to ProcessNewValue on Enter or validation, and is dropped unless a handler adds
	/// such a row.
	/// </summary>
	[ToolboxItem(true)]
	public class LookUpEdit : PopupBaseEdit {
		string autoSearchText = string.Empty;
		bool filtering;
		public override string EditorTypeName { get { return "LookUpEdit"; } }
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content), Category("Properties")]
		public new RepositoryItemLookUpEdit Properties { get { return base.Properties as RepositoryItemLookUpEdit; } }
		/// <summary>
		/// A value that is not of the ValueMember's type is refused; text changed in the box (a
		/// deletion, a paste) waits as the typed text for Enter or validation.
		/// </summary>
		public override object EditValue {
			get { return base.EditValue; }
			set {
				Type type = Properties.DataAdapter.GetFieldType(Properties.ValueMember);
				if(!Properties.IsNullValue(value) && type != typeof(object) && !type.IsInstanceOfType(value)) {
					if(IsModified && value is string && MaskBox.EditValue == (string)value) {
						autoSearchText = (string)value;
						return;
					}
					throw new InvalidLookUpEditValueTypeException(value.GetType(), type);
				}
				base.EditValue = value;
			}
		}
		/// <summary>
		/// The text typed since the value was last set.
		/// </summary>
		protected internal string AutoSearchText { get { return autoSearchText; } }
		protected override PopupBaseForm CreatePopupForm() { return new PopupLookUpEditForm(this); }
		protected override bool CanShowPopup { get { return base.CanShowPopup && Properties.DataSource != null; } }
		protected override void OnEditValueChanged() {
			autoSearchText = string.Empty;
			base.OnEditValueChanged();
		}
		protected override void OnEditorKeyPress(KeyPressEventArgs e) {
			if(IsPopupOpen) PopupForm.ProcessKeyPress(e);
			if(e.Handled || Properties.ReadOnly || e.KeyChar != '\b' && char.IsControl(e.KeyChar)) return;
			string text = Text.Substring(0, Math.Min(SelectionStart, Text.Length));
			if(e.KeyChar == '\b') text = text.Length == 0 ? text : text.Substring(0, text.Length - 1);
			else text += e.KeyChar;
			Search(text);
			e.Handled = true;
		}
		/// <summary>
		/// Completes text from the first row it starts, or shows it as typed; AutoFilter narrows the
		/// popup to the rows it starts.
		/// </summary>
		void Search(string text) {
			if(Properties.SearchMode == SearchMode.AutoFilter) {
				Properties.Filter.FilterPrefix = text;
				if(!IsPopupOpen && text.Length > 0) {
					filtering = true;
					try { ShowPopup(); } finally { filtering = false; }
				}
				if(IsPopupOpen) ((PopupLookUpEditForm)PopupForm).OnFilterChanged();
			}
			int record = text.Length == 0 ? -1 : Properties.FindRecordByText(text, false);
			if(record >= 0) EditValue = Properties.DataAdapter.GetValueAtIndex(Properties.ValueMember, record);
			else MaskBox.SetEditValue(text, text, true);
			autoSearchText = text;
			SelectionStart = text.Length;
			SelectionLength = Math.Max(0, Text.Length - text.Length);
		}
		/// <summary>
		/// The text in the box (typed or completed) chooses its row; one that matches no row is
		/// offered to ProcessNewValue: a handler that adds the row and sets Handled makes it the
		/// value, else the text goes back to the value's.
		/// </summary>
		protected override void ParseEditorValue() {
			if(filtering || autoSearchText.Length == 0) return;
			string text = Text;
			int record = Properties.FindRecordByText(text, true);
			if(record < 0) {
				ProcessNewValueEventArgs e = new ProcessNewValueEventArgs(text);
				Properties.RaiseProcessNewValue(e);
				if(e.Handled) record = Properties.FindRecordByText(e.DisplayValue == null ? text : e.DisplayValue.ToString(), true);
			}
			autoSearchText = string.Empty;
			if(record >= 0) EditValue = Properties.DataAdapter.GetValueAtIndex(Properties.ValueMember, record);
			UpdateMaskBoxDisplayText();
		}
		protected override void OnEditorKeyDown(KeyEventArgs e) {
			if(!IsPopupOpen && e.KeyData == Keys.Enter) {
				ParseEditorValue();
				e.Handled = true;
				return;
			}
			base.OnEditorKeyDown(e);
		}
		/// <summary>
		/// A row chosen in the popup is the value; without one the typed text is parsed.
		/// </summary>
		protected override void OnPopupFormValueChanged() {
			if(((PopupLookUpEditForm)PopupForm).SelectedRecord < 0) ParseEditorValue();
			else base.OnPopupFormValueChanged();
		}
		protected override void OnPopupClosed(PopupCloseMode closeMode) {
			autoSearchText = string.Empty;
			Properties.Filter.FilterPrefix = string.Empty;
			base.OnPopupClosed(closeMode);
		}
	}
}
