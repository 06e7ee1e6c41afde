using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.SolriNex.Controls.XtraPrinting.Native;

namespace DevExpress.SolriNex.Controls.XtraPrinting {
	internal abstract partial class PSDocumentBase {
		partial class PageBuilder {
			/// <summary>
			/// The block of bricks of the next page starts at baseRect's location; it is as high as the
			/// useful page less the detail header and footer repeated on it, and ends at the next page
			/// break below the previous block's bottom: a break that ended a page is not used again when
			/// the next page starts above it (a brick shown from a new page). next starts at the block's
			/// right and bottom edges; filling the page moves it back to where a brick that does not fit
			/// begins.
			/// </summary>
			void PrepareNextPageData(out BrickList pageHeads, out BrickList pageFoots, out PointF next, RectangleF baseRect) {
				// The first page starts at the top; the block left from an earlier layout is no page before it.
				float usedBreaks = baseRect.Top > 0 ? brickBounds.Bottom : 0;
				brickBounds = baseRect;
				pageHeads = doc.GetDetailHead(brickBounds);
				pageFoots = doc.GetDetailFoot(brickBounds);
				AdjustBrickBounds(GetBrickListHeight(pageHeads) + GetBrickListHeight(pageFoots), baseRect);
				RectangleF rest = RectangleF.FromLTRB(brickBounds.Left, Math.Max(brickBounds.Top, usedBreaks), brickBounds.Right, brickBounds.Bottom);
				if(rest.Height > 0) brickBounds.Height = doc.pageBreakers.Break(rest).Bottom - brickBounds.Top;
				next = new PointF(brickBounds.Right, brickBounds.Bottom);
			}
		}
		/// <summary>
		/// Bricks of a report start in the document's brick list at offset.
		/// </summary>
		void BeginReport(PointF offset) {
			activeBrickList = bricks;
			bricks.BaseOffset = offset;
		}
		void EndReport() {
			activeBrickList = bricks;
		}
		void OnBeforeCreate() {
			CursorStorage.SetCursor(Cursors.WaitCursor);
		}
		void OnAfterCreate() {
			CursorStorage.RestoreCursor();
		}
	}
}
