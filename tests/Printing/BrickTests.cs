using System;
using System.Collections;
using System.Drawing;
using DevExpress.SolriNex.Controls.XtraPrinting;
using Tests.Editors;
using Xunit;

namespace Tests.Printing {
	public class BrickTests {
		/// <summary>
		/// A caller's own brick: it fills its rect with magenta.
		/// </summary>
		class MagentaBrick : IBrick {
			public Hashtable GetProperties() { return new Hashtable(); }
			public void SetProperties(Hashtable properties) { }
			public void SetProperties(object[,] properties) { }
			public void Draw(Graphics gr, RectangleF rect) { gr.FillRectangle(Brushes.Magenta, rect); }
		}
		static PageTableBrick Table(BrickAlignment alignment, params int[] widths) {
			PageTableBrick table = new PageTableBrick();
			table.Alignment = alignment;
			foreach(int w in widths) {
				TextBrick cell = new TextBrick(BorderSide.None, 0, Color.Black, Color.Orange, Color.Black);
				cell.Rect = new RectangleF(0, 0, w, 20);
				table.Rows.AddRow().Bricks.Add(cell);
			}
			return table;
		}
		static int Dark(Bitmap page, int x, int y, int size) {
			int n = 0;
			for(int i = x; i < x + size; i++)
				for(int j = y; j < y + size; j++)
					if(page.GetPixel(i, j).GetBrightness() < 0.3f) n++;
			return n;
		}
		static int Blue(Bitmap page, Rectangle area) {
			int n = 0;
			for(int x = area.Left; x < area.Right; x++)
				for(int y = area.Top; y < area.Bottom; y++)
					if(page.GetPixel(x, y).B > 150 && page.GetPixel(x, y).R < 100) n++;
			return n;
		}
		static void Near(Color expected, Color actual) {
			Assert.True(Math.Abs(expected.R - actual.R) < 40 && Math.Abs(expected.G - actual.G) < 40 && Math.Abs(expected.B - actual.B) < 40,
				string.Format("expected {0}, found {1}", expected, actual));
		}

		[Fact]
		public void EachKindOfBrickIsDrawnInItsPlaceOnThePage() {
			// Building a document shows the wait cursor: a UI thread's work, as in a program.
			Sta.Run(() => {
				using(PrintingSystem ps = Pages.A4())
				using(Bitmap green = new Bitmap(4, 4)) {
					using(Graphics g = Graphics.FromImage(green)) g.Clear(Color.Lime);
					AreasLink link = new AreasLink(ps);
					// The page header (40 pixels high) holds a 100-wide table at the right and a 60-wide one
					// centred; the page footer a 50-wide table at the left.
					link.PageHeader = g => {
						g.DrawBrick(Table(BrickAlignment.Far, 100, 40), new RectangleF(0, 0, 0, 0));
						g.DrawBrick(Table(BrickAlignment.Center, 60), new RectangleF(0, 0, 0, 0));
					};
					link.PageFooter = g => g.DrawBrick(Table(BrickAlignment.Near, 50), new RectangleF(0, 0, 0, 0));
					link.Detail = g => {
						TextBrick text = new TextBrick(BorderSide.All, 1, Color.Black, Color.Yellow, Color.Blue);
						text.Text = "MMMMMMMM";
						text.Font = new Font(FontFamily.GenericSansSerif, 20);
						g.DrawBrick(text, new RectangleF(0, 0, 300, 40));
						ImageBrick image = new ImageBrick();
						image.Image = green;
						g.DrawBrick(image, new RectangleF(0, 50, 40, 40));
						CheckBoxBrick check = new CheckBoxBrick();
						check.Checked = true;
						g.DrawBrick(check, new RectangleF(50, 50, 20, 20));
						g.DrawBrick(new CheckBoxBrick(), new RectangleF(80, 50, 20, 20));
						g.DrawBrick(new VisualBrick(BorderSide.Left | BorderSide.Top, 3, Color.Red, Color.Cyan), new RectangleF(0, 100, 100, 30));
						g.DrawLine(new PointF(0, 150), new PointF(200, 150), Color.Blue, 3);
						g.DrawBrick(new MagentaBrick(), new RectangleF(0, 170, 30, 30));
					};
					link.CreateDocument();
					Assert.Equal(1, ps.Document.PageCount);
					using(Bitmap page = Pages.Draw(ps, ps.Document.Pages[0])) {
						// Margins of 96 pixels; the page header is 40 high, so the detail starts at 136. A4 is
						// 793.9 pixels wide: the useful width ends at 697.9.
						int left = 96, top = 136;
						Near(Color.Yellow, page.GetPixel(left + 290, top + 5));
						Near(Color.Black, page.GetPixel(left, top + 20));
						Assert.True(Dark(page, left + 2, top + 2, 30) == 0);
						int blue = Blue(page, new Rectangle(left, top + 2, 300, 36));
						Assert.True(blue > 200, "blue text pixels: " + blue);
						// Printed at 200 dpi, the text is as large on the paper: about (200 / 96)² as many pixels.
						using(Bitmap print = Pages.Draw(ps, ps.Document.Pages[0], 200))
							Assert.True(Blue(print, new Rectangle(200, 283, 625, 75)) > 3 * blue);
						Near(Color.Lime, page.GetPixel(left + 20, top + 70));
						Assert.True(Dark(page, left + 55, top + 55, 10) > 5);
						Assert.Equal(0, Dark(page, left + 85, top + 55, 10));
						Near(Color.Red, page.GetPixel(left + 1, top + 120));
						Near(Color.Red, page.GetPixel(left + 50, top + 101));
						Near(Color.Cyan, page.GetPixel(left + 98, top + 128));
						Near(Color.Blue, page.GetPixel(left + 100, top + 150));
						Near(Color.Magenta, page.GetPixel(left + 15, top + 185));
						// Far: the table ends at the right margin, its 40-wide row at the right of the 100-wide
						// one; Center: the 60-wide table in the middle; the footer table at the bottom left.
						Near(Color.Orange, page.GetPixel(697 - 99, 96 + 5));
						Near(Color.White, page.GetPixel(697 - 41, 96 + 25));
						Near(Color.Orange, page.GetPixel(697 - 39, 96 + 25));
						Near(Color.White, page.GetPixel(697 - 101, 96 + 5));
						Near(Color.Orange, page.GetPixel(397 - 29, 96 + 5));
						Near(Color.Orange, page.GetPixel(397 + 29, 96 + 5));
						Near(Color.White, page.GetPixel(397 + 32, 96 + 5));
						Near(Color.Orange, page.GetPixel(left + 49, 1122 - 96 - 10));
						Near(Color.White, page.GetPixel(left + 52, 1122 - 96 - 10));
					}
				}
			});
		}

		[Fact]
		public void BricksOfEqualStylesShareThemWithoutChangingEachOther() {
			TextBrick red = new TextBrick(BorderSide.All, 1, Color.Black, Color.White, Color.Red);
			TextBrick blue = new TextBrick(BorderSide.All, 1, Color.Black, Color.White, Color.Blue);
			TextBrick red2 = new TextBrick(BorderSide.All, 1, Color.Black, Color.White, Color.Red);
			Assert.Equal(Color.Red, red.ForeColor);
			Assert.Equal(Color.Blue, blue.ForeColor);
			Assert.Same(red.Style, red2.Style);
			red2.BackColor = Color.Yellow;
			Assert.Equal(Color.White, red.BackColor);
			Assert.Equal(Color.Black, new TextBrick().ForeColor);
		}
	}
}
