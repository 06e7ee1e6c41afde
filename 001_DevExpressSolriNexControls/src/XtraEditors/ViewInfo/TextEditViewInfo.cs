/*
 * Lays out a text editor's view: CalcContentRect fits a mask box rectangle inside the content area
 * at the text's height and vertical alignment, and Offset, Assign, Reset, the text tooltip and
 * CalcShowHint then rely on that rectangle. The class also masks or re-cases the display text and
 * measures the minimum height from sample text.
 */
namespace DevExpress.SolriNex.Controls.XtraEditors.ViewInfo {
	using DevExpress.SolriNex.Controls.XtraEditors.Drawing;
	using System;
	using System.Drawing;
	using DevExpress.SolriNex.Controls.XtraEditors.Repository;
	using System.Windows.Forms;
	using DevExpress.SolriNex.Controls.Utils;

	public class TextEditViewInfo : BaseEditViewInfo {
		protected Rectangle fMaskBoxRect;
		public TextEditViewInfo(RepositoryItem item) : base(item) {}
		protected override void Assign(BaseControlViewInfo info) {
			base.Assign (info);
			TextEditViewInfo editInfo = info as TextEditViewInfo;
			if(editInfo == null) return;
			fMaskBoxRect = editInfo.fMaskBoxRect;
		}
		public virtual Rectangle MaskBoxRect { get { return fMaskBoxRect; } }
		public RepositoryItemTextEdit Item { get { return base.Item as RepositoryItemTextEdit; } }
		public override void Reset() {
			fMaskBoxRect = Rectangle.Empty;
			base.Reset();
		}
		/// <summary>
		/// The mask box is allowed unless field bindings are shown and the binding text is not
		/// empty.
		/// </summary>
		public virtual bool AllowMaskBox { get { return !ShowFieldBindings || GetDataBindingText() == ""; } }
		public virtual bool AllowDrawText { get { return true; } }
		public override bool DefaultAllowDrawFocusRect { get { return true; } }

		/// <summary>
		/// Content is drawn here only when there is no owner editor or the mask box is not allowed.
		/// </summary>
		public override bool AllowDrawContent { get { return OwnerEdit == null || !AllowMaskBox; } }
		public TextEdit OwnerEdit { get { return base.OwnerEdit as TextEdit; } }
		protected override void CalcContentRect(Rectangle bounds) { 
			base.CalcContentRect(bounds);
			fMaskBoxRect = ContentRect;
			// If the text is at least as tall as the content area, the mask box keeps the full
			// content rectangle. Example: content Y=10 and height 20 with text height 14,
			// centered, gives Y = 10 + (20 - 14) / 2 = 13 and height 14.
			if(this.TextSize.Height >= ContentRect.Height) return;
			int textHeight = this.TextSize.Height;
			switch(PaintStyle.VAlignment) {
				case VertAlignment.Bottom:
					fMaskBoxRect.Y = this.ContentRect.Bottom - textHeight;
					break;
				case VertAlignment.Top:
					break;
				default:
					fMaskBoxRect.Y = ContentRect.Y + (ContentRect.Height - textHeight) / 2;
					break;
			}
			fMaskBoxRect.Height = textHeight;
		}
		public override bool IsSupportIncrementalSearch { get { return true; } }

		public override EditHitInfo CalcHitInfo(Point p) {
			EditHitInfo hitInfo = base.CalcHitInfo(p);
			if(Bounds.Contains(p) && ContentRect.Contains(p)) {
				hitInfo.SetHitTest(EditHitTest.MaskBox);
			}
			return hitInfo;
		}
		public override void Offset(int x, int y) {
			base.Offset (x, y);
			// An empty rectangle is left unmoved, so it stays empty and CalcShowHint keeps
			// returning early.
			if(!fMaskBoxRect.IsEmpty) fMaskBoxRect.Offset(x, y);
		}

		protected override int CalcMinHeightCore(Graphics g) {
			int res = 0;
			string saveDisplayText = fDisplayText;
			// The sample text "Wg" makes the minimum height independent of the current text, even
			// when it is empty; finally restores the real text.
			fDisplayText = "Wg";
			try {
				res = base.CalcMinHeightCore(g);
			} finally {
				fDisplayText = saveDisplayText;
			}
			return res;
		}

		protected override string GetDisplayText() {
			string text = base.GetDisplayText();
			if(text != null) {
				// Password masking returns first, so casing is never applied to masked text.
				if(Item.PasswordChar != '\0')
					return new string(Item.PasswordChar, text.Length);
				if(Item.CharacterCasing != CharacterCasing.Normal) {
					return Item.CharacterCasing == CharacterCasing.Upper ? text.ToUpper() : text.ToLower();
				}
			}
			return text;
		}
		protected virtual bool IsTextToolTipPoint(Point point) { return MaskBoxRect.Contains(point); }

		protected override ToolTipControlInfo CalcTextToolTipInfo(Point point) {
			if(!IsTextToolTipPoint(point) || DisplayText == null || DisplayText.Length == 0 || Item.PasswordChar != '\0')
				return null;
			return new ToolTipControlInfo("Text", DisplayText);
		}
		protected virtual string GetToolTipText() {
			if(DisplayText.Length > 500) return DisplayText.Substring(0, 500);
			return DisplayText;
		}
		protected virtual int GetTextToolTipWidth() { return 0; }
		protected override void CalcShowHint() {
			toolTipInfoCalculated = true;
			ShowTextToolTip = false;
			if (MaskBoxRect.IsEmpty) return;
			Size s = CalcTextSizeCore(null, DisplayText, GetTextToolTipWidth());
			// Width uses <=, so text exactly as wide as the mask box also shows the tooltip.
			ShowTextToolTip = MaskBoxRect.Width <= s.Width || MaskBoxRect.Height < s.Height ;
		}
	}
}
