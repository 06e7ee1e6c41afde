using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.SolriNex.Controls.LookAndFeel;
using DevExpress.SolriNex.Controls.XtraEditors.Controls;

namespace DevExpress.SolriNex.Controls.Utils.Drawing {
	public class BorderObjectInfoArgs : ObjectInfoArgs {
		ViewStyle style, backStyle;
		public BorderObjectInfoArgs(GraphicsCache cache, Rectangle bounds, ViewStyle style) : this(cache, bounds, style, null, ObjectState.Normal) { }
		public BorderObjectInfoArgs(GraphicsCache cache, Rectangle bounds, ViewStyle style, ViewStyle backStyle, ObjectState state) : base(cache, bounds, state) {
			this.style = style;
			this.backStyle = backStyle;
		}
		public ViewStyle Style { get { return style; } }
		public ViewStyle BackStyle { get { return backStyle; } }
		/// <summary>
		/// The style's BorderColor, or the given colour when it has none.
		/// </summary>
		public Color GetBorderColor(Color defaultColor) {
			return style == null || style.BorderColor.IsEmpty ? defaultColor : style.BorderColor;
		}
	}
	/// <summary>
	/// A frame BorderWidth pixels wide drawn inside the bounds.
	/// </summary>
	public class BorderPainter : ObjectPainter {
		public virtual int BorderWidth { get { return 1; } }
		public Rectangle GetObjectClientRectangle(ObjectInfoArgs e) {
			Rectangle r = e.Bounds;
			r.Inflate(-BorderWidth, -BorderWidth);
			return r;
		}
		public Rectangle CalcBoundsByClientRectangle(ObjectInfoArgs e) {
			Rectangle r = e.Bounds;
			r.Inflate(BorderWidth, BorderWidth);
			return r;
		}
		public override Rectangle CalcObjectMinBounds(ObjectInfoArgs e) {
			return new Rectangle(0, 0, BorderWidth * 2, BorderWidth * 2);
		}
		protected void DrawFrame(ObjectInfoArgs e, Color color) {
			Rectangle r = e.Bounds;
			if(r.Width <= 0 || r.Height <= 0) return;
			using(Pen pen = new Pen(color)) e.Graphics.DrawRectangle(pen, r.X, r.Y, r.Width - 1, r.Height - 1);
		}
	}
	public class EmptyBorderPainter : BorderPainter {
		public override int BorderWidth { get { return 0; } }
	}
	/// <summary>
	/// One line in the border colour.
	/// </summary>
	public class SimpleBorderPainter : BorderPainter {
		public override void DrawObject(ObjectInfoArgs e) {
			DrawFrame(e, ((BorderObjectInfoArgs)e).GetBorderColor(SystemColors.ControlDark));
		}
	}
	/// <summary>
	/// One flat line, in the highlight colour while hot or pressed.
	/// </summary>
	public class HotFlatBorderPainter : BorderPainter {
		public override void DrawObject(ObjectInfoArgs e) {
			bool hot = (e.State & (ObjectState.Hot | ObjectState.Pressed)) != 0;
			DrawFrame(e, hot ? SystemColors.Highlight : ((BorderObjectInfoArgs)e).GetBorderColor(SystemColors.ControlDark));
		}
	}
	/// <summary>
	/// The two-pixel sunken frame of the system.
	/// </summary>
	public class Border3DSunkenPainter : BorderPainter {
		public override int BorderWidth { get { return 2; } }
		public override void DrawObject(ObjectInfoArgs e) {
			ControlPaint.DrawBorder3D(e.Graphics, e.Bounds, Border3DStyle.Sunken);
		}
	}
	/// <summary>
	/// The frame of the system progress bar, where the system draws visual styles.
	/// </summary>
	public class WindowsXPProgressBarBorderPainter : BorderPainter {
		public override int BorderWidth { get { return 2; } }
		public override void DrawObject(ObjectInfoArgs e) {
			ProgressBarRenderer.DrawHorizontalBar(e.Graphics, e.Bounds);
		}
	}
	public class BorderHelper {
		public static BorderPainter GetPainter(BorderStyles border, UserLookAndFeel lookAndFeel) {
			switch(border) {
				case BorderStyles.NoBorder: return new EmptyBorderPainter();
				case BorderStyles.Simple: return new SimpleBorderPainter();
				case BorderStyles.HotFlat: return new HotFlatBorderPainter();
			}
			return new Border3DSunkenPainter();
		}
	}
}
