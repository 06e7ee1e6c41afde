/*
 * Lays out and paints a navigator's row. Calc rebuilds one NavigatorButtonViewInfo for each
 * visible button from left to right, then a NavigatorTextViewInfo in the space that remains. Draw
 * paints each button through its own painter and then the text with the buttons' style. The
 * lookups search the list that Calc filled, so Calc must run before them and before Draw.
 * NavigatorObjectViewInfo is the shared base that links each element back to this layout and its
 * buttons.
 */
using System;
using System.Drawing;
using DevExpress.SolriNex.Controls.LookAndFeel;
using DevExpress.SolriNex.Controls.Utils.Drawing;

namespace DevExpress.SolriNex.Controls.XtraEditors.ViewInfo {
	/// <summary>
	/// One element of a navigator's row: a button or the text.
	/// </summary>
	public abstract class NavigatorObjectViewInfo {
		NavigatorButtonsViewInfo viewInfo;
		protected NavigatorObjectViewInfo(NavigatorButtonsViewInfo viewInfo) {
			this.viewInfo = viewInfo;
		}
		public NavigatorButtonsViewInfo ViewInfo { get { return viewInfo; } }
		public NavigatorButtonsBase Buttons { get { return viewInfo.Buttons; } }
		public abstract Rectangle Bounds { get; set; }
		public abstract Size MinSize { get; }
	}
	/// <summary>
	/// The layout of a navigator: its visible buttons from the left at their minimum width, then the
	/// text in the rest, each element as high as the client area.
	/// </summary>
	public class NavigatorButtonsViewInfo {
		NavigatorButtonsBase buttons;
		GraphicsInfo gInfo;
		NavigatorObjectViewInfoCollection buttonInfos;
		NavigatorTextViewInfo textInfo;
		public NavigatorButtonsViewInfo(NavigatorButtonsBase buttons) {
			this.buttons = buttons;
			gInfo = new GraphicsInfo();
			// textInfo stays null until the first Calc, and Draw checks for that.
			buttonInfos = new NavigatorObjectViewInfoCollection();
		}
		public NavigatorButtonsBase Buttons { get { return buttons; } }
		public GraphicsInfo GInfo { get { return gInfo; } }
		public UserLookAndFeel LookAndFeel { get { return buttons.Owner.LookAndFeel; } }
		/// <summary>
		/// The buttons take no keyboard focus.
		/// </summary>
		public NavigatorButton FocusedButton { get { return null; } }
		public NavigatorObjectViewInfoCollection ButtonInfos { get { return buttonInfos; } }
		public NavigatorTextViewInfo TextInfo { get { return textInfo; } }
		public void Calc(Rectangle client) {
			// The list is emptied on each Calc, so infos for buttons that were hidden or removed
			// do not remain.
			buttonInfos.Clear();
			int x = client.X;
			for(int i = 0; i < buttons.Count; i ++) {
				if(!buttons[i].Visible) continue;
				NavigatorButtonViewInfo info = new NavigatorButtonViewInfo(this, buttons[i]);
				// A button is at least as wide as the row is high: with a row 20 high, a minimum
				// width of 14 gives 20 and a minimum width of 30 gives 30.
				int width = Math.Max(info.MinSize.Width, client.Height);
				info.Bounds = new Rectangle(x, client.Y, width, client.Height);
				x += width;
				buttonInfos.Add(info);
			}
			textInfo = new NavigatorTextViewInfo(this);
			// The text width stays at 0 when the buttons run past the client area.
			textInfo.Bounds = new Rectangle(x, client.Y, Math.Max(0, client.Right - x), client.Height);
		}
		public NavigatorButtonViewInfo GetButtonInfo(NavigatorButton button) {
			foreach(NavigatorButtonViewInfo info in buttonInfos)
				if(info.Button == button) return info;
			return null;
		}
		public NavigatorButtonViewInfo GetButtonInfoAt(Point p) {
			foreach(NavigatorButtonViewInfo info in buttonInfos)
				if(info.Bounds.Contains(p)) return info;
			return null;
		}
		public void Draw(GraphicsCache cache) {
			foreach(NavigatorButtonViewInfo info in buttonInfos) {
				// Each button's info args are refreshed with this cache before the button is
				// drawn.
				info.UpdateInfoArgs(cache);
				info.Painter.DrawObject(info.InfoArgs);
			}
			if(textInfo == null) return;
			Size offset = textInfo.OffSet;
			Rectangle r = textInfo.Bounds;
			buttons.Style.DrawString(cache.Graphics, textInfo.Text, new Rectangle(offset.Width, r.Y, r.Right - offset.Width, r.Height));
		}
	}
}
