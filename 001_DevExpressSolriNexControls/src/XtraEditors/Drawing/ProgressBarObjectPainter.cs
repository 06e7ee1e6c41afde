/*
 * Holds the values a progress bar is drawn from and paints it in one pass.
 * ProgressBarObjectInfoArgs carries the percent, colours, style and direction, and
 * ProgressBarObjectPainter.DrawObject reads them to fill the background and then the proportional
 * bar, solid or in blocks.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using DevExpress.SolriNex.Controls.Utils.Drawing;
using DevExpress.SolriNex.Controls.XtraEditors.Controls;

namespace DevExpress.SolriNex.Controls.XtraEditors.Drawing {
	public class ProgressBarObjectInfoArgs : ObjectInfoArgs {
		float percent;
		Color backColor, startColor, endColor;
		ProgressViewStyle viewStyle;
		ProgressKind kind;
		/// <summary>
		/// A fraction of the inner rectangle, not a number out of 100: DrawObject multiplies the
		/// size by it, so 0.42 of a 100-pixel width fills 42 pixels.
		/// </summary>
		public float Percent { get { return percent; } set { percent = value; } }
		public Color BackColor { get { return backColor; } set { backColor = value; } }
		public Color StartColor { get { return startColor; } set { startColor = value; } }
		public Color EndColor { get { return endColor; } set { endColor = value; } }
		public ProgressViewStyle ViewStyle { get { return viewStyle; } set { viewStyle = value; } }
		public ProgressKind Kind { get { return kind; } set { kind = value; } }
	}
	/// <summary>
	/// Fills the bounds with BackColor, then Percent of them, left to right or bottom to top, with
	/// a gradient from StartColor to EndColor; Broken cuts the fill into blocks.
	/// </summary>
	public class ProgressBarObjectPainter : ObjectPainter {
		public override void DrawObject(ObjectInfoArgs e) {
			ProgressBarObjectInfoArgs pi = (ProgressBarObjectInfoArgs)e;
			using(Brush back = new SolidBrush(pi.BackColor)) e.Graphics.FillRectangle(back, e.Bounds);
			// The one-pixel inset keeps the bar inside the background's edge. Bounds too small to
			// inset, or a zero or negative Percent, leave only the background.
			Rectangle r = Rectangle.Inflate(e.Bounds, -1, -1);
			if(r.Width <= 0 || r.Height <= 0 || pi.Percent <= 0) return;
			bool vertical = pi.Kind == ProgressKind.Vertical;
			Rectangle fill = r;
			if(vertical) {
				fill.Height = (int)Math.Round(r.Height * pi.Percent);
				// A vertical bar grows upward from the bottom edge of the inner rectangle.
				fill.Y = r.Bottom - fill.Height;
			} else fill.Width = (int)Math.Round(r.Width * pi.Percent);
			if(fill.Width <= 0 || fill.Height <= 0) return;
			// The gradient spans the whole inner rectangle rather than the fill, so a given pixel
			// keeps its colour as the bar grows.
			using(Brush brush = new LinearGradientBrush(r, pi.StartColor, pi.EndColor, vertical ? LinearGradientMode.Vertical : LinearGradientMode.Horizontal)) {
				if(pi.ViewStyle == ProgressViewStyle.Solid) {
					e.Graphics.FillRectangle(brush, fill);
					return;
				}
				// Each block is two thirds of the bar's thickness, at least 4 pixels, with a
				// 2-pixel gap. For example, a 15-pixel-high horizontal bar with a 30-pixel fill
				// gets blocks at 0, 12 and 24, and Intersect clips the last one to 6 pixels.
				int block = Math.Max(4, (vertical ? r.Width : r.Height) * 2 / 3), gap = 2;
				for(int p = 0; p < (vertical ? fill.Height : fill.Width); p += block + gap) {
					// Vertical blocks are stacked upward from the bottom of the fill.
					Rectangle b = vertical ? new Rectangle(fill.X, fill.Bottom - p - block, fill.Width, block) : new Rectangle(fill.X + p, fill.Y, block, fill.Height);
					e.Graphics.FillRectangle(brush, Rectangle.Intersect(b, fill));
				}
			}
		}
	}
}
