using System;
using System.Drawing.Design;

namespace DevExpress.SolriNex.Controls.Utils.Editors {
	/// <summary>
	/// The designer's editor of a flags property; the property grid edits the value as text.
	/// </summary>
	public class AttributesEditor : UITypeEditor {
		public override UITypeEditorEditStyle GetEditStyle(System.ComponentModel.ITypeDescriptorContext context) {
			return UITypeEditorEditStyle.None;
		}
	}
}
