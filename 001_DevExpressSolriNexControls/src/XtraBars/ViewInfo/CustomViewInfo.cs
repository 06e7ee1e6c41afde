using System;
using System.Collections;
using System.Drawing;
using DevExpress.SolriNex.Controls.Utils.Drawing;
using DevExpress.SolriNex.Controls.XtraBars.Styles;

namespace DevExpress.SolriNex.Controls.XtraBars.ViewInfo {
	/// <summary>
	/// The layout of a bar control or form, computed before it is painted.
	/// </summary>
	public class CustomViewInfo {
		BarManager manager;
		BarDrawParameters drawParameters;
		protected bool isReady;
		protected Rectangle bounds;
		public CustomViewInfo(BarManager manager, BarDrawParameters drawParameters) {
			this.manager = manager;
			this.drawParameters = drawParameters;
		}
		public BarManager Manager { get { return manager; } }
		public BarDrawParameters DrawParameters { get { return drawParameters; } }
		public bool IsReady { get { return isReady; } }
		public Rectangle Bounds { get { return bounds; } }
	}
	/// <summary>
	/// The colors the bars are drawn with and the content indent; one brush per appearance is kept.
	/// </summary>
	public class BarDrawParameters {
		Hashtable brushes = new Hashtable();
		BarIndent indent = new BarIndent(4);
		public virtual Color GetBackColor(BarAppearance appearance) {
			return appearance == BarAppearance.DockWindowCaption ? SystemColors.ActiveCaption : SystemColors.Control;
		}
		public Brush GetBackBrush(BarAppearance appearance, GraphicsCache cache) {
			Brush brush = brushes[appearance] as Brush;
			if(brush == null) brushes[appearance] = brush = new SolidBrush(GetBackColor(appearance));
			return brush;
		}
		public BarIndent Indent { get { return indent; } }
	}
	/// <summary>
	/// The space kept between a frame and its content.
	/// </summary>
	public class BarIndent {
		int size;
		public BarIndent(int size) { this.size = size; }
		public int Size { get { return size; } }
	}
}
