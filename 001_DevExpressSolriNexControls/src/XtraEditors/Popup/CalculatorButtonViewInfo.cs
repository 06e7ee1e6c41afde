/*
 * Makes a calculator button look pressed while its owner reports Pushed. It adds this one rule on
 * top of the simple button's state logic and inherits everything else.
 */
using System.Windows.Forms;
using DevExpress.SolriNex.Controls.XtraEditors.ViewInfo;
using DevExpress.SolriNex.Controls.Utils;
using DevExpress.SolriNex.Controls.Utils.Drawing;
using DevExpress.SolriNex.Controls.XtraEditors.Drawing;
using DevExpress.SolriNex.Controls.XtraEditors.Controls;

namespace DevExpress.SolriNex.Controls.XtraEditors.Popup {
	public class CalculatorButtonViewInfo : SimpleButtonViewInfo {
		public CalculatorButtonViewInfo(CalculatorButton owner) : base(owner) {}
		public new CalculatorButton OwnerControl { get { return base.OwnerControl as CalculatorButton; } }
		protected override void UpdateButtonState(DevExpress.SolriNex.Controls.XtraEditors.Drawing.EditorButtonObjectInfoArgs buttonInfo) {
			base.UpdateButtonState(buttonInfo);
			// A disabled button keeps its disabled look even while pushed.
			if(State != ObjectState.Disabled && OwnerControl.Pushed)
				buttonInfo.State = ObjectState.Pressed;
		}
	}
}
