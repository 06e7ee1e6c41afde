/*
 * Lays out a check editor. The content rectangle from the base is split into a square glyph of
 * GlyphSize and a caption rectangle. The text comes from the item's Caption rather than from the
 * edit value, and CheckState maps the edit value through the item. The state gains Pressed while
 * CheckPressed is set or PressedInfo lies inside the editor.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.SolriNex.Controls.Utils;
using DevExpress.SolriNex.Controls.Utils.Drawing;
using DevExpress.SolriNex.Controls.XtraEditors.Repository;

namespace DevExpress.SolriNex.Controls.XtraEditors.ViewInfo {
	/// <summary>
	/// A check glyph beside the caption: Near puts it left, Far right, Center alone in the middle.
	/// The glyph shows pressed while Space or the mouse holds it.
	/// </summary>
	public class CheckEditViewInfo : BaseEditViewInfo {
		public const int GlyphSize = 13;
		bool checkPressed;
		EditHitInfo pressedInfo;
		Rectangle checkRect, captionRect;
		public CheckEditViewInfo(RepositoryItem item) : base(item) {
			pressedInfo = EditHitInfo.Empty;
		}
		public new RepositoryItemCheckEdit Item { get { return base.Item as RepositoryItemCheckEdit; } }
		public bool CheckPressed { get { return checkPressed; } set { checkPressed = value; } }
		public EditHitInfo PressedInfo { get { return pressedInfo; } set { pressedInfo = value; } }
		public CheckState CheckState { get { return Item.GetStateByValue(EditValue); } }
		public Rectangle CheckRect { get { return checkRect; } }
		public Rectangle CaptionRect { get { return captionRect; } }
		public override void Clear() {
			base.Clear();
			// Clearing captionRect here matters because a Center layout never assigns it, which
			// leaves the caption empty.
			checkRect = captionRect = Rectangle.Empty;
		}
		/// <summary>
		/// The shown text is the item's caption, whatever the value is.
		/// </summary>
		protected override string GetDisplayText() { return Item.Caption; }
		protected override void CalcContentRect(Rectangle bounds) {
			base.CalcContentRect(bounds);
			Rectangle r = ContentRect;
			HorzAlignment align = Item.GlyphAlignment == HorzAlignment.Default ? HorzAlignment.Near : Item.GlyphAlignment;
			// Example: content at X 0 and 100 wide puts the glyph at X 1 for Near, at 100 - 13 - 1
			// = 86 for Far, and at (100 - 13) / 2 = 43 for Center.
			int x = align == HorzAlignment.Far ? r.Right - GlyphSize - 1 : (align == HorzAlignment.Center ? r.X + (r.Width - GlyphSize) / 2 : r.X + 1);
			checkRect = new Rectangle(x, r.Y + (r.Height - GlyphSize) / 2, GlyphSize, GlyphSize);
			if(align == HorzAlignment.Center) return;
			captionRect = r;
			// The caption loses the glyph plus 4 pixels. For Far it keeps r.X and ends before the
			// glyph; for Near it starts 3 pixels after the glyph (1 + 13 + 3 = 17).
			captionRect.Width -= GlyphSize + 4;
			if(align == HorzAlignment.Near) captionRect.X = checkRect.Right + 3;
		}
		protected override Size CalcContentSize(Graphics g) {
			Size s = base.CalcContentSize(g);
			// The glyph and its 4-pixel gap are added to the text width, and the height is never
			// less than the glyph.
			return new Size(s.Width + GlyphSize + 4, Math.Max(s.Height, GlyphSize));
		}
		/// <summary>
		/// Pressed joins the state while the glyph is held.
		/// </summary>
		protected override bool UpdateObjectState() {
			ObjectState old = State;
			base.UpdateObjectState();
			// Pressed is OR-ed onto the base state, so Hot and Pressed can be set together; a
			// disabled view never shows Pressed.
			if(Enabled && (CheckPressed || PressedInfo.IsInEdit)) State |= ObjectState.Pressed;
			return old != State;
		}
	}
}
