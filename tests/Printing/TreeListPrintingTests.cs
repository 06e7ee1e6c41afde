/*
 * Checks the tree list's printing parts one at a time: how TreeListPrintInfo picks its heights
 * from the view info or the styles under each PrintOptions value, how a Row style set into the
 * style table changes ViewInfo.RowHeight, how VisibleColumnsList sorts and looks up columns, and
 * what TreePainter and the cell bricks draw. Drawing is checked by sampling pixels: Marks reads
 * exact black pixels on a bitmap, and Red looks for exact red near a point on a page rendered by
 * Pages.Draw.
 */
using System.Collections;
using System.Drawing;
using DevExpress.SolriNex.Controls.Utils;
using DevExpress.SolriNex.Controls.XtraTreeList;
using DevExpress.SolriNex.Controls.XtraTreeList.Columns;
using DevExpress.SolriNex.Controls.XtraTreeList.Printing;
using DevExpress.SolriNex.Controls.XtraPrinting;
using Tests.Editors;
using Xunit;

namespace Tests.Printing {
	public class TreeListPrintingTests {
		[Fact]
		public void PrintHeightsComeFromTheViewInfoOrTheStyles() {
			Sta.Run(() => {
				using(TreeList tl = new TreeList()) {
					int fh = System.Windows.Forms.Control.DefaultFont.Height;
					tl.RowHeight = 40;
					tl.ColumnPanelHeight = 30;
					TreeListPrintInfo pi = new TreeListPrintInfo(tl);
					pi.InitFrom(tl.ViewInfo);
					// With default options the set 40 and 30 are ignored and the heights follow
					// the font: a font height of 13 gives 19, 17, 43, 21 and 21.
					Assert.Equal(new[] { fh + 6, fh + 4, 3 * fh + 4, fh + 8, fh + 8 }, new[] { pi.ColumnPanelHeight, pi.RowHeight, pi.PreviewHeight, pi.RowFooterHeight, pi.FooterHeight });
					tl.PrintOptions = PrintOptionsFlags.None;
					pi.InitFrom(tl.ViewInfo);
					Assert.Equal(new[] { 30, 40 }, new[] { pi.ColumnPanelHeight, pi.RowHeight });

					int wg;
					using(Graphics g = tl.CreateGraphics()) wg = (int)System.Math.Round(tl.Styles["Row"].CalcTextSize(g, "Wg", 0).Height);
					pi.InitFrom(tl.Styles);
					Assert.Equal(new[] { 30, 40 }, new[] { pi.ColumnPanelHeight, pi.RowHeight });
					tl.PrintOptions = PrintOptionsFlags.AutoRowHeight;
					pi.InitFrom(tl.Styles);
					// AutoRowHeight measures the Row style instead: a "Wg" height of 15 gives 21,
					// 21, 49, 21 and 23.
					Assert.Equal(new[] { wg + 6, wg + 6, 3 * wg + 4, wg + 6, wg + 8 }, new[] { pi.ColumnPanelHeight, pi.RowHeight, pi.PreviewHeight, pi.RowFooterHeight, pi.FooterHeight });
				}
			});
		}

		[Fact]
		public void AStyleSetInTheTableChangesTheTreeListsHeights() {
			Sta.Run(() => {
				using(TreeList tl = new TreeList()) {
					int before = tl.ViewInfo.RowHeight;
					ViewStyle row = new ViewStyle("Row");
					row.Font = new Font(FontFamily.GenericSansSerif, 30);
					tl.Styles["Row"] = row;
					int after = tl.ViewInfo.RowHeight;
					// A new style object in the indexer makes the row height its font height plus
					// 4.
					Assert.Equal(row.Font.Height + 4, after);
					Assert.True(after > before);
					// The same style set again is no change: the tree list keeps its heights.
					row.Font = System.Windows.Forms.Control.DefaultFont;
					tl.Styles["Row"] = row;
					Assert.Equal(after, tl.ViewInfo.RowHeight);
					// AddReplace does recompute, so the changed font brings the height back to its
					// first value.
					tl.Styles.AddReplace("Row", row);
					Assert.Equal(before, tl.ViewInfo.RowHeight);
				}
			});
		}

		[Fact]
		public void VisibleColumnsSortByVisibleIndex() {
			VisibleColumnsList list = new VisibleColumnsList();
			list.Add(new TreeListColumn("Size", 2));
			list.Add(new TreeListColumn("Name", 0));
			list.Add(new TreeListColumn("Date", 1));
			list.Sort(new VisibleColumnIndexComparer());
			Assert.Equal(new[] { "Name", "Date", "Size" }, new[] { list[0].FieldName, list[1].FieldName, list[2].FieldName });
			Assert.Equal(2, list["Size"].VisibleIndex);
			Assert.Null(list["Type"]);
			// The int indexer gives null past the end instead of throwing.
			Assert.Null(list[3]);
		}

