/*
 * Lays out a ControlForm from the outside in: it removes the border, then a title bar strip at the
 * top while a caption is shown, then the content indent on every side, and what remains is
 * ControlRect. The title bar gets its caption and rectangle inside one update block, so it
 * recalculates and repaints once. CalcMinSize adds up the same parts around empty content. The
 * caption height is read from the form's title bar, so the form must have created it first.
 */
using System;
using System.Drawing;
using DevExpress.SolriNex.Controls.XtraBars.Forms;
using DevExpress.SolriNex.Controls.XtraBars.Objects;

namespace DevExpress.SolriNex.Controls.XtraBars.ViewInfo {
	/// <summary>
	/// Lays out a ControlForm: the border, the title bar below it when shown, and inside the content indent
	/// the place of the content (ControlRect).
	/// </summary>
	public class ControlFormViewInfo : CustomViewInfo {
		ControlForm controlForm;
		Rectangle controlRect;
		public ControlFormViewInfo(BarManager manager, BarDrawParameters parameters, ControlForm controlForm) : base(manager, parameters) {
			this.controlForm = controlForm;
		}
		public ControlForm ControlForm { get { return controlForm; } }
		public Rectangle ControlRect { get { return controlRect; } set { controlRect = value; } }
		/// <summary>
		/// The base shows no caption, so it lays out no title bar at all.
		/// </summary>
		public virtual bool IsShowCaption { get { return false; } }
		public virtual bool IsShowShadow { get { return false; } }
		protected virtual string GetCaptionText() { return ControlForm.Text; }
		public virtual TitleBarEl CreateTitleBarInstance() { return new TitleBarEl(); }
		protected virtual Size CalcBorderSize() { return new Size(1, 1); }
		protected virtual int CalcContentIndent(BarIndent indent) { return indent.Size; }
		int CalcCaptionHeight(Graphics g) {
			return IsShowCaption ? ControlForm.TitleBar.ViewInfo.CalcSize(new ObjectElCalcSizeArgs(g)).Height : 0;
		}
		/// <summary>
		/// The size of the form around an empty content.
		/// </summary>
		public virtual Size CalcMinSize() {
			Size border = CalcBorderSize();
			int indent = CalcContentIndent(DrawParameters.Indent);
			// With a 1x1 border and an indent of 4 the minimum is 10x10, plus the caption height.
			return new Size((border.Width + indent) * 2, (border.Height + indent) * 2 + CalcCaptionHeight(null));
		}
		public virtual void CalcViewInfo(Graphics g, object sourceObject, Rectangle r) {
			this.bounds = r;
			Size border = CalcBorderSize();
			r.Inflate(-border.Width, -border.Height);
			if(IsShowCaption) {
				int height = CalcCaptionHeight(g);
				TitleBarEl titleBar = ControlForm.TitleBar;
				// Caption and rectangle change inside one update block, so the title bar
				// recalculates and repaints once.
				titleBar.BeginUpdate();
				titleBar.Caption = GetCaptionText();
				titleBar.ElementRectangle = new Rectangle(r.X, r.Y, r.Width, height);
				titleBar.EndUpdate();
				r.Y += height;
				r.Height -= height;
			}
			int indent = CalcContentIndent(DrawParameters.Indent);
			r.Inflate(-indent, -indent);
			// For a 200x150 client with a 1-pixel border, a 19-pixel caption and an indent of 4:
			// (1,1,198,148) becomes (1,20,198,129) and then (5,24,190,121).
			ControlRect = r;
			this.isReady = true;
		}
	}
}
