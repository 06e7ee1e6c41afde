using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.SolriNex.Controls.XtraEditors.Popup {
	/// <summary>
	/// A sizeable popup whose size bar holds a close button; the button closes the popup and keeps
	/// what it holds.
	/// </summary>
	[ToolboxItem(false)]
	public class CustomBlobPopupForm : PopupBaseSizeableForm {
		SimpleButton closeButton;
		public CustomBlobPopupForm(PopupBaseEdit ownerEdit) : base(ownerEdit) {
			closeButton = new SimpleButton();
			closeButton.Text = "Close";
			closeButton.AllowFocus = false;
			closeButton.Click += new EventHandler(OnCloseButtonClick);
			Controls.Add(closeButton);
		}
		protected override PopupBaseFormViewInfo CreateViewInfo() { return new CustomBlobPopupFormViewInfo(this); }
		public new CustomBlobPopupFormViewInfo ViewInfo { get { return base.ViewInfo as CustomBlobPopupFormViewInfo; } }
		public SimpleButton CloseButton { get { return closeButton; } }
		void OnCloseButtonClick(object sender, EventArgs e) { OwnerEdit.ClosePopup(); }
		protected override void UpdateControlPositions() {
			closeButton.Visible = ViewInfo.ShowSizeBar;
			closeButton.Bounds = ViewInfo.CloseButtonRect;
		}
	}
	/// <summary>
	/// Places the close button at the near end of the size bar, as high as the bar allows.
	/// </summary>
	public class CustomBlobPopupFormViewInfo : PopupBaseSizeableFormViewInfo {
		static readonly Size CloseButtonSize = new Size(50, 20);
		Rectangle closeButtonRect;
		public CustomBlobPopupFormViewInfo(PopupBaseForm form) : base(form) { }
		public Rectangle CloseButtonRect { get { return closeButtonRect; } }
		protected override int CalcSizeBarContentHeight() { return CloseButtonSize.Height; }
		protected override void CalcContentRect(Rectangle bounds) {
			base.CalcContentRect(bounds);
			closeButtonRect = Rectangle.Empty;
			if(!ShowSizeBar) return;
			closeButtonRect = new Rectangle(SizeBarRect.X + 2, SizeBarRect.Y + (SizeBarRect.Height - CloseButtonSize.Height) / 2, CloseButtonSize.Width, CloseButtonSize.Height);
		}
	}
}