		// Indent columns 17 wide: Root (a line down the middle), NextChild (and a branch to the
		// right), LastChild (a line from the top to the middle and the branch), None, Single (across).
		[Fact]
		public void TreePainterDrawsTheIndentLinesAndThePlusMinusButtons() {
			using(Bitmap b = new Bitmap(120, 40))
			using(Graphics g = Graphics.FromImage(b)) {
				g.Clear(Color.White);
				TreePainter painter = new TreePainter();
				// Items draw in successive 17-wide cells from x 0, so their middles are at 8, 25,
				// 42, 59 and 76. At y 8 the second sample reads left of Root, right of NextChild
				// and LastChild, on None, and right of Single's middle, giving ". X X . X".
				painter.DrawIndents(g, new ArrayList { RowIndentItem.Root, RowIndentItem.NextChild, RowIndentItem.LastChild, RowIndentItem.None, RowIndentItem.Single },
					new RectangleF(0, 0, 17, 17), Brushes.Black);
				// Top, middle and bottom of each middle line, then the middle row left of the middle (or right for the branches).
				Assert.Equal("XXX XXX XX. ... .X. | . X X . X ", Marks(b, new[] { 0, 8, 16 }, new[] { 8, 25, 42, 59, 76 }) + "| " + Marks(b, new[] { 8 }, new[] { 3, 30, 47, 59, 70 }));
				ViewStyle style = new ViewStyle("Button");
				style.BackColor = Color.White;
				style.ForeColor = Color.Black;
				painter.ButtonStyle = style;
				painter.DrawButton(g, false, new RectangleF(90, 20, 9, 9));
				painter.DrawButton(g, true, new RectangleF(105, 20, 9, 9));
				// The collapsed button is a plus, the expanded one a minus.
				Assert.Equal("X X X X .. .", Marks(b, new[] { 24 }, new[] { 94, 92, 109 }) + Marks(b, new[] { 22 }, new[] { 94 }) + Marks(b, new[] { 22, 26 }, new[] { 109 }).Trim() + " " + Marks(b, new[] { 22 }, new[] { 101 }).Trim());
			}
		}
		static string Marks(Bitmap b, int[] ys, int[] xs) {
			string s = "";
			foreach(int x in xs) {
				foreach(int y in ys)
					s += b.GetPixel(x, y).ToArgb() == Color.Black.ToArgb() ? "X" : ".";
				s += " ";
			}
			return s;
		}

		[Fact]
		public void CellBricksDrawTheirTextAndTheGridLinesThePrintOptionsAsk() {
			using(PrintingSystem ps = new PrintingSystem()) {
				ViewStyle style = new ViewStyle("Row");
				AreasLink link = new AreasLink(ps);
				link.Detail = g => {
					g.DrawBrick(new BorderTextBrick(style, "Both", Pens.Red), new RectangleF(0, 0, 100, 20));
					g.DrawBrick(new TL_TextBrick(style, PrintOptionsFlags.PrintHorzLines, "Horz", Pens.Red), new RectangleF(0, 30, 100, 20));
					g.DrawBrick(new TL_TextBrick(style, PrintOptionsFlags.PrintVertLines, "Vert", Pens.Red), new RectangleF(0, 60, 100, 20));
				};
				link.CreateDocument();
				Bitmap page = Pages.Draw(ps, ps.Document.Pages[0]);
				Point o = Point.Round(GraphicsUnitConverter.DocToPixel(ps.PageSettings.UsefulPageRect).Location);
				string lines = "";
				foreach(int y in new[] { 0, 30, 60 })
					lines += Red(page, o.X + 50, o.Y + y) + Red(page, o.X + 50, o.Y + y + 20) + Red(page, o.X, o.Y + y + 10) + Red(page, o.X + 100, o.Y + y + 10) + " ";
				// Each cell: top, bottom, left, right line.
				Assert.Equal("XXXX XX.. ..XX ", lines);
				// Any dark pixel in the first cell's inner 38 by 16 area shows that its text was
				// drawn.
				bool text = false;
				for(int x = o.X + 2; x < o.X + 40; x++)
					for(int y = o.Y + 2; y < o.Y + 18; y++)
						text |= page.GetPixel(x, y).GetBrightness() < 0.4f;
				Assert.True(text);
			}
		}
		static string Red(Bitmap b, int x, int y) {
			// The 3 by 3 neighbourhood absorbs a one-pixel rounding offset in where the line
			// lands.
			for(int dx = -1; dx <= 1; dx++)
				for(int dy = -1; dy <= 1; dy++)
					if(b.GetPixel(x + dx, y + dy).ToArgb() == Color.Red.ToArgb()) return "X";
			return ".";
		}
	}
}
