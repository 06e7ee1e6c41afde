/*
 * View info for CalcEdit that stores the edit value exactly as given, with no conversion, and
 * raises OnEditValueChanged on every set.
 */
using DevExpress.SolriNex.Controls.Utils;
using System.Windows.Forms;
using DevExpress.SolriNex.Controls.XtraEditors.Controls;
using DevExpress.SolriNex.Controls.Utils.Drawing;
using DevExpress.SolriNex.Controls.XtraEditors.Repository;
using DevExpress.SolriNex.Controls.XtraEditors.Popup;

namespace DevExpress.SolriNex.Controls.XtraEditors.ViewInfo {
	public class CalcEditViewInfo : PopupBaseEditViewInfo {
		public CalcEditViewInfo(RepositoryItem item) : base(item) {}
		public override object EditValue { 
			get { return fEditValue; }
			set {
				// The value is not compared with the old one, so the notification fires even when
				// the same value is set again.
				fEditValue = value;
				OnEditValueChanged();
			}
		}
	}
}
