/*
 * Gives the controls of a bar manager a layout and drawing pipeline. Init asks the manager's paint
 * style for a view info and a painter, and subscribes to the controller's Changed event so that
 * both are made again when the style changes. Resizes and layout changes only invalidate. Painting
 * first updates the view info if it isn't ready, then hands the painter a graphics cache over the
 * client rectangle.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.SolriNex.Controls.Utils.Drawing;
using DevExpress.SolriNex.Controls.XtraBars.Painters;
using DevExpress.SolriNex.Controls.XtraBars.ViewInfo;

namespace DevExpress.SolriNex.Controls.XtraBars.Controls {
	/// <summary>
	/// A control of a bar manager, laid out by a view info and drawn by a painter that the manager's paint style
	/// gives at Init.
	/// </summary>
	[ToolboxItem(false)]
	public class CustomControl : Control {
		BarManager manager;
		CustomViewInfo viewInfo;
		CustomPainter painter;
		bool destroying;
		public CustomControl(BarManager manager) {
			this.manager = manager;
			SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer | ControlStyles.ResizeRedraw, true);
		}
		public BarManager Manager { get { return manager; } }
		public CustomViewInfo ViewInfo { get { return viewInfo; } }
		public CustomPainter Painter { get { return painter; } }
		/// <summary>
		/// True only before Init has made a view info and while a manager is set.
		/// </summary>
		protected bool CanInit { get { return viewInfo == null && Manager != null; } }
		protected bool Destroying { get { return destroying; } }
		protected internal virtual void Init() {
			CreateViewInfo();
			Manager.Controller.Changed += new EventHandler(OnControllerChanged);
		}
		void CreateViewInfo() {
			viewInfo = Manager.PaintStyle.CreateControlViewInfo(this);
			painter = Manager.PaintStyle.CreateControlPainter(this);
		}
		/// <summary>
		/// Another paint style: the view info and painter are made again for it.
		/// </summary>
		void OnControllerChanged(object sender, EventArgs e) {
			CreateViewInfo();
			RaiseSchemeChanged();
		}
		protected virtual void RaiseSchemeChanged() {
			LayoutChanged();
		}
		public virtual bool IsNeededKey(KeyEventArgs e) { return false; }
		protected override bool IsInputKey(Keys keyData) {
			// Keys that a subclass claims through IsNeededKey come to the control instead of being
			// taken for focus navigation.
			return IsNeededKey(new KeyEventArgs(keyData)) || base.IsInputKey(keyData);
		}
		public virtual bool IsVertical { get { return false; } }
		public virtual Size CalcSize(int width, int maxHeight) { return Size; }
		public virtual void UpdateViewInfo() { Invalidate(); }
		public virtual void LayoutChanged() { Invalidate(); }
		protected override void OnResize(EventArgs e) {
			base.OnResize(e);
			// Before Init there is no view info, so a resize does nothing.
			if(ViewInfo != null) LayoutChanged();
		}
		protected override void OnPaint(PaintEventArgs e) {
			// Painter and view info are made together, so with no painter yet (before Init)
			// nothing is drawn.
			if(Painter == null) return;
			if(!ViewInfo.IsReady) UpdateViewInfo();
			using(GraphicsCache cache = new GraphicsCache(e))
				Painter.Draw(new GraphicsInfoArgs(cache, ClientRectangle), ViewInfo, null);
		}
		protected override void Dispose(bool disposing) {
			destroying = true;
			// Only Init subscribes, and Init always makes a view info, so a view info tells that
			// there is a handler to remove.
			if(disposing && viewInfo != null) Manager.Controller.Changed -= new EventHandler(OnControllerChanged);
			base.Dispose(disposing);
		}
	}
}
