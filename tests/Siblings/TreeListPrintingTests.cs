using System.Collections;
using System.Drawing;
using DevExpress.SolriNex.Controls.Utils;
using DevExpress.SolriNex.Controls.XtraTreeList;
using DevExpress.SolriNex.Controls.XtraTreeList.Columns;
using DevExpress.SolriNex.Controls.XtraTreeList.Printing;
using Tests.Editors;
using Xunit;

namespace Tests.Siblings {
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
					Assert.Equal(row.Font.Height + 4, after);
					Assert.True(after > before);
					// The same style set again is no change: the tree list keeps its heights.
					row.Font = System.Windows.Forms.Control.DefaultFont;
					tl.Styles["Row"] = row;
					Assert.Equal(after, tl.ViewInfo.RowHeight);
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
			Assert.Null(list[3]);
		}
	}
}
