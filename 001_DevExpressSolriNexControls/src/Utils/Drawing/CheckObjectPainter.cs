/*
 * Draws a check box glyph. CheckObjectInfoArgs carries the check state, glyph alignment, styles
 * and look and feel along with the bounds and cache it inherits. CheckObjectPainter turns the
 * check state and the Disabled flag into a ButtonState and lets ControlPaint draw it.
 * CheckPainterHelper supplies the painter.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.SolriNex.Controls.LookAndFeel;

namespace DevExpress.SolriNex.Controls.Utils.Drawing {
	public class CheckObjectInfoArgs : ObjectInfoArgs {
		ViewStyle style, backStyle;
		HorzAlignment glyphAlignment;
		CheckState checkState;
		UserLookAndFeel lookAndFeel;
		/// <summary>
		/// GlyphAlignment starts as Near and CheckState as Unchecked; the cache and bounds stay
		/// empty until they are set through the base properties.
		/// </summary>
		public CheckObjectInfoArgs(ViewStyle style) {
			this.style = style;
			glyphAlignment = HorzAlignment.Near;
		}
		public ViewStyle Style { get { return style; } }
		public ViewStyle BackStyle { get { return backStyle; } set { backStyle = value; } }
		public HorzAlignment GlyphAlignment { get { return glyphAlignment; } set { glyphAlignment = value; } }
		public CheckState CheckState { get { return checkState; } set { checkState = value; } }
		public UserLookAndFeel LookAndFeel { get { return lookAndFeel; } set { lookAndFeel = value; } }
	}
	/// <summary>
	/// The system's check box glyph, 13 pixels square, grayed when indeterminate.
	/// </summary>
	public class CheckObjectPainter : ObjectPainter {
		const int GlyphSize = 13;
		public override Rectangle CalcObjectMinBounds(ObjectInfoArgs e) { return new Rectangle(0, 0, GlyphSize, GlyphSize); }
		public override void DrawObject(ObjectInfoArgs e) {
			CheckObjectInfoArgs ee = (CheckObjectInfoArgs)e;
			// Checked and Indeterminate both map to ButtonState.Checked; Indeterminate then goes
			// to DrawMixedCheckBox, which draws the grayed mark. Disabled adds Inactive.
			ButtonState state = ee.CheckState == CheckState.Unchecked ? ButtonState.Normal : ButtonState.Checked;
			if((e.State & ObjectState.Disabled) != 0) state |= ButtonState.Inactive;
			if(ee.CheckState == CheckState.Indeterminate) ControlPaint.DrawMixedCheckBox(e.Graphics, e.Bounds, state);
			else ControlPaint.DrawCheckBox(e.Graphics, e.Bounds, state);
		}
	}
	public class CheckPainterHelper {
		/// <summary>
		/// The look and feel is not read, and each call returns a new painter.
		/// </summary>
		public static CheckObjectPainter GetPainter(UserLookAndFeel lookAndFeel) { return new CheckObjectPainter(); }
	}
}
