/*
 * Holds the layout of a popup form's frame. CalcViewInfo resets the rectangles, copies the style
 * from the form's properties, picks a border painter from PopupBorderStyle, and then works with a
 * graphics borrowed from GInfo. With it, it derives ClientRect as the border's inner rectangle of
 * Bounds, and then ContentRect from ClientRect. CalcSizeByContentSize goes the other way, growing
 * a content size by the border to get the outer size. Subclasses extend this chain through Clear,
 * UpdatePainters and CalcContentRect.
 */
using DevExpress.SolriNex.Controls.Utils;
using DevExpress.SolriNex.Controls.Utils.Drawing;
using DevExpress.SolriNex.Controls.XtraEditors.Controls;
namespace DevExpress.SolriNex.Controls.XtraEditors.Popup{
	using System.Drawing;
	
	public class PopupBaseFormViewInfo {
		protected ViewStyle fPaintStyle;
		GraphicsInfo gInfo;
		bool fIsReady;
		protected BorderPainter fBorderPainter;
		protected Rectangle fBounds;
		protected Rectangle fClientRect;
		protected Rectangle fContentRect;
		PopupBaseForm form;
		/// <summary>
		/// UpdatePainters runs here so BorderPainter is set before the first CalcViewInfo or
		/// CalcSizeByContentSize.
		/// </summary>
		public PopupBaseFormViewInfo(PopupBaseForm form) {
			this.form = form;
			this.gInfo = new GraphicsInfo();
			UpdatePainters();
		}
		public virtual ViewStyle PaintStyle { get { return fPaintStyle; } }
		public virtual ViewStyle StyleBorder { get { return Form.Properties.StyleBorder; } }
		public virtual PopupBaseForm Form { get { return form; } }
		public virtual bool IsReady { get { return fIsReady; } }
		protected virtual GraphicsInfo GInfo { get { return gInfo; } }
		protected virtual void UpdatePainters() {
			// Any unlisted style falls back to the flat painter, the same as Flat.
			switch(Form.Properties.PopupBorderStyle) {
				case SolriNex.Controls.XtraEditors.Controls.PopupBorderStyles.NoBorder:
					fBorderPainter = new EmptyBorderPainter();
					break;
				case SolriNex.Controls.XtraEditors.Controls.PopupBorderStyles.Flat:
					fBorderPainter = new HotFlatBorderPainter();
					break;
				case SolriNex.Controls.XtraEditors.Controls.PopupBorderStyles.Style3D:
					fBorderPainter = new Border3DRaisedPainter();
					break;
				case SolriNex.Controls.XtraEditors.Controls.PopupBorderStyles.Simple:
					fBorderPainter = new SimpleBorderPainter();
					break;
				default:
					fBorderPainter = new HotFlatBorderPainter();
					break;
			}
		}
		protected virtual void Clear() {
			fIsReady = false;
			fBounds = fClientRect = fContentRect = Rectangle.Empty;
		}
		/// <summary>
		/// Every call recalculates from scratch, and IsReady stays false if CalcRects throws, since
		/// it is set only after the finally.
		/// </summary>
		public virtual void CalcViewInfo(Graphics g, Rectangle bounds) {
			Clear();
			UpdateFromForm();
			UpdatePainters();
			// The graphics is held only while the rectangles are computed and is released in
			// finally.
			GInfo.AddGraphics(g);
			try {
				fBounds = bounds;
				CalcRects();
			}
			finally {
				GInfo.ReleaseGraphics();
			}
			fIsReady = true;
		}
		public virtual Rectangle Bounds { get { return fBounds; } }
		public virtual Rectangle ContentRect { get { return fContentRect; } }
		public virtual Rectangle ClientRect { get { return fClientRect; } }
		protected virtual void UpdateFromForm() {
			fPaintStyle = Form.Properties.StyleBorder;
		}
		protected virtual void CalcRects() {
			CalcClientRect(Bounds);
			CalcContentRect(ClientRect);
		}
		/// <summary>
		/// The cache wraps the borrowed graphics only for this one measurement and is disposed
		/// right after it.
		/// </summary>
		protected virtual void CalcClientRect(Rectangle bounds) {
			GraphicsCache cache = new GraphicsCache(GInfo.Graphics);
			fClientRect = BorderPainter.GetObjectClientRectangle(new BorderObjectInfoArgs(cache, bounds, null));
			cache.Dispose();
		}
		protected virtual void CalcContentRect(Rectangle bounds) {
			fContentRect = bounds;
		}
		/// <summary>
		/// This inverts CalcClientRect: it places the content at the origin and asks the border
		/// painter for the outer bounds. For example, a border of 1 pixel per side turns 100x50
		/// into 102x52.
		/// </summary>
		public virtual Size CalcSizeByContentSize(Size contentSize) {
			Size res = contentSize;
			GInfo.AddGraphics(null);
			try {
				GraphicsCache cache = new GraphicsCache(GInfo.Graphics);
				res = BorderPainter.CalcBoundsByClientRectangle(new BorderObjectInfoArgs(cache, new Rectangle(Point.Empty, contentSize), null)).Size;
				cache.Dispose();
			}
			finally {
				GInfo.ReleaseGraphics();
			}
			return res;
		}
		public virtual BorderPainter BorderPainter { get { return fBorderPainter; } }
		public virtual void BeginPaint() { }
		public virtual void EndPaint() { }
		/// <summary>
		/// The border is always drawn in the Selected state.
		/// </summary>
		public virtual ObjectState State { get { return ObjectState.Selected; } }
	}
	
}
