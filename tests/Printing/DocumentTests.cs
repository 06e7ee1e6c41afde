using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using DevExpress.SolriNex.Controls.XtraPrinting;
using DevExpress.SolriNex.Controls.XtraPrinting.Native;
using Tests.Editors;
using Xunit;

namespace Tests.Printing {
	public class DocumentTests {
		[Fact]
		public void RowsFlowOverA4PagesWithTheirHeadersAndFooters() {
			// Building a document shows the wait cursor: a UI thread's work, as in a program.
			Sta.Run(() => {
				using(PrintingSystem ps = Pages.A4()) {
					AreasLink link = new AreasLink(ps);
					link.PageHeader = g => Pages.Text(g, "Page header", 0, 0, 200, 20);
					link.ReportHeader = g => Pages.Text(g, "Report", 0, 0, 300, 40);
					link.DetailHeader = g => Pages.Text(g, "Name", 0, 0, 200, 20);
					link.Detail = g => { for(int i = 0; i < 120; i++) Pages.Text(g, "Row " + i, 0, i * 20, 200, 20); };
					link.PageFooter = g => Pages.Text(g, "Page footer", 0, 0, 200, 20);
					link.CreateDocument();
					// A4 is 1169 x 827 hundredths of an inch, less one inch of margin each side: 9.69 inches
					// high, 930 pixels, less the page header and footer: 890 pixels. The first page holds the
					// report header (40) and the detail header (20): 41 rows; later pages repeat the detail
					// header: 43 rows; 41 + 43 + 36 = 120. Bounds are in document units (1/300 inch).
					Assert.Equal(3, ps.Document.PageCount);
					int[] firstRows = { 0, 41, 84 };
					for(int p = 0; p < 3; p++) {
						List<KeyValuePair<string, RectangleF>> texts = Pages.Texts(ps.Document.Pages[p]);
						Assert.Equal("Page header", texts[0].Key);
						Assert.Equal(300, texts[0].Value.Top, 1);
						Assert.Equal("Page footer", texts[texts.Count - 1].Key);
						Assert.Equal((1169 - 100) * 3 - 62.5, texts[texts.Count - 1].Value.Top, 1);
						int header = p == 0 ? 2 : 1;
						Assert.Equal("Name", texts[header].Key);
						Assert.Equal("Row " + firstRows[p], texts[header + 1].Key);
						Assert.Equal(texts[header].Value.Bottom, texts[header + 1].Value.Top, 1);
					}
					Assert.Equal(41 + 4, Pages.Texts(ps.Document.Pages[0]).Count);
					Assert.Equal(36 + 3, Pages.Texts(ps.Document.Pages[2]).Count);
					// Margins of 5.45 inches leave 0.37 inch, room for the detail header but not for the
					// report header (0.42 inch), which is never split: they are set back to one inch.
					ps.PageSettings.Margins = new Margins(100, 100, 545, 545);
					Assert.Equal(3, ps.Document.PageCount);
				}
			});
		}

		/// <summary>
		/// "tall" (400 pixels, its top 700 pixels down) crosses the first page's bottom at 930.
		/// </summary>
		static Page[] Layout(Action<CustomBrick> second, Action<CustomBrick> tall) {
			PrintingSystem ps = Pages.A4();
			AreasLink link = new AreasLink(ps);
			link.Detail = g => {
				Pages.Text(g, "first", 0, 0, 200, 20);
				second(Pages.Text(g, "second", 0, 300, 200, 20));
				tall(Pages.Text(g, "tall", 0, 700, 200, 400));
			};
			link.CreateDocument();
			Page[] pages = new Page[ps.Document.PageCount];
			for(int i = 0; i < pages.Length; i++) pages[i] = ps.Document.Pages[i];
			return pages;
		}
		static string Names(Page page) {
			return string.Join(",", Pages.Texts(page).ConvertAll(t => t.Key));
		}

		[Fact]
		public void ABrickOverThePageEdgeMovesSplitsOrStartsANewPage() {
			// Building a document shows the wait cursor: a UI thread's work, as in a program.
			Sta.Run(() => {
				Page[] moved = Layout(b => { }, b => { });
				Assert.Equal(new[] { "first,second", "tall" }, Array.ConvertAll(moved, Names));
				Assert.Equal(300, Pages.Texts(moved[1])[0].Value.Top, 1);
				Page[] split = Layout(b => { }, b => b.Separable = true);
				Assert.Equal(new[] { "first,second,tall", "tall" }, Array.ConvertAll(split, Names));
				// The second part starts above the useful rect (300) by what the first page showed: from its
				// top (700 pixels) to the page's useful height (969 hundredths of an inch).
				Assert.Equal(300 - ((1169 - 200) * 3 - 700 * 300f / 96), Pages.Texts(split[1])[0].Value.Top, 1);
				Page[] fromNewPage = Layout(b => b.ShowFromNewPage(), b => { });
				Assert.Equal(new[] { "first", "second,tall" }, Array.ConvertAll(fromNewPage, Names));
			});
		}

		[Fact]
		public void ClearedSubreportsLeaveNoCurrentOffset() {
			SubrepList subreps = new SubrepList();
			subreps.AddSubrep(new PointF(10, 20));
			subreps.Clear();
			Assert.Equal(PointF.Empty, subreps.CurrentOffset);
		}
	}
}
