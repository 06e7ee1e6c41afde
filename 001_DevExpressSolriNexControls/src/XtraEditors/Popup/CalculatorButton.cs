/*
 * A calculator key button that never takes focus, records its key type, text color and pushed
 * state, and draws through CalculatorButtonViewInfo.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.SolriNex.Controls.Utils;
using DevExpress.SolriNex.Controls.XtraEditors.Repository;
using DevExpress.SolriNex.Controls.XtraEditors.Controls;

namespace DevExpress.SolriNex.Controls.XtraEditors.Popup {
	[ToolboxItem(false)]
	public class CalculatorButton : SimpleButton {
		bool pushed;
		CalcButtonType buttonType;
		Color textColor;
		public CalculatorButton() {
			pushed = false;
			buttonType = CalcButtonType.None;
			// Neither tabbing nor a mouse press gives this button focus.
			TabStop = FocusOnMouseDown = false;
			// The text color starts from the style's foreground color.
			textColor = Style.ForeColor;
		}
		public virtual bool Pushed { 
			get { return pushed; } 
			set {
				// Layout is redone only on an actual change, so setting the same state again does
				// no work.
				if(Pushed == value) return;
				pushed = value;
				LayoutChanged();
			}
		}
		public CalcButtonType ButtonType { 
			get { return buttonType; } 
			set { buttonType = value; } 
		}
		public Color TextColor {
			get { return textColor; }
			set { textColor = value; }
		}
		protected override ViewInfo.BaseStyleControlViewInfo CreateViewInfo() {
			return new CalculatorButtonViewInfo(this);
		}
	}
}
