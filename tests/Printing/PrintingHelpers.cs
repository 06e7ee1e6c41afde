using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Reflection;
using DevExpress.SolriNex.Controls.XtraPrinting;
using DevExpress.SolriNex.Controls.XtraPrinting.Export;

namespace Tests.Printing {
	/// <summary>
	/// A caller's link: each report area draws through the action given for it.
	/// </summary>
	class AreasLink : Link {
		public Action<BrickGraphics> PageHeader, ReportHeader, DetailHeader, Detail, DetailFooter, ReportFooter, PageFooter;
		public AreasLink(PrintingSystem ps) : base(ps) { }
		static void Run(Action<BrickGraphics> area, BrickGraphics graph) { if(area != null) area(graph); }
		protected override void CreatePageHeader(BrickGraphics graph) { Run(PageHeader, graph); }
		protected override void CreateReportHeader(BrickGraphics graph) { Run(ReportHeader, graph); }
		protected override void CreateDetailHeader(BrickGraphics graph) { Run(DetailHeader, graph); }
		protected override void CreateDetail(BrickGraphics graph) { Run(Detail, graph); }
		protected override void CreateDetailFooter(BrickGraphics graph) { Run(DetailFooter, graph); }
		protected override void CreateReportFooter(BrickGraphics graph) { Run(ReportFooter, graph); }
		protected override void CreatePageFooter(BrickGraphics graph) { Run(PageFooter, graph); }
	}
	static class Pages {
		public static PrintingSystem A4() {
			PrintingSystem ps = new PrintingSystem();
			ps.PageSettings.PaperSize = new PaperSize("A4", 827, 1169);
			return ps;
		}
		public static TextBrick Text(BrickGraphics graph, string text, float x, float y, float w, float h) {
			TextBrick brick = new TextBrick();
			brick.Text = text;
			return (TextBrick)graph.DrawBrick(brick, new RectangleF(x, y, w, h));
		}
		/// <summary>
		/// The texts of a page's text bricks, with their bounds on the page, top to bottom.
		/// </summary>
		public static List<KeyValuePair<string, RectangleF>> Texts(Page page) {
			List<KeyValuePair<string, RectangleF>> res = new List<KeyValuePair<string, RectangleF>>();
			BrickEnumerator en = page.GetEnumerator();
			while(en.MoveNext())
				if(en.Current is TextBrick)
					res.Add(new KeyValuePair<string, RectangleF>(((TextBrick)en.Current).Text, en.GetCurrentBrickBounds()));
			res.Sort((a, b) => a.Value.Top.CompareTo(b.Value.Top));
			return res;
		}
		/// <summary>
		/// The page drawn at 96 dpi as the preview draws it, or at 200 dpi as it is printed
		/// (Page.DrawInternal is the library's own page drawing; it is internal, so it is reached by
		/// reflection).
		/// </summary>
		public static Bitmap Draw(PrintingSystem ps, Page page, float dpi = 96) {
			RectangleF rect = ps.PageSettings.PageRect;
			Size size = Size.Ceiling(GraphicsUnitConverter.Convert(rect.Size, GraphicsDpi.Document, dpi));
			Bitmap bmp = new Bitmap(size.Width, size.Height);
			bmp.SetResolution(dpi, dpi);
			using(Graphics g = Graphics.FromImage(bmp)) {
				PrintingSystem.PrepareGraphics(g);
				MethodInfo draw = typeof(BrickBase).GetMethod("DrawInternal", BindingFlags.NonPublic | BindingFlags.Instance);
				draw.Invoke(page, new object[] { new GdiGraphics(g), rect, RectangleF.Empty });
			}
			return bmp;
		}
		public static float Px(float doc) {
			return GraphicsUnitConverter.DocToPixel(doc);
		}
	}
}
