/*
 * Tests the pixel layout and hit-testing of a multi-record vertical grid. Layout builds one fixed
 * grid and computes its view info for a 600×200 client. Each test checks the rectangles produced,
 * then changes one setting, recomputes and checks again. All the work runs inside Sta.Run with the
 * grid disposed at the end.
 */
using System.Drawing;
using DevExpress.SolriNex.Controls.XtraVerticalGrid;
using DevExpress.SolriNex.Controls.XtraVerticalGrid.Rows;
using DevExpress.SolriNex.Controls.XtraVerticalGrid.ViewInfo;
using Tests.Editors;
using Xunit;

namespace Tests.VerticalGrid {
	public class VerticalGridLayoutTests {
		// A category "Main" with the rows "Name" and "Age"; three records 100 wide, 10 apart, after
		// an 80-wide header and a 2-wide separator, with 1-pixel lines.
		static MultiRecordViewInfo Layout(VGridControl grid) {
			grid.RowHeaderWidth = 80;
			grid.RecordWidth = 100;
			grid.RecordsInterval = 10;
			grid.RecordCount = 3;
			BaseRow main = grid.Rows.Add(new CategoryRow("Main"));
			main.ChildRows.Add(new BaseRow("Name"));
			main.ChildRows.Add(new BaseRow("Age"));
			MultiRecordViewInfo vi = new MultiRecordViewInfo(grid);
			// The rows must be added before this call, because the view info is computed from
			// them; the 600-wide client leaves room after the 408-wide band.
			vi.CalcViewInfo(new Rectangle(0, 0, 600, 200));
			return vi;
		}

		[Fact]
		public void RecordsLieSideBySideAfterOneHeaderAndTheirEdgeIsHit() {
			Sta.Run(() => {
				using(VGridControl grid = new VGridControl()) {
					MultiRecordViewInfo vi = Layout(grid);
					// Records start at 83 (80 header, 2 separator, 1 line) and step by 112 (100
					// wide, a line, the 10 gap, a line), so the third spans 307–406, with its
					// right line at 407 giving 408.
					Assert.Equal(408, vi.ViewRects.BandWidth);
					BaseRowViewInfo name = (BaseRowViewInfo)vi.RowsViewInfo[1];
					Assert.Equal(new[] { 83, 195, 307 }, new[] { ((Rectangle)name.ValuesRects[0]).Left, ((Rectangle)name.ValuesRects[1]).Left, ((Rectangle)name.ValuesRects[2]).Left });
					Assert.Equal(100, ((Rectangle)name.ValuesRects[2]).Width);
					// Each gap starts just after a record's right line (183, then 295); the last
					// rect fills from the band's end to the client's 600.
					Assert.Equal(new object[] { new Rectangle(184, 0, 10, 200), new Rectangle(296, 0, 10, 200), new Rectangle(408, 0, 192, 200) }, vi.ViewRects.EmptyRects.ToArray());

					// x 185 lies one pixel into the first gap, and the +2 keeps the point inside
					// the Name row.
					Point edge = new Point(185, name.RowRect.Top + 2);
					VGridHitTest ht = vi.CalcHitTest(edge);
					Assert.Equal(HitInfoTypeEnum.RecordValueEdge, ht.HitInfoType);
					Assert.Same(name, ht.RowInfo);
					Assert.Equal(HitInfoTypeEnum.ValueCell, vi.CalcHitTest(new Point(250, edge.Y)).HitInfoType);
					grid.BehaviorOptions = BehaviorOptionsFlags.None;
					Assert.Equal(HitInfoTypeEnum.None, vi.CalcHitTest(edge).HitInfoType);

					// Without a gap neighbouring records share one line; a narrow client shows only
					// the records that at least partly fit.
					grid.RecordsInterval = 0;
					// With no gap the second record starts right after the first one's line at
					// 183. A third would start at 285, past the 250 client, so only two are laid
					// out and the band is clipped to 250.
					vi.CalcViewInfo(new Rectangle(0, 0, 250, 200));
					name = (BaseRowViewInfo)vi.RowsViewInfo[1];
					Assert.Equal(new object[] { new Rectangle(83, name.RowRect.Top, 100, name.RowRect.Height), new Rectangle(184, name.RowRect.Top, 100, name.RowRect.Height) }, name.ValuesRects.ToArray());
					Assert.Equal(250, vi.ViewRects.BandWidth);
					Assert.Empty(vi.ViewRects.EmptyRects);
				}
			});
		}

		[Fact]
		public void HeadersGetIndentsButtonLinesStylesAndCaption() {
			Sta.Run(() => {
				using(VGridControl grid = new VGridControl()) {
					MultiRecordViewInfo vi = Layout(grid);
					int h = vi.RC.rowHeight;
					BaseRowHeaderInfo main = ((BaseRowViewInfo)vi.RowsViewInfo[0]).HeaderInfo;
					Assert.Single(main.CategoryIndents);
					Assert.Empty(main.RowIndents);
					// The 9×9 button sits 3 in from the left and is centred in a row of height h
					// below the top line.
					Assert.Equal(new Rectangle(3, 1 + (h - 9) / 2, 9, 9), main.ExpandButtonRect);
					Assert.Same(vi.RC[DevExpress.SolriNex.Controls.Utils.ViewStyle.ExpandButton], main.ExpandButtonStyle);
					// 14 + 393 = 407, so the category's cells run up to the band's last line.
					Assert.Equal(new Rectangle(14, 1, 393, h), main.HeaderCellsRect);
					Assert.Equal("Main", ((RowCaptionInfo)main.CaptionsInfo[0]).Caption);

					grid.FocusedRow = grid.Rows[0].ChildRows[0];
					vi.CalcViewInfo(new Rectangle(0, 0, 600, 200));
					BaseRowHeaderInfo name = ((BaseRowViewInfo)vi.RowsViewInfo[1]).HeaderInfo;
					int y = name.HeaderRect.Top;
					Assert.Equal(new Rectangle(1, y, 13, h), name.CategoryIndents[0].Bounds);
					Assert.Same(grid.Rows[0].RowHeaderStyle, name.CategoryIndents[0].Style);
					Assert.Equal(new Rectangle(14, y, 13, h), name.RowIndents[0].Bounds);
					Assert.Equal(Rectangle.Empty, name.ExpandButtonRect);
					// The category indent (1–14) and row indent (14–27) come first, so the caption
					// cells fill 27–81 and meet the right line at 81.
					Assert.Equal(new Rectangle(27, y, 54, h), name.HeaderCellsRect);
					Assert.Same(vi.FocusedRowStyle, name.Style);
					Assert.Equal(14, name.LeftViewPoint);
					// The category strip goes on down, so only the row's own indent is underlined;
					// the caption has a right line and a bottom line.
					Assert.Equal(new object[] { new Rectangle(1 + 13, y, 1, h + 1), new Rectangle(14, y + h, 13, 1), new Rectangle(81, y, 1, h + 1), new Rectangle(27, y + h, 54, 1) },
						System.Array.ConvertAll(ToArray(name.LinesInfo), l => (object)l.Rect));
				}
			});
		}
		/// <summary>
		/// Copies the lines by index so Array.ConvertAll can map each one to its Rect.
		/// </summary>
		static LineInfo[] ToArray(Lines lines) {
			LineInfo[] res = new LineInfo[lines.Count];
			for(int i = 0; i < lines.Count; i++) res[i] = lines[i];
			return res;
		}
	}
}
