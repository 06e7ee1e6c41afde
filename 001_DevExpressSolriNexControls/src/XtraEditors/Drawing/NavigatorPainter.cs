using System;
using DevExpress.SolriNex.Controls.XtraEditors.ViewInfo;

namespace DevExpress.SolriNex.Controls.XtraEditors.Drawing {
	/// <summary>
	/// The navigator's background and border, then its buttons and text.
	/// </summary>
	public class NavigatorPainter : BaseControlPainter {
		protected override void DrawContent(ControlGraphicsInfoArgs info) {
			base.DrawContent(info);
			NavigatorBase navigator = (NavigatorBase)((BaseStyleControlViewInfo)info.ViewInfo).OwnerControl;
			navigator.Buttons.ViewInfo.Draw(info.Cache);
		}
	}
}
