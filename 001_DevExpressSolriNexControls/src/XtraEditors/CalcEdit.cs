/*
 * CalcEdit is a popup editor that exposes its value as a decimal. Value reads EditValue through
 * ConvertToDecimal, which defaults to ToDecimal. It writes the value back through
 * ConvertFromDecimal. When edited text is parsed, ParseEditorValue runs the repository item's
 * parse hook and stores the result through Value, so typed input ends up as a decimal. The
 * calculator popup is a PopupCalcEditForm created on demand, and it is refused while the
 * properties are read-only.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using DevExpress.SolriNex.Controls.Utils;
using DevExpress.SolriNex.Controls.XtraEditors.Popup;
using DevExpress.SolriNex.Controls.XtraEditors.ViewInfo;
using DevExpress.SolriNex.Controls.XtraEditors.Repository;
using DevExpress.SolriNex.Controls.XtraEditors.Controls;
using System.Globalization;

namespace DevExpress.SolriNex.Controls.XtraEditors {
	public class CalcEdit : PopupBaseEdit {
		/// <summary>
		/// One converter serves every instance; the static constructor creates it and ToDecimal
		/// uses it for string input.
		/// </summary>
		static DecimalConverter dConverter;
		public CalcEdit() {}
		static CalcEdit() {
			dConverter = new DecimalConverter();
		}
		[Description("Gets the current editor's class name.")]
		public override string EditorTypeName { get { return "CalcEdit"; } }
		[Category("Properties"), Description("Gets a RepositoryItemCalcEdit object containing properties specific to the CalcEdit editor."), 
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public new RepositoryItemCalcEdit Properties { get { return base.Properties as RepositoryItemCalcEdit; } }
		[Browsable(false), Bindable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override string Text { 
			get { return base.Text;}
			set { base.Text = value; }
		}
		[Description("Gets or sets the editor's decimal value.")] 
		[Category("Appearance")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual decimal Value {
			get { return ConvertToDecimal(EditValue); }
			set { EditValue = ConvertFromDecimal(value); }
		}
		[Browsable(false)]
		public override object EditValue { 
			get { return base.EditValue; }
			set { base.EditValue = value; }
		}
		internal protected static DecimalConverter DConverter { get { return dConverter; } }
		internal protected static string DecimalSeparator { get { return NumberFormatInfo.CurrentInfo.NumberDecimalSeparator; } }
		/// <summary>
		/// A read-only editor never opens the calculator, so the value cannot change through it.
		/// </summary>
		protected override bool CanShowPopup { get { return base.CanShowPopup && !Properties.ReadOnly; } }
		protected override bool IsNeedHideCursorOnPopup { get { return true; } }
		protected override internal bool AllowPopupTabOut { get { return false; } }
		protected override void ParseEditorValue() {
			// If nothing was edited, parsing is skipped and EditValue keeps whatever type it
			// already holds.
			if(!IsModified) return;
			ConvertEditValueEventArgs e = Properties.DoParseEditValue(EditValue);
			// The result goes through Value rather than EditValue, so it is normalized to a
			// decimal and then through ConvertFromDecimal.
			Value = ConvertToDecimal(e.Value);
		}
		protected virtual object ConvertFromDecimal(decimal val) { return val; }
		protected virtual decimal ConvertToDecimal(object val) { return ToDecimal(val); }
		/// <summary>
		/// Null gives 0 and a decimal is returned unchanged. A string is parsed by DecimalConverter
		/// in the current culture, and anything else goes through Convert.ChangeType. Any exception
		/// is swallowed and yields 0, so an int 5 gives 5m and the string "abc" gives 0.
		/// </summary>
		internal protected static decimal ToDecimal(object val) {
			if(val == null) return new decimal(0);
			if(val is decimal) return (decimal)val;
			try {
				if(val is string) return (decimal)DConverter.ConvertFrom(val);
				return (decimal)Convert.ChangeType(val, typeof(decimal));
			} catch {}
			return new decimal(0);
		}
		protected override PopupBaseForm CreatePopupForm() { return new PopupCalcEditForm(this); }
		internal protected PopupCalcEditForm PopupForm {
			get { return base.PopupForm as PopupCalcEditForm; }
		}
	}
}
