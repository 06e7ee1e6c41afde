using System;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.SolriNex.Controls.Utils;

namespace DevExpress.SolriNex.Controls.XtraEditors {
	public enum InplaceType { Standalone, Grid }
	/// <summary>
	/// The base of the library's controls: the tooltip a ToolTipController shows over it.
	/// </summary>
	[ToolboxItem(false)]
	public class BaseControl : Control {
		string toolTip;
		ToolTipController toolTipController;
		ToolTipIconType toolTipIconType;
		public BaseControl() {
			toolTip = string.Empty;
			toolTipIconType = ToolTipIconType.None;
		}
		[DefaultValue(""), Localizable(true), Category("ToolTip")]
		public string ToolTip {
			get { return toolTip; }
			set { toolTip = value == null ? string.Empty : value; }
		}
		[DefaultValue(null), Category("ToolTip")]
		public ToolTipController ToolTipController {
			get { return toolTipController; }
			set {
				if(toolTipController == value) return;
				if(toolTipController != null) toolTipController.RemoveClientControl(this);
				toolTipController = value;
				if(toolTipController != null) toolTipController.AddClientControl(this);
			}
		}
		[DefaultValue(ToolTipIconType.None), Category("ToolTip")]
		public ToolTipIconType ToolTipIconType {
			get { return toolTipIconType; }
			set { toolTipIconType = value; }
		}
		protected override void Dispose(bool disposing) {
			if(disposing) ToolTipController = null;
			base.Dispose(disposing);
		}
	}
}
