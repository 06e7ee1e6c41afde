/*
 * Draws a record navigator and runs its buttons. A derived control supplies the button set through
 * CreateButtons, and that set builds one button per helper returned by CreateHelpers.
 * LayoutChanged computes the control's view info and then lays the buttons out inside its client
 * rectangle. It runs on construction, resize, a style or image-list change, and after every mouse
 * release. Mouse moves and presses record the hot and pressed button on the button set, and a
 * click fires only on release. The default glyphs are painted once into a static image list shared
 * by every navigator.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using DevExpress.SolriNex.Controls.Utils;
using DevExpress.SolriNex.Controls.XtraEditors.Controls;
using DevExpress.SolriNex.Controls.XtraEditors.Drawing;
using DevExpress.SolriNex.Controls.XtraEditors.ViewInfo;

namespace DevExpress.SolriNex.Controls.XtraEditors {
	/// <summary>
	/// Numbered from 1 in the order of the localizer's button hints.
	/// </summary>
	public enum NavigatorButtonType { First = 1, PreviousPage, Previous, Next, NextPage, Last, Append, Remove, Edit, EndEdit, CancelEdit }
	/// <summary>
	/// Thrown by a button action to end the click without a report.
	/// </summary>
	public class HideException : Exception { }
	/// <summary>
	/// A row of record buttons followed by the "Record x of y" text. A click on an enabled button
	/// runs its helper; the buttons show their hints through the control's ToolTipController.
	/// </summary>
	public abstract class NavigatorBase : BaseStyleControl {
		NavigatorButtonsBase buttons;
		BorderStyles buttonStyle;
		ToolTipController hintController;
		public NavigatorBase() {
			buttonStyle = BorderStyles.Default;
			TabStop = false;
			// CreateButtons is abstract and is called from this constructor, so an override runs
			// before the derived class's constructor body and must not rely on fields set there.
			buttons = CreateButtons();
			// The created controller is also kept in hintController, so Dispose releases this
			// controller even after ToolTipController has been given another one.
			ToolTipController = hintController = new ToolTipController();
			LayoutChanged();
		}
		protected override void Dispose(bool disposing) {
			base.Dispose(disposing);
			// Only the controller this control created is disposed, and only on an explicit
			// dispose.
			if(disposing) hintController.Dispose();
		}
		protected abstract NavigatorButtonsBase CreateButtons();
		[Browsable(false)]
		public NavigatorButtonsBase Buttons { get { return buttons; } }
		[DefaultValue(BorderStyles.Default), Category("Appearance")]
		public BorderStyles ButtonStyle {
			get { return buttonStyle; }
			set {
				if(buttonStyle == value) return;
				buttonStyle = value;
				LayoutChanged();
			}
		}
		[Browsable(false)]
		public Control OwnerControl { get { return this; } }
		[Browsable(false)]
		public new bool DesignMode { get { return base.DesignMode; } }
		/// <summary>
		/// The current record counted from 1; 0 without one.
		/// </summary>
		[Browsable(false)]
		public abstract int CurrentRecordIndex { get; }
		[Browsable(false)]
		public abstract int RecordCount { get; }
		protected override Size DefaultSize { get { return new Size(360, 24); } }
		protected override BaseControlPainter CreatePainter() { return new NavigatorPainter(); }
		public virtual void OnNavigatorException(Exception e, NavigatorButton button) {
			// The box's caption is the button's custom hint, falling back to its DefaultHint when
			// the hint is empty.
			MessageBox.Show(this, e.Message, button.Hint.Length > 0 ? button.Hint : button.DefaultHint, MessageBoxButtons.OK, MessageBoxIcon.Error);
		}
		/// <summary>
		/// Lays the buttons out again: their enabled state and the text follow the records.
		/// </summary>
		public override void LayoutChanged() {
			// A call made before the constructor has assigned buttons finds it null and does
			// nothing.
			if(buttons == null) return;
			// The control's view info is computed first, because the button layout on the next
			// line reads its ClientRect.
			ViewInfo.CalcViewInfo(null, ClientRectangle);
			buttons.ViewInfo.Calc(ViewInfo.ClientRect);
			base.LayoutChanged();
		}
		protected override void OnResize(EventArgs e) {
			base.OnResize(e);
			LayoutChanged();
		}
		#region mouse
		void SetHotButton(NavigatorButton button) {
			// Moving within the same button returns here, which skips resetting the tooltip and
			// repainting on every mouse move.
			if(buttons.HotButton == button) return;
			buttons.HotButton = button;
			// A tooltip window that is already shown is hidden, so the previous button's hint does
			// not stay up over the new one.
			if(ToolTipController != null && ToolTipController.ActiveWindow != null) ToolTipController.ActiveWindow.Hide();
			ToolTip = button == null ? string.Empty : (button.Hint.Length > 0 ? button.Hint : button.DefaultHint);
			Invalidate();
		}
		NavigatorButton ButtonAt(Point p) {
			NavigatorButtonViewInfo info = buttons.ViewInfo.GetButtonInfoAt(p);
			return info == null ? null : info.Button;
		}
		protected override void OnMouseMove(MouseEventArgs e) {
			SetHotButton(ButtonAt(e.Location));
			base.OnMouseMove(e);
		}
		protected override void OnMouseLeave(EventArgs e) {
			SetHotButton(null);
			base.OnMouseLeave(e);
		}
		protected override void OnMouseDown(MouseEventArgs e) {
			base.OnMouseDown(e);
			if(e.Button != MouseButtons.Left) return;
			NavigatorButtonViewInfo info = buttons.ViewInfo.GetButtonInfoAt(e.Location);
			// A press on a disabled button or on empty space clears the pressed button, so the
			// following release cannot click anything.
			buttons.PressedButton = info != null && info.Enabled ? info.Button : null;
			Invalidate();
		}
		/// <summary>
		/// A button clicks when the mouse is released over the button it was pressed on.
		/// </summary>
		protected override void OnMouseUp(MouseEventArgs e) {
			base.OnMouseUp(e);
			NavigatorButton pressed = buttons.PressedButton;
			buttons.PressedButton = null;
			// The pressed button is cleared before the comparison. For example, pressing Next,
			// dragging to Last and releasing makes ButtonAt return Last, which is not Next, so
			// nothing clicks.
			if(pressed != null && pressed == ButtonAt(e.Location)) pressed.DoClick();
			// The layout is recomputed after every release, so enabled states and the record text
			// reflect any move the click made.
			LayoutChanged();
		}
		#endregion
	}
	/// <summary>
	/// The buttons of a navigator, one per helper, with the hot and pressed one and the default
	/// glyphs.
	/// </summary>
	public abstract class NavigatorButtonsBase {
		static ImageList defaultImageList;
		NavigatorBase owner;
		ArrayList buttonList;
		NavigatorButtonsViewInfo viewInfo;
		ImageList imageList;
		NavigatorButton hotButton, pressedButton;
		protected NavigatorButtonsBase(NavigatorBase owner) {
			this.owner = owner;
			buttonList = new ArrayList();
			foreach(NavigatorButtonHelper helper in CreateHelpers()) buttonList.Add(new NavigatorButton(helper));
			viewInfo = new NavigatorButtonsViewInfo(this);
		}
		protected abstract NavigatorButtonHelper[] CreateHelpers();
		public NavigatorBase Owner { get { return owner; } }
		public ViewStyle Style { get { return owner.Style; } }
		/// <summary>
		/// Images for the buttons whose ImageIndex is set; the others show the default glyphs.
		/// </summary>
		[DefaultValue(null)]
		public ImageList ImageList {
			get { return imageList; }
			set {
				imageList = value;
				LayoutChanged();
			}
		}
		public NavigatorButtonsViewInfo ViewInfo { get { return viewInfo; } }
		public int Count { get { return buttonList.Count; } }
		public NavigatorButton this[int index] { get { return (NavigatorButton)buttonList[index]; } }
		/// <summary>
		/// Searches the buttons in order and returns the first one of that type. It returns null
		/// when no helper produced a button of that type.
		/// </summary>
		public NavigatorButton this[NavigatorButtonType type] {
			get {
				foreach(NavigatorButton button in buttonList)
					if(button.ButtonType == type) return button;
				return null;
			}
		}
		public void LayoutChanged() { owner.LayoutChanged(); }
		public void InvalidateButton(NavigatorButtonViewInfo button) { owner.Invalidate(button.Bounds); }
		internal NavigatorButton HotButton { get { return hotButton; } set { hotButton = value; } }
		internal NavigatorButton PressedButton { get { return pressedButton; } set { pressedButton = value; } }
		public NavigatorButtonViewInfo HottrackButtonViewInfo { get { return viewInfo.GetButtonInfo(hotButton); } }
		public NavigatorButtonViewInfo PressedButtonViewInfo { get { return viewInfo.GetButtonInfo(pressedButton); } }
		/// <summary>
		/// Maps the 1-based enum to the 0-based glyph index: First (1) gives 0 and CancelEdit (11)
		/// gives 10, matching the order in which DefaultImageList draws its glyphs.
		/// </summary>
		public static int DefaultIndexByButtonType(NavigatorButtonType type) { return (int)type - 1; }
		/// <summary>
		/// Glyphs drawn in the order of NavigatorButtonType: bars and triangles for the moves, plus,
		/// minus, a pencil, a tick and a cross.
		/// </summary>
		public static ImageList DefaultImageList {
			get {
				// The list is built on first use and kept in a static field, so every navigator
				// shares the same bitmaps.
				if(defaultImageList != null) return defaultImageList;
				defaultImageList = new ImageList();
				defaultImageList.ImageSize = new Size(16, 16);
				defaultImageList.ColorDepth = ColorDepth.Depth32Bit;
				// Eleven is the number of NavigatorButtonType values, and i + 1 turns the 0-based
				// loop index back into the type numbered from 1.
				for(int i = 0; i < 11; i ++) {
					Bitmap bmp = new Bitmap(16, 16);
					// The Graphics is disposed right after drawing, while the bitmap itself is
					// handed to the image list.
					using(Graphics g = Graphics.FromImage(bmp)) DrawGlyph(g, (NavigatorButtonType)(i + 1));
					defaultImageList.Images.Add(bmp);
				}
				return defaultImageList;
			}
		}
		static void DrawGlyph(Graphics g, NavigatorButtonType type) {
			g.SmoothingMode = SmoothingMode.AntiAlias;
			// In the 16 by 16 cell the left triangle points to x = 5 and the right one to x = 11,
			// each spanning y = 3 to 13.
			Point[] left = { new Point(10, 3), new Point(10, 13), new Point(5, 8) }, right = { new Point(6, 3), new Point(6, 13), new Point(11, 8) };
			using(Pen pen = new Pen(Color.Black, 2)) {
				switch(type) {
					case NavigatorButtonType.First: g.FillPolygon(Brushes.Black, left); g.FillRectangle(Brushes.Black, 3, 3, 2, 10); break;
					case NavigatorButtonType.Last: g.FillPolygon(Brushes.Black, right); g.FillRectangle(Brushes.Black, 11, 3, 2, 10); break;
					case NavigatorButtonType.Previous: g.FillPolygon(Brushes.Black, left); break;
					case NavigatorButtonType.Next: g.FillPolygon(Brushes.Black, right); break;
					// The transforms accumulate: the first triangle is drawn shifted by -3 and the
					// second by -3 + 6 = +3, giving two overlapping arrows for the page buttons.
					case NavigatorButtonType.PreviousPage: g.TranslateTransform(-3, 0); g.FillPolygon(Brushes.Black, left); g.TranslateTransform(6, 0); g.FillPolygon(Brushes.Black, left); break;
					case NavigatorButtonType.NextPage: g.TranslateTransform(-3, 0); g.FillPolygon(Brushes.Black, right); g.TranslateTransform(6, 0); g.FillPolygon(Brushes.Black, right); break;
					case NavigatorButtonType.Append: g.DrawLine(pen, 8, 3, 8, 13); g.DrawLine(pen, 3, 8, 13, 8); break;
					case NavigatorButtonType.Remove: g.DrawLine(pen, 3, 8, 13, 8); break;
					// A thick diagonal stroke with a small filled triangle at its lower-left end
					// forms the pencil tip.
					case NavigatorButtonType.Edit: g.DrawLine(pen, 4, 12, 12, 4); g.FillPolygon(Brushes.Black, new Point[] { new Point(2, 14), new Point(3, 10), new Point(6, 13) }); break;
					case NavigatorButtonType.EndEdit: g.DrawLines(pen, new Point[] { new Point(3, 8), new Point(7, 12), new Point(13, 4) }); break;
					case NavigatorButtonType.CancelEdit: g.DrawLine(pen, 4, 4, 12, 12); g.DrawLine(pen, 12, 4, 4, 12); break;
				}
			}
		}
	}
}
