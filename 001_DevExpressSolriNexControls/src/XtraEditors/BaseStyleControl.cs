/*
 * A control painted from a ViewStyle and a UserLookAndFeel. Any change to the style, the look and
 * feel, the border style or the text calls LayoutChanged. The view info and the painter are built
 * on first use through the virtual CreateViewInfo and CreatePainter, so a subclass supplies its
 * own by overriding them. The base class reaches them through ViewInfoCore and PainterCore.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.SolriNex.Controls.Utils;
using DevExpress.SolriNex.Controls.Utils.Drawing;
using DevExpress.SolriNex.Controls.LookAndFeel;
using DevExpress.SolriNex.Controls.XtraEditors.Controls;
using DevExpress.SolriNex.Controls.XtraEditors.Drawing;
using DevExpress.SolriNex.Controls.XtraEditors.ViewInfo;

namespace DevExpress.SolriNex.Controls.XtraEditors {
	/// <summary>
	/// A control painted from its Style (also named Appearance).
	/// </summary>
	public class BaseStyleControl : BaseControl {
		ViewStyle style;
		UserLookAndFeel lookAndFeel;
		BorderStyles borderStyle;
		BaseStyleControlViewInfo viewInfo;
		BaseControlPainter painter;
		public BaseStyleControl() {
			// AllPaintingInWmPaint with DoubleBuffer draws each frame off-screen during WM_PAINT,
			// and ResizeRedraw repaints the whole control on every resize.
			SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor, true);
			borderStyle = BorderStyles.Default;
			style = new ViewStyle("ControlStyle");
			style.BackColor = SystemColors.Control;
			style.ForeColor = SystemColors.ControlText;
			style.StyleOptions = ViewStyle.DefaultStyleOptions;
			// The style and the look and feel share one handler, so a change to either one relays
			// out the control.
			style.Changed += new EventHandler(OnStyleChanged);
			lookAndFeel = new UserLookAndFeel();
			lookAndFeel.StyleChanged += new EventHandler(OnStyleChanged);
		}
		protected override void Dispose(bool disposing) {
			// Only the look-and-feel object is released here, and only when disposing is true, not
			// when called from the finalizer.
			if(disposing) lookAndFeel.Dispose();
			base.Dispose(disposing);
		}
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content), Category("Appearance")]
		public virtual ViewStyle Style { get { return style; } }
		/// <summary>
		/// Another name for Style.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content), Category("Appearance")]
		public ViewStyle Appearance { get { return Style; } }
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content), Category("Appearance")]
		public UserLookAndFeel LookAndFeel { get { return lookAndFeel; } }
		[DefaultValue(BorderStyles.Default), Category("Appearance")]
		public BorderStyles BorderStyle {
			get { return borderStyle; }
			set {
				// Assigning the current value returns early, so it causes no needless relayout.
				if(borderStyle == value) return;
				borderStyle = value;
				LayoutChanged();
			}
		}
		[Browsable(false)]
		public bool IsDesignMode { get { return DesignMode; } }
		protected virtual BaseStyleControlViewInfo CreateViewInfo() { return new BaseStyleControlViewInfo(this); }
		protected virtual BaseControlPainter CreatePainter() { return new BaseControlPainter(); }
		protected internal BaseStyleControlViewInfo ViewInfo {
			get {
				// Built on first access and then kept, so every later call returns the same view
				// info object.
				if(viewInfo == null) viewInfo = CreateViewInfo();
				return viewInfo;
			}
		}
		protected override BaseControlViewInfo ViewInfoCore { get { return ViewInfo; } }
		protected override BaseControlPainter PainterCore {
			get {
				if(painter == null) painter = CreatePainter();
				return painter;
			}
		}
		protected virtual void OnStyleChanged(object sender, EventArgs e) {
			LayoutChanged();
		}
		protected override void OnMouseEnter(EventArgs e) {
			base.OnMouseEnter(e);
			UpdateViewInfoState();
		}
		protected override void OnMouseLeave(EventArgs e) {
			base.OnMouseLeave(e);
			UpdateViewInfoState();
		}
		protected override void OnTextChanged(EventArgs e) {
			base.OnTextChanged(e);
			LayoutChanged();
		}
	}
}
