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
			/// break. next starts at the block's right and bottom edges; filling the page moves it back to
			/// where a brick that does not fit begins.
			/// </summary>
			void PrepareNextPageData(out BrickList pageHeads, out BrickList pageFoots, out PointF next, RectangleF baseRect) {
				brickBounds = baseRect;
				pageHeads = doc.GetDetailHead(brickBounds);
				pageFoots = doc.GetDetailFoot(brickBounds);
				AdjustBrickBounds(GetBrickListHeight(pageHeads) + GetBrickListHeight(pageFoots), baseRect);
				brickBounds = doc.pageBreakers.Break(brickBounds);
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
