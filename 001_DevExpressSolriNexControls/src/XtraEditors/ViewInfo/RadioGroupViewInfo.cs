/*
 * Lays out a radio group. CalcContentRect splits the content rectangle into a grid of equal cells
 * and fills GlyphRects and CaptionRects with one entry per item, which GetItemIndexAt then
 * searches. SelectedIndex finds the item whose Value equals the edit value.
 */
using System;
using System.Drawing;
using DevExpress.SolriNex.Controls.Utils;
using DevExpress.SolriNex.Controls.XtraEditors.Repository;

namespace DevExpress.SolriNex.Controls.XtraEditors.ViewInfo {
	/// <summary>
	/// The items in Columns columns (0 stands for one), row by row in cells of equal size; each
	/// cell holds the glyph at GlyphAlignment and the caption beside it.
	/// </summary>
	public class RadioGroupViewInfo : BaseEditViewInfo {
		Rectangle[] glyphRects, captionRects;
		public RadioGroupViewInfo(RepositoryItem item) : base(item) {
			// Both fields share one empty array until the first layout replaces them.
			glyphRects = captionRects = new Rectangle[0];
		}
		public new RepositoryItemRadioGroup Item { get { return base.Item as RepositoryItemRadioGroup; } }
		public Rectangle[] GlyphRects { get { return glyphRects; } }
		public Rectangle[] CaptionRects { get { return captionRects; } }
		/// <summary>
		/// The focus rectangle is on by default, so the content is inset by one pixel on each side.
		/// </summary>
		public override bool DefaultAllowDrawFocusRect { get { return true; } }
		public int SelectedIndex {
			get {
				for(int i = 0; i < Item.Items.Count; i ++)
					if(object.Equals(Item.Items[i].Value, EditValue)) return i;
				return -1;
			}
		}
		protected override void CalcContentRect(Rectangle bounds) {
			base.CalcContentRect(bounds);
			// Columns is held between 1 and the item count: 5 items with Columns 0 or 1 give 1
			// column, 3 gives 3 and 9 gives 5. Rows round up, so 5 items in 3 columns take 2 rows.
			int count = Item.Items.Count, columns = Math.Max(1, Math.Min(Item.Columns, Math.Max(1, count)));
			int rows = Math.Max(1, (count + columns - 1) / columns);
			glyphRects = new Rectangle[count];
			captionRects = new Rectangle[count];
			Rectangle r = ContentRect;
			int size = CheckEditViewInfo.GlyphSize;
			HorzAlignment align = Item.GlyphAlignment == HorzAlignment.Default ? HorzAlignment.Near : Item.GlyphAlignment;
			for(int i = 0; i < count; i ++) {
				// Multiplying before dividing spreads the rounding: a width of 100 in 3 columns
				// places the cells at 0, 33 and 66, each 33 wide.
				Rectangle cell = new Rectangle(r.X + r.Width * (i % columns) / columns, r.Y + r.Height * (i / columns) / rows, r.Width / columns, r.Height / rows);
				int x = align == HorzAlignment.Far ? cell.Right - size - 2 : (align == HorzAlignment.Center ? cell.X + (cell.Width - size) / 2 : cell.X + 2);
				glyphRects[i] = new Rectangle(x, cell.Y + (cell.Height - size) / 2, size, size);
				if(align == HorzAlignment.Center) continue;
				// A caption loses the glyph plus 7 pixels; for Near it starts 3 pixels after the
				// glyph, and for Far it starts 2 pixels into the cell.
				captionRects[i] = new Rectangle(align == HorzAlignment.Near ? x + size + 3 : cell.X + 2, cell.Y, cell.Width - size - 7, cell.Height);
			}
		}
		/// <summary>
		/// The item whose cell holds the point; -1 outside them.
		/// </summary>
		public int GetItemIndexAt(Point p) {
			for(int i = 0; i < glyphRects.Length; i ++)
				if(glyphRects[i].Contains(p) || captionRects[i].Contains(p)) return i;
			return -1;
		}
	}
}
