/*
 * Date editor whose value is a DateTime and which opens a popup calendar form. Parsing, conversion
 * and the day-cell drawing event all go through its RepositoryItemDateEdit settings.
 */
namespace DevExpress.SolriNex.Controls.XtraEditors {
	using System;
	using System.CodeDom.Compiler;
	using System.Windows.Forms;
	using System.ComponentModel;
	using System.Drawing.Design;
	using DevExpress.SolriNex.Controls.XtraEditors.Popup;
	using DevExpress.SolriNex.Controls.XtraEditors.Calendar;
	using DevExpress.SolriNex.Controls.XtraEditors.Controls;
	using DevExpress.SolriNex.Controls.XtraEditors.Repository;
	using DevExpress.SolriNex.Controls.Utils;
	public class DateEdit : PopupBaseEdit {
		public DateEdit() {
			// Starts at midnight of the current day, with the old and current values equal, then
			// raises the change notification once.
			fOldEditValue = fEditValue = DateTime.Today;
			OnEditValueChanged();
		}
		[Description("Gets the class name of the current editor.")]
		public override string EditorTypeName { get { return "DateEdit"; } }
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[Category("Properties"), Description("Gets settings specific to the date editor.")]
		public RepositoryItemDateEdit Properties { get { return base.Properties as RepositoryItemDateEdit; } }
		protected override PopupBaseForm CreatePopupForm() { return new PopupDateEditForm(this); }
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Description("Gets or sets the date/time value edited within the control.")]
		public DateTime DateTime {
			// With null as the fallback, a value that can't be read as a date under
			// DateOnError.Undo ends as DateTime.MinValue, unless a parse or format handler
			// supplies a date.
			get { return Properties.ConvertToDateTime(EditValue, null); }
			set { EditValue = value; }
		}
		/// <summary>
		/// Returning true makes the designer always write EditValue, whatever the DefaultValue
		/// attribute says.
		/// </summary>
		bool ShouldSerializeEditValue() { return true; }
		[DefaultValue(-1), Description("Gets or sets the editor's value.")]
		public override object EditValue {
			get { return base.EditValue; }
			set {
				base.EditValue = value;
			}
		}
		[Browsable(false)]
		public override string Text {
			get { return base.Text; }
		}
		protected override bool ResetSelectionOnTextChange { get { return false; } }
		protected override void ParseEditorValue() {
			// Only edited values are reparsed, and OldEditValue is the fallback when the text is
			// not a valid date.
			if(IsModified)
				EditValue = Properties.ConvertToObject(EditValue, OldEditValue);
		}
		[Category("Events"), Description("Occurs when drawing day cells in the dropdown calendar.")]
		public event CustomDrawDayNumberCellEventHandler CustomDrawDayNumberCell {
			// Handlers are stored on the repository item, so Assign carries them along with the
			// other settings.
			add { Properties.CustomDrawDayNumberCell += value; }
			remove { Properties.CustomDrawDayNumberCell -= value; }
		}
	}
}
