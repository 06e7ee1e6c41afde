using System;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.SolriNex.Controls.XtraEditors.Controls;
using DevExpress.SolriNex.Controls.XtraEditors.Repository;

namespace DevExpress.SolriNex.Controls.XtraEditors {
	/// <summary>
	/// A spin editor of the time, shown through the item's TimeMask. Up and Down, and the spin
	/// buttons, step the hours, minutes, seconds or AM/PM under the caret; typed text becomes the
	/// time on Enter or when the editor is validated.
	/// </summary>
	[ToolboxItem(true)]
	public class TimeEdit : ButtonEdit {
		public TimeEdit() {
			UpdateMaskBoxDisplayText();
		}
		protected override void InitializeDefault() {
			fOldEditValue = fEditValue = DateTime.Today;
		}
		public override string EditorTypeName { get { return "TimeEdit"; } }
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content), Category("Properties")]
		public new RepositoryItemTimeEdit Properties { get { return base.Properties as RepositoryItemTimeEdit; } }
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public DateTime Time {
			get { return Properties.ConvertToTime(EditValue, null); }
			set { EditValue = value; }
		}
		/// <summary>
		/// The text typed becomes a time; text that is no time gives the time from before the typing
		/// back.
		/// </summary>
		protected void ParseEditorValue() {
			object value = Properties.ConvertToObject(EditValue, OldEditValue);
			EditValue = value is DateTime || value == null ? value : OldEditValue;
			UpdateMaskBoxDisplayText();
		}
		protected override bool ResetSelectionOnTextChange { get { return false; } }
		/// <summary>
		/// A new format shows at once.
		/// </summary>
		protected internal override void OnPropertiesChanged() {
			base.OnPropertiesChanged();
			UpdateMaskBoxDisplayText();
		}
		protected override void OnValidating(CancelEventArgs e) {
			ParseEditorValue();
			base.OnValidating(e);
		}
		/// <summary>
		/// Steps the part of the time under the caret; the caret stays where it was.
		/// </summary>
		public void Step(int delta) {
			if(Properties.ReadOnly) return;
			int caret = SelectionStart;
			ParseEditorValue();
			DateTime time = EditValue is DateTime ? (DateTime)EditValue : Properties.NullTime;
			IsModified = true;
			EditValue = Properties.TimeMask.Step(time, caret, delta);
		}
		protected override void OnEditorKeyDown(KeyEventArgs e) {
			base.OnEditorKeyDown(e);
			if(e.Handled) return;
			if(e.KeyData == Keys.Up || e.KeyData == Keys.Down) Step(e.KeyData == Keys.Up ? 1 : -1);
			else if(e.KeyData == Keys.Enter) ParseEditorValue();
			else return;
			e.Handled = true;
		}
		protected override bool IsInputKey(Keys keyData) {
			return keyData == Keys.Up || keyData == Keys.Down || base.IsInputKey(keyData);
		}
		protected override void OnClickButton(EditorButton button) {
			base.OnClickButton(button);
			if(button.Kind == ButtonPredefines.SpinUp || button.Kind == ButtonPredefines.SpinDown) Step(button.Kind == ButtonPredefines.SpinUp ? 1 : -1);
		}
	}
}
