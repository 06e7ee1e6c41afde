/*
 * Holds one arbitrary value for a combo box item and calls the overridable OnChanged hook when
 * Value is replaced.
 */
namespace DevExpress.SolriNex.Controls.XtraEditors.Controls {
	using DevExpress.SolriNex.Controls.Utils;
	using DevExpress.SolriNex.Controls.Utils.Editors;
	using System.ComponentModel;
	using System.Drawing.Design;
	public class ComboBoxItem {
		private object fValue;
		public ComboBoxItem() : this(null) { }
		public ComboBoxItem(object val) {
			fValue = val;
		}
		[
  DefaultValue(null),
		TypeConverter(typeof(ObjectEditorTypeConverter)),
		Editor("DevExpress.SolriNex.Controls.Utils.Editors.UIObjectEditor, DevExpress.SolriNex.Controls", typeof(UITypeEditor)),
		Description("Gets or sets the value associated with the current item.")
		]
		public virtual object Value {
			get { return fValue; }
			set { 
				// Objects compare by reference here, so assigning a separately boxed equal number
				// still counts as a change and calls OnChanged.
				if (Value == value) return;
				fValue = value;
				OnChanged();
			}
		}
		protected virtual void OnChanged() { }
	}
}
