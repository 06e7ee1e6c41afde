using System;
using DevExpress.SolriNex.Controls.Utils.Drawing;
using DevExpress.SolriNex.Controls.XtraBars.Styles;
using DevExpress.SolriNex.Controls.XtraBars.ViewInfo;

namespace DevExpress.SolriNex.Controls.XtraBars.Painters {
	/// <summary>
	/// Draws a bar control from its view info, for one paint style.
	/// </summary>
	public class CustomPainter {
		BarManagerPaintStyle paintStyle;
		public CustomPainter(BarManagerPaintStyle paintStyle) {
			this.paintStyle = paintStyle;
		}
		public BarManagerPaintStyle PaintStyle { get { return paintStyle; } }
		public virtual void Draw(GraphicsInfoArgs e, CustomViewInfo info, object sourceInfo) { }
	}
}
