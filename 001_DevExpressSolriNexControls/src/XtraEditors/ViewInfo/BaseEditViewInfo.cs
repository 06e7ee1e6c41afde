/*
 * Lays out an editor whose settings come from a repository item. The UpdateFromOwner step of
 * CalcViewInfo copies the owner editor's value, Enabled and focus. The text is measured with the
 * paint style before the base rectangles are computed. DisplayText is rebuilt lazily from the item
 * whenever RefreshDisplayText is set. Because PaintStyle switches to the item's focused
 * appearance, measured sizes can differ with focus.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.SolriNex.Controls.Utils;
using DevExpress.SolriNex.Controls.Utils.Drawing;
using DevExpress.SolriNex.Controls.XtraEditors.Repository;

namespace DevExpress.SolriNex.Controls.XtraEditors.ViewInfo {
	/// <summary>
	/// The layout of an editor from its repository item and edit value. The display text is built
	/// again after each change of the value or the settings.
	/// </summary>
	public class BaseEditViewInfo : BaseControlViewInfo {
		RepositoryItem item;
		protected object fEditValue;
		protected string fDisplayText;
		protected bool toolTipInfoCalculated;
		/// <summary>
		/// refreshDisplayText marks fDisplayText as stale; the DisplayText getter rebuilds the text
		/// and clears the mark.
		/// </summary>
		bool refreshDisplayText, showTextToolTip;
		Size textSize;
		public BaseEditViewInfo(RepositoryItem item) {
			this.item = item;
			Reset();
		}
		protected override void Assign(BaseControlViewInfo info) {
			base.Assign(info);
			BaseEditViewInfo edit = info as BaseEditViewInfo;
			// A plain control view info brings only the base fields.
			if(edit == null) return;
			fEditValue = edit.fEditValue;
			fDisplayText = edit.fDisplayText;
			textSize = edit.textSize;
		}
		public override void Reset() {
			base.Reset();
			fEditValue = null;
			fDisplayText = string.Empty;
			// Makes the first read of DisplayText ask the item.
			refreshDisplayText = true;
			textSize = Size.Empty;
		}
		public RepositoryItem Item { get { return item; } }
		public BaseEdit OwnerEdit { get { return item.OwnerEdit; } }
		protected override Control Owner { get { return OwnerEdit; } }
		public override ViewStyle Style { get { return Item.Style; } }
		/// <summary>
		/// While focused, painting and measuring use AppearanceFocused, so a change of focus can
		/// change colours and text sizes.
		/// </summary>
		public override ViewStyle PaintStyle { get { return Focused ? Item.AppearanceFocused : Item.Style; } }
		public virtual object EditValue {
			get { return fEditValue; }
			set {
				fEditValue = value;
				// Setting the value always marks the text stale, even when the new value is equal,
				// and then lets subclasses react.
				RefreshDisplayText = true;
				OnEditValueChanged();
			}
		}
		protected virtual void OnEditValueChanged() { }
		protected override void UpdateFromOwner() {
			UpdateFromEditor();
		}
		protected virtual void UpdateFromEditor() {
			// The text is marked stale on every update, even without an owner, so a change of the
			// item's settings shows after the next calculation even when the value is the same.
			RefreshDisplayText = true;
			if(OwnerEdit == null) return;
			// The comparison keeps an unchanged value from running OnEditValueChanged again.
			if(!object.Equals(fEditValue, OwnerEdit.EditValue)) EditValue = OwnerEdit.EditValue;
			Enabled = OwnerEdit.Enabled;
			Focused = OwnerEdit.EditorContainsFocus;
		}
		protected override BorderPainter GetBorderPainter() {
			return BorderHelper.GetPainter(Item.BorderStyle, Item.LookAndFeel);
		}
		protected override void CalcRects() {
			// The text is measured before base.CalcRects so the rectangle steps can use TextSize;
			// GInfo holds the graphics here because CalcViewInfo added them.
			textSize = CalcTextSizeCore(GInfo.Graphics, DisplayText, 0);
			base.CalcRects();
		}
		protected override void CalcFocusRect(Rectangle bounds) {
			fFocusRect = AllowDrawFocusRect ? bounds : Rectangle.Empty;
		}
		public override Size CalcBestFit(Graphics g) {
			GInfo.AddGraphics(g);
			try {
				Size s = CalcContentSize(GInfo.Graphics);
				// The border width is read as the X of the client rectangle of a 100 by 100 test
				// rectangle at the origin. Example: a 50 by 15 text with a 2-pixel border and a
				// focus rectangle fits in 56 by 21.
				int border = BorderPainter.GetObjectClientRectangle(new ObjectInfoArgs(null, new Rectangle(0, 0, 100, 100), State)).X;
				int focus = DefaultAllowDrawFocusRect ? 1 : 0;
				return new Size(s.Width + (border + focus) * 2, s.Height + (border + focus) * 2);
			} finally {
				GInfo.ReleaseGraphics();
			}
		}
		protected virtual Size CalcContentSize(Graphics g) {
			return CalcTextSizeCore(g, DisplayText, 0);
		}
		protected virtual int CalcMinHeightCore(Graphics g) {
			return CalcTextSizeCore(g, fDisplayText, 0).Height;
		}
		/// <summary>
		/// An empty text still has the height of one line.
		/// </summary>
		protected virtual Size CalcTextSizeCore(Graphics g, string s, int width) {
			// g is replaced by whatever AddGraphics returns before any measuring; the matching
			// release is in finally.
			g = GInfo.AddGraphics(g);
			try {
				bool empty = s == null || s.Length == 0;
				// For empty text the one-line sample "Wg" is measured for its height, and the
				// width is then set to 0.
				Size size = Size.Ceiling(PaintStyle.CalcTextSize(g, empty ? "Wg" : s, width));
				if(empty) size.Width = 0;
				return size;
			} finally {
				GInfo.ReleaseGraphics();
			}
		}
		public virtual EditHitInfo CalcHitInfo(Point p) {
			EditHitInfo hi = new EditHitInfo();
			// Outside Bounds the hit test stays None.
			if(Bounds.Contains(p)) hi.SetHitTest(EditHitTest.InEdit);
			return hi;
		}
		protected virtual string GetDisplayText() {
			return Item.GetDisplayText(EditValue);
		}
		public string DisplayText {
			get {
				if(RefreshDisplayText) {
					fDisplayText = GetDisplayText();
					refreshDisplayText = false;
				}
				return fDisplayText;
			}
		}
		public bool RefreshDisplayText { get { return refreshDisplayText; } set { refreshDisplayText = value; } }
		protected virtual ToolTipControlInfo CalcTextToolTipInfo(Point point) { return null; }
		protected virtual void CalcShowHint() {
			// Marks the hint as calculated; at this level no text tooltip is ever shown.
			toolTipInfoCalculated = true;
			showTextToolTip = false;
		}
		public bool ShowTextToolTip { get { return showTextToolTip; } set { showTextToolTip = value; } }
		public virtual bool DefaultAllowDrawFocusRect { get { return false; } }
		/// <summary>
		/// A focus rectangle is laid out only when the view draws one by default and the item
		/// allows focus.
		/// </summary>
		public bool AllowDrawFocusRect { get { return DefaultAllowDrawFocusRect && Item.AllowFocused; } }
		public virtual bool DrawFocusRect { get { return Focused && Item.AllowFocused; } }
		public virtual bool AllowDrawContent { get { return true; } }
		public virtual bool IsSupportIncrementalSearch { get { return false; } }
		/// <summary>
		/// The background is filled only when its colour is fully opaque.
		/// </summary>
		public bool FillBackground { get { return PaintStyle.BackColor.A == 255; } }
		public bool IsDataEmpty { get { return Item.IsNullValue(EditValue); } }
		protected bool ShowFieldBindings { get { return false; } }
		protected string GetDataBindingText() { return string.Empty; }
		public Size TextSize { get { return textSize; } }
		public StringFormat StrFormat { get { return PaintStyle.StrFormat; } }
	}
}
