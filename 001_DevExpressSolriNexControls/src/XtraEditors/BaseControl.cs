using System;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.SolriNex.Controls.Utils;
using DevExpress.SolriNex.Controls.Utils.Drawing;
using DevExpress.SolriNex.Controls.XtraEditors.Drawing;
using DevExpress.SolriNex.Controls.XtraEditors.ViewInfo;

namespace DevExpress.SolriNex.Controls.XtraEditors {
	public enum InplaceType { Standalone, Grid }
	/// <summary>
	/// The base of the library's controls: the tooltip a ToolTipController shows over it, and the
	/// paint pass (OnPaint calculates the view info and hands it to the painter; the mouse
	/// repaints when the state changes).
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
		protected virtual BaseControlViewInfo ViewInfoCore { get { return null; } }
		protected virtual BaseControlPainter PainterCore { get { return null; } }
		public virtual void LayoutChanged() {
			Invalidate();
		}
		/// <summary>
		/// The painter fills the background itself unless its style lets the parent show through.
		/// </summary>
		protected virtual bool AllowPaintBackground { get { return ViewInfoCore.PaintStyle.BackColor.A != 255; } }
		protected override void OnPaintBackground(PaintEventArgs e) {
			if(AllowPaintBackground) base.OnPaintBackground(e);
		}
		protected override void OnEnabledChanged(EventArgs e) {
			base.OnEnabledChanged(e);
			LayoutChanged();
		}
		protected void UpdateViewInfoState() {
			if(ViewInfoCore.UpdateState()) Invalidate();
		}
		protected override void OnPaint(PaintEventArgs e) {
			using(GraphicsCache cache = new GraphicsCache(e.Graphics)) {
				ViewInfoCore.CalcViewInfo(e.Graphics, ClientRectangle);
				PainterCore.Draw(new ControlGraphicsInfoArgs(ViewInfoCore, cache, ClientRectangle));
			}
			base.OnPaint(e);
		}
		protected override void OnMouseMove(MouseEventArgs e) {
			base.OnMouseMove(e);
			UpdateViewInfoState();
		}
		protected override void Dispose(bool disposing) {
			if(disposing) ToolTipController = null;
			base.Dispose(disposing);
		}
	}
}
