/*
 * Draws a checked list box item: the base painter draws the item, then the view info's check
 * painter draws its check mark with the current graphics cache and the item's style.
 */
using DevExpress.SolriNex.Controls.Utils;
using DevExpress.SolriNex.Controls.Utils.Drawing;
using DevExpress.SolriNex.Controls.XtraEditors.ViewInfo;

namespace DevExpress.SolriNex.Controls.XtraEditors.Drawing {
	#region Inherited classes
	public class PainterCheckedListBox: BasePainterListBox {
		protected override void DrawItemCore(ControlGraphicsInfoArgs info, BaseListBoxViewInfo.ItemInfo itemInfo, ListBoxDrawItemEventArgs e) {
			base.DrawItemCore(info, itemInfo, e);
			CheckedListBoxViewInfo.CheckedItemInfo ci = (CheckedListBoxViewInfo.CheckedItemInfo)itemInfo;
			ci.CheckArgs.Cache = info.Cache;
			ci.CheckArgs.BackStyle = e.Style;
			try {
				((CheckedListBoxViewInfo)info.ViewInfo).CheckMarkPainter.DrawObject(ci.CheckArgs);
			} 
			finally {
				// The cache is cleared even if drawing throws, so the item's stored check args
				// keep no graphics cache after this call.
				ci.CheckArgs.Cache = null;
			}
		}
	}
	#endregion
}
