using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using DevExpress.SolriNex.Controls.Utils.Drawing;

namespace DevExpress.SolriNex.Controls.Utils {
	/// <summary>
	/// The appearance of a docking window: a ViewStyle without a name.
	/// </summary>
	public class AppearanceObject : ViewStyle {
		public AppearanceObject() : base(string.Empty) { }
		/// <summary>
		/// A set BackColor2 gives a gradient along GradientMode over the bounds.
		/// </summary>
		public Brush GetBackBrush(GraphicsCache cache, Rectangle bounds) {
			if(BackColor2.IsEmpty || bounds.Width <= 0 || bounds.Height <= 0) return new SolidBrush(BackColor);
			return new LinearGradientBrush(bounds, BackColor, BackColor2, GradientMode);
		}
	}
}
