/*
 * Opens a borderless window that stays out of the taskbar and is owned by the manager's form. Once
 * Init has built the view info from the manager's paint style and bound a new title bar to this
 * window, every resize recomputes the layout, lets a subclass place its content and repaints.
 * Painting draws a two-line frame and then the title bar when the view info shows a caption. Until
 * Init runs, ViewInfo is null, so layout and painting both do nothing.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.SolriNex.Controls.Utils.Drawing;
using DevExpress.SolriNex.Controls.XtraBars.Objects;
using DevExpress.SolriNex.Controls.XtraBars.ViewInfo;

namespace DevExpress.SolriNex.Controls.XtraBars.Forms {
	/// <summary>
	/// A borderless window of a bar manager that draws its own frame and title bar, laid out by the view info that
	/// the manager's paint style gives; its content goes in the view info's ControlRect.
	/// </summary>
	[ToolboxItem(false)]
	public class ControlForm : Form {
		BarManager manager;
		ControlFormViewInfo viewInfo;
		TitleBarEl titleBar;
		public ControlForm(BarManager manager) {
			this.manager = manager;
			FormBorderStyle = FormBorderStyle.None;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.Manual;
			// Double buffering with all painting in WM_PAINT avoids flicker, and ResizeRedraw
			// repaints the whole window on every resize, since the frame moves with the edges.
			SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer | ControlStyles.ResizeRedraw, true);
			// If the manager's form is not a Form, the cast gives null and the window has no
			// owner.
			Owner = manager.Form as Form;
		}
		protected virtual void Init() {
			viewInfo = Manager.PaintStyle.CreateControlFormViewInfo(this);
			titleBar = viewInfo.CreateTitleBarInstance();
			// Setting Control hooks the title bar to this window's mouse events, so clicks on its
			// close item reach it.
			titleBar.Control = this;
		}
		public BarManager Manager { get { return manager; } }
		public ControlFormViewInfo ViewInfo { get { return viewInfo; } }
		public TitleBarEl TitleBar { get { return titleBar; } }
		public virtual void LayoutChanged() {
			// The layout runs in a fixed order: the view info first, then UpdateControlBounds
			// reads its ControlRect, then a repaint.
			if(ViewInfo == null) return;
			ViewInfo.CalcViewInfo(null, this, ClientRectangle);
			UpdateControlBounds();
			Invalidate();
		}
		protected virtual void UpdateControlBounds() { }
		protected override void OnResize(EventArgs e) {
			base.OnResize(e);
			LayoutChanged();
		}
		protected override void OnPaint(PaintEventArgs e) {
			if(ViewInfo == null) return;
			using(GraphicsCache cache = new GraphicsCache(e)) {
				GraphicsInfoArgs args = new GraphicsInfoArgs(cache, ClientRectangle);
				Rectangle r = ClientRectangle;
				// DrawRectangle covers Width + 1 pixels, hence the -1 and -3: a dark outer line on
				// the edge and a light line one pixel inside.
				e.Graphics.DrawRectangle(SystemPens.ControlDarkDark, r.X, r.Y, r.Width - 1, r.Height - 1);
				e.Graphics.DrawRectangle(SystemPens.ControlLightLight, r.X + 1, r.Y + 1, r.Width - 3, r.Height - 3);
				DrawContent(args);
			}
		}
		protected virtual void DrawContent(GraphicsInfoArgs e) {
			if(ViewInfo.IsShowCaption) TitleBar.DoDraw(e);
		}
		protected override void Dispose(bool disposing) {
			// Disposing the title bar clears its Control and so detaches its mouse handlers from
			// this window.
			if(disposing && titleBar != null) {
				titleBar.Dispose();
				titleBar = null;
			}
			base.Dispose(disposing);
		}
	}
}
