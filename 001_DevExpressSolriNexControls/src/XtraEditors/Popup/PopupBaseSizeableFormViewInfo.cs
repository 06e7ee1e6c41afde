/*
 * Adds a size bar and an optional size grip to the popup frame layout. CalcContentRect measures
 * the grip with the look-and-feel grip painter and reserves a bar of that height plus 4 at the top
 * or bottom of the client area. It places the grip in the bar's corner and passes the remaining
 * area on as content. CalcSizeByContentSize adds the same bar height before the base adds the
 * border, so sizing and layout agree. One grip info object is shared by measuring and painting,
 * and its Cache is set only for each call.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.SolriNex.Controls.Utils.Drawing;
using DevExpress.SolriNex.Controls.Utils;
using System.Drawing.Imaging;

namespace DevExpress.SolriNex.Controls.XtraEditors.Popup {
	public class PopupBaseSizeableFormViewInfo : PopupBaseFormViewInfo {
		Rectangle _sizeBarRect;
		Rectangle _sizeGripRect;
		SizeGripObjectPainter gripPainter;
		SizeGripObjectInfoArgs gripObjectInfo;
		bool isTopSizeBar;
		bool showSizeBar;
		public PopupBaseSizeableFormViewInfo(PopupBaseForm form) : base(form) {
			gripObjectInfo = new SizeGripObjectInfoArgs();
			isTopSizeBar = false;
			showSizeBar = true;
		}
		protected override void UpdatePainters() {
			base.UpdatePainters();
			// The grip painter comes from the owning editor's look-and-feel and is refreshed on
			// every CalcViewInfo.
			gripPainter = Form.OwnerEdit.Properties.LookAndFeel.Painter.SizeGrip;
		}
		public virtual bool IsGripPoint(Point p) {
			// Only while sizing is allowed can a point count as the grip.
			if(ShowSizeGrip) return SizeGripRect.Contains(p);
			return false;
		}
		public PopupBaseSizeableForm Form { get { return base.Form as PopupBaseSizeableForm; } }
		public virtual SizeGripObjectPainter GripPainter { get { return gripPainter; } }
		public virtual SizeGripObjectInfoArgs GripObjectInfo { get { return gripObjectInfo; } }
		/// <summary>
		/// The grip follows AllowSizing, while the bar is controlled separately by ShowSizeBar.
		/// </summary>
		public virtual bool ShowSizeGrip { get { return Form.AllowSizing; } }
		public virtual bool ShowSizeBar { 
			get { return showSizeBar;}
			set { showSizeBar = value; }
		}
		public virtual bool IsTopSizeBar { 
			get { return isTopSizeBar; } 
			set { isTopSizeBar = value; }
		}
		protected virtual bool IsLeftSizeGrip { get { return false; } }
		protected override void Clear() {
			base.Clear();
			_sizeGripRect = _sizeBarRect = Rectangle.Empty;
		}
		public virtual Rectangle SizeGripRect {
			get { return _sizeGripRect; }
			set { _sizeGripRect = value; }
		}
		public virtual Rectangle SizeBarRect {
			get { return _sizeBarRect; }
			set { _sizeBarRect = value; }
		}
		/// <summary>
		/// This must run before measuring and drawing, because the grip painter reads the style,
		/// the corner and the bounds from this shared info.
		/// </summary>
		protected virtual void UpdateSizeGripInfo() {
			gripObjectInfo.Style = PaintStyle;
			if(IsTopSizeBar) gripObjectInfo.GripPosition = IsLeftSizeGrip ? SizeGripPosition.LeftTop : SizeGripPosition.RightTop;
			else gripObjectInfo.GripPosition = IsLeftSizeGrip ? SizeGripPosition.LeftBottom : SizeGripPosition.RightBottom;
			gripObjectInfo.Bounds = SizeGripRect;
		}
		protected virtual Size CalcGripSize() {
			UpdateSizeGripInfo();
			Size res = new Size(10, 10);
			Graphics g = GInfo.AddGraphics(null);
			try {
				GripObjectInfo.Cache = new GraphicsCache(g);
				res = GripPainter.CalcObjectMinBounds(GripObjectInfo).Size;
				GripObjectInfo.Cache = null;
			}
			finally { GInfo.ReleaseGraphics(); }
			return res;
		}
		protected virtual int CalcSizeBarHeight(Size gripSize) {
			if(!ShowSizeBar) return 0;
			// For example, a grip 12 high and no bar content give max(12, 0) + 4 = 16.
			int res = Math.Max(gripSize.Height, CalcSizeBarContentHeight());
			res += 4;
			return res;
		}
		protected virtual int CalcSizeBarContentHeight() { return 0; }
		public override Size CalcSizeByContentSize(Size contentSize) {
			Size res = contentSize;
			GInfo.AddGraphics(null);
			try {
				// The bar height is added to the content first, and the base then grows the result
				// by the border.
				contentSize.Height += CalcSizeBarHeight(CalcGripSize());
				res = base.CalcSizeByContentSize(contentSize);
			}
			finally { GInfo.ReleaseGraphics(); } return res;
		}
		protected override void CalcContentRect(Rectangle bounds) {
			// The bar rectangle is reset on every layout; the grip rectangle is set only when a
			// grip is shown.
			_sizeBarRect = Rectangle.Empty;
			if(ShowSizeBar) {
				Size gripSize = CalcGripSize();
				int barHeight = CalcSizeBarHeight(gripSize);
				_sizeBarRect = bounds;
				_sizeBarRect.Height = barHeight;
				// For example, with bounds Y 0, Height 200 and a bar of 16, a top bar moves the
				// content to Y 16, Height 184. A bottom bar puts the bar at Y 184 and leaves the
				// content at Y 0, Height 184.
				if(IsTopSizeBar) 
					bounds.Y += barHeight;
				else 
					_sizeBarRect.Y = bounds.Bottom - barHeight;
				bounds.Height -= barHeight;
				if(ShowSizeGrip) {
					_sizeGripRect = _sizeBarRect;
					_sizeGripRect.Size = gripSize;
					if(!IsTopSizeBar) _sizeGripRect.Y = _sizeBarRect.Bottom - gripSize.Height;
					if(!IsLeftSizeGrip) _sizeGripRect.X = _sizeBarRect.Right - gripSize.Width;
					// The grip sits 2 pixels inward from the bar corner. For a bottom-right bar
					// with Right and Bottom at 200 and a 12x12 grip, that gives a grip at X 186, Y
					// 186.
					_sizeGripRect.Offset(IsLeftSizeGrip ? 2 : -2, IsTopSizeBar ? 2 : -2);
				}
			}
			// This also runs without a bar, so the grip info bounds always match the current
			// SizeGripRect.
			UpdateSizeGripInfo();
			base.CalcContentRect(bounds);
		}
	}
}
