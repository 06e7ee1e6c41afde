/*
 * Lays out each checked list box item. The item's text area is moved past a check-mark column, and
 * the mark is centered vertically in that column. The check painter comes lazily from the owner's
 * look and feel and is replaced when the painters update. Each item's check state is copied into
 * its own check args during layout.
 */
using System.Drawing;
using System.Windows.Forms;

using DevExpress.SolriNex.Controls.Utils;
using DevExpress.SolriNex.Controls.Utils.Drawing;

namespace DevExpress.SolriNex.Controls.XtraEditors.ViewInfo {
	public class CheckedListBoxViewInfo: BaseListBoxViewInfo {
		CheckObjectPainter checkMarkPainter;
		public CheckedListBoxViewInfo(CheckedListBoxControl listBox): base(listBox) {
			this.checkMarkPainter = null;
		}
		protected BaseCheckedListBoxControl OwnerControl { get { return base.OwnerControl as BaseCheckedListBoxControl; } }
		public Size CheckMarkSize {
			get {
				CheckObjectInfoArgs args = new CheckObjectInfoArgs(null);
				args.GlyphAlignment = HorzAlignment.Center;
				return CheckMarkPainter.CalcObjectMinBounds(args).Size;
			}
		}
		protected static int CheckMarkIndent { get { return 2; } }
		/// <summary>
		/// With a 13-pixel-wide mark this is 13 + 2 * 2 = 17.
		/// </summary>
		public int FullMarkWidth { get { return CheckMarkSize.Width + 2 * CheckMarkIndent; } }
		public CheckObjectPainter CheckMarkPainter {
			get { 
				if(checkMarkPainter == null)
					UpdatePainters();
				return checkMarkPainter; 
			}
		}
		protected override BaseListBoxViewInfo.ItemInfo CalcItemInfo(Rectangle bounds, object item, string itemText, int itemIndex) {
			Rectangle r = new Rectangle(bounds.Left + FullMarkWidth, 
											bounds.Top,
											bounds.Width - FullMarkWidth,
											bounds.Height);
			// In right-to-left mode the text area starts at bounds.Left again, and the mark takes
			// the right end of the row.
			if(Model.IsRightToLeft) r.X -= FullMarkWidth;
			CheckedItemInfo itemInfo = new CheckedItemInfo(r, item, itemText, itemIndex,
				OwnerControl.GetItemCheckState(itemIndex));
			// The constructor receives the narrowed text rectangle, and Bounds is then set back to
			// the full row.
			itemInfo.Bounds = bounds;
			// Vertical centering uses integer division: for a 20-pixel row and a 13-pixel mark the
			// mark starts 3 pixels below the top.
			itemInfo.CheckArgs.Bounds = new Rectangle(
				new Point(Model.IsRightToLeft ?  
					bounds.Right - FullMarkWidth + CheckMarkIndent : 
					bounds.Left + CheckMarkIndent, 
				bounds.Top + (bounds.Height - CheckMarkSize.Height) / 2),
				CheckMarkSize);
			itemInfo.CheckArgs.LookAndFeel = OwnerControl.LookAndFeel;
			CheckMarkPainter.CalcObjectBounds(itemInfo.CheckArgs);
			return itemInfo;
		}
		protected override void UpdatePainters() {
			this.checkMarkPainter = CheckPainterHelper.GetPainter(OwnerControl.LookAndFeel);
			base.UpdatePainters();
		}
		public class CheckedItemInfo: BaseListBoxViewInfo.ItemInfo {
			CheckObjectInfoArgs checkArgs;
			public CheckedItemInfo(Rectangle rect, object item, string text, int index, CheckState checkState): base(rect, item, text, index) {
				this.checkArgs = new CheckObjectInfoArgs(null);
				this.checkArgs.CheckState = checkState;
				this.checkArgs.GlyphAlignment = HorzAlignment.Center;
			}
			public CheckObjectInfoArgs CheckArgs { get { return checkArgs; } }
		}
	}
}
