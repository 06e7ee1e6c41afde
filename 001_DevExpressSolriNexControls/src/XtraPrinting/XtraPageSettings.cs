using System;
using System.Drawing;
using System.Drawing.Printing;

namespace DevExpress.SolriNex.Controls.XtraPrinting {
	/// <summary>
	/// Paper size, orientation and margins (hundredths of an inch, as System.Drawing.Printing gives
	/// them), and the page's areas in document units: the page header at the top margin, the page
	/// footer at the bottom margin, and the useful rect between them.
	/// </summary>
	public class XtraPageSettings {
		static readonly Margins defaultMargins = new Margins(100, 100, 100, 100);
		PrintingSystem ps;
		PaperSize paperSize = new PaperSize(PaperKind.Letter.ToString(), 850, 1100);
		bool landscape;
		Margins margins = (Margins)defaultMargins.Clone();
		internal XtraPageSettings(PrintingSystem ps) {
			this.ps = ps;
		}
		public PaperSize PaperSize {
			get { return paperSize; }
			set { paperSize = value; OnChanged(); }
		}
		public bool Landscape {
			get { return landscape; }
			set { landscape = value; OnChanged(); }
		}
		public Margins Margins {
			get { return margins; }
			set { margins = value; OnChanged(); }
		}
		void OnChanged() {
			ps.Document.ApplyPageSettings();
		}
		/// <summary>
		/// The whole paper in document units.
		/// </summary>
		public RectangleF PageRect {
			get {
				SizeF size = new SizeF(paperSize.Width, paperSize.Height);
				if(landscape) size = new SizeF(size.Height, size.Width);
				return new RectangleF(PointF.Empty, GraphicsUnitConverter.Convert(size, GraphicsDpi.HundredthsOfInch, GraphicsDpi.Document));
			}
		}
		RectangleF MarginRect {
			get {
				RectangleF r = PageRect;
				float left = ToDoc(margins.Left), top = ToDoc(margins.Top);
				return new RectangleF(left, top, r.Width - left - ToDoc(margins.Right), r.Height - top - ToDoc(margins.Bottom));
			}
		}
		static float ToDoc(int hundredths) {
			return GraphicsUnitConverter.Convert(hundredths, GraphicsDpi.HundredthsOfInch, GraphicsDpi.Document);
		}
		static float GetHeight(RectangleF bounds) {
			return bounds.IsEmpty ? 0 : Math.Max(0, bounds.Bottom);
		}
		public RectangleF PageHeaderRect {
			get {
				RectangleF r = MarginRect;
				return new RectangleF(r.Location, new SizeF(r.Width, GetHeight(ps.Document.PageHeadBounds)));
			}
		}
		public RectangleF PageFooterRect {
			get {
				RectangleF r = MarginRect;
				float height = GetHeight(ps.Document.PageFootBounds);
				return new RectangleF(r.Left, r.Bottom - height, r.Width, height);
			}
		}
		public RectangleF UsefulPageRect {
			get {
				RectangleF r = MarginRect;
				float head = PageHeaderRect.Height;
				return new RectangleF(r.Left, r.Top + head, r.Width, r.Height - head - PageFooterRect.Height);
			}
		}
		/// <summary>
		/// Margins that leave less room than the document's smallest page, with its tallest report
		/// header or footer brick (those are never split), are set back to one inch.
		/// </summary>
		public void ResetMargins() {
			RectangleF r = UsefulPageRect;
			float height = 0;
			foreach(Brick brick in ps.Document.Bricks)
				if(!Brick.IsDetailHFBrick(brick)) height = Math.Max(height, brick.Height);
			if(r.Width < ps.Document.MinPageWidth || r.Height < ps.Document.MinPageHeight + height)
				margins = (Margins)defaultMargins.Clone();
		}
	}
}
