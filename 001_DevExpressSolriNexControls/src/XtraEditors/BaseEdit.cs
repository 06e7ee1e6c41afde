/*
 * Builds an editor from the registration found under its EditorTypeName. The constructor creates
 * the repository item, which the editor owns and disposes, the view info bound to that item, and
 * the painter. It then runs the default initialisers and copies the edit value into the view info.
 * Changing EditValue keeps the previous value, pushes the new one to the view info and relays out.
 * Each layout change recalculates the view info at once before invalidating. Mouse enter and leave
 * keep MouseHere current, and key events pass through overridable OnEditor* methods that raise the
 * base events.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.SolriNex.Controls.Utils;
using DevExpress.SolriNex.Controls.Utils.Drawing;
using DevExpress.SolriNex.Controls.Utils.Menu;
using DevExpress.SolriNex.Controls.XtraEditors.Controls;
using DevExpress.SolriNex.Controls.XtraEditors.Drawing;
using DevExpress.SolriNex.Controls.XtraEditors.Registrator;
using DevExpress.SolriNex.Controls.XtraEditors.Repository;
using DevExpress.SolriNex.Controls.XtraEditors.ViewInfo;

namespace DevExpress.SolriNex.Controls.XtraEditors {
	/// <summary>
	/// The base of the editors. Its repository item, view info and painter come from the
	/// registration of its EditorTypeName. Keys reach the editor through OnEditorKeyDown/Up/Press.
	/// </summary>
	public abstract class BaseEdit : BaseControl {
		RepositoryItem fProperties;
		BaseEditViewInfo fViewInfo;
		BaseControlPainter fPainter;
		protected object fEditValue, fOldEditValue;
		bool isModified, mouseHere;
		IDXMenuManager menuManager;
		InplaceType inplaceType;
		public BaseEdit() {
			// Selectable lets the editor take focus; ResizeRedraw repaints it on every resize.
			SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.Selectable, true);
			inplaceType = InplaceType.Standalone;
			// EditorTypeName is read from within the constructor, so a derived override must not
			// rely on state set in its own constructor.
			EditorClassInfo info = EditorRegistrationInfo.Default[EditorTypeName];
			fProperties = info.CreateRepositoryItem();
			fProperties.SetOwnerEdit(this);
			fViewInfo = info.CreateViewInfo(fProperties);
			fPainter = info.CreatePainter();
			// Both initialisers run after the properties, view info and painter exist, so
			// overrides may use them.
			InitializeDefault();
			InitializeDefaultProperties();
			// No EditValue setter has run yet, so the value from InitializeDefault is copied
			// across by hand.
			fViewInfo.EditValue = fEditValue;
		}
		protected override void Dispose(bool disposing) {
			// The repository item belongs to this editor and is disposed along with it.
			if(disposing && fProperties != null) fProperties.Dispose();
			base.Dispose(disposing);
		}
		protected virtual void InitializeDefault() {
			fEditValue = fOldEditValue = null;
		}
		protected virtual void InitializeDefaultProperties() { }
		#region properties
		[Browsable(false)]
		public abstract string EditorTypeName { get; }
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content), Category("Properties")]
		public RepositoryItem Properties { get { return fProperties; } }
		protected internal BaseEditViewInfo ViewInfo { get { return fViewInfo; } }
		protected override BaseControlViewInfo ViewInfoCore { get { return fViewInfo; } }
		protected override BaseControlPainter PainterCore { get { return fPainter; } }
		[Bindable(true), DefaultValue(null), Category("Data")]
		public virtual object EditValue {
			get { return fEditValue; }
			set {
				// Equal values, including two nulls, change nothing, so OldEditValue always holds
				// the value from before the last real change.
				if(object.Equals(fEditValue, value)) return;
				fOldEditValue = fEditValue;
				fEditValue = value;
				OnEditValueChanged();
			}
		}
		[Browsable(false)]
		public object OldEditValue { get { return fOldEditValue; } }
		protected virtual void OnEditValueChanged() {
			ViewInfo.EditValue = fEditValue;
			LayoutChanged();
		}
		[Browsable(false)]
		public bool IsModified { get { return isModified; } set { isModified = value; } }
		[DefaultValue(BorderStyles.Default), Category("Appearance")]
		public virtual BorderStyles BorderStyle {
			get { return Properties.BorderStyle; }
			set { Properties.BorderStyle = value; }
		}
		/// <summary>
		/// The back colour is the one of the editor's style; a transparent one shows the parent.
		/// </summary>
		public override Color BackColor {
			// Falls back to the base colour while Properties is not yet set.
			get { return Properties == null ? base.BackColor : Properties.Style.BackColor; }
			set { if(Properties != null) Properties.Style.BackColor = value; }
		}
		[Browsable(false)]
		public virtual bool EditorContainsFocus { get { return Focused || ContainsFocus; } }
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public IDXMenuManager MenuManager { get { return menuManager; } set { menuManager = value; } }
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public InplaceType InplaceType { get { return inplaceType; } set { inplaceType = value; } }
		[Browsable(false)]
		public bool IsDesignMode { get { return DesignMode; } }
		protected internal bool IsLoading { get { return Properties.IsLoading; } }
		protected BindingManagerBase BindingManager {
			get {
				// Only a binding on EditValue counts; the result is null when there is none.
				Binding b = DataBindings["EditValue"];
				return b == null ? null : b.BindingManagerBase;
			}
		}
		#endregion
		#region layout and paint
		protected internal virtual void OnPropertiesChanged() {
			// Flags the display text for rebuilding before the relayout.
			ViewInfo.RefreshDisplayText = true;
			LayoutChanged();
		}
		/// <summary>
		/// The view info is calculated at once, so hit tests hold before the next paint.
		/// </summary>
		public override void LayoutChanged() {
			// Calculated without Graphics here; the paint pass calculates again with one.
			ViewInfo.CalcViewInfo(null, ClientRectangle);
			base.LayoutChanged();
		}
		protected override void OnResize(EventArgs e) {
			base.OnResize(e);
			LayoutChanged();
		}
		protected override void OnGotFocus(EventArgs e) {
			base.OnGotFocus(e);
			LayoutChanged();
		}
		protected override void OnLostFocus(EventArgs e) {
			base.OnLostFocus(e);
			ClearHotPressed();
			LayoutChanged();
		}
		#endregion
		#region mouse
		[Browsable(false)]
		public bool MouseHere {
			get { return mouseHere; }
			set {
				if(mouseHere == value) return;
				mouseHere = value;
				UpdateViewInfoState();
			}
		}
		protected internal void CheckMouseHere() {
			// False until the handle exists. Otherwise the current cursor position is tested, so a
			// MouseLeave while the cursor is still inside the client area, for example over a
			// child control, keeps MouseHere true.
			MouseHere = IsHandleCreated && ClientRectangle.Contains(PointToClient(Control.MousePosition));
		}
		protected void MouseDownFocus() {
			// Focuses only when Properties allows it, the control can take focus, and focus is not
			// already in the editor or one of its children.
			if(Properties.AllowFocused && CanFocus && !EditorContainsFocus) Focus();
		}
		protected virtual void ClearHotPressed() {
			UpdateViewInfoState();
		}
		protected override void OnMouseDown(MouseEventArgs e) {
			if(e.Button == MouseButtons.Left) MouseDownFocus();
			base.OnMouseDown(e);
		}
		protected override void OnMouseEnter(EventArgs e) {
			base.OnMouseEnter(e);
			MouseHere = true;
		}
		protected override void OnMouseLeave(EventArgs e) {
			base.OnMouseLeave(e);
			CheckMouseHere();
		}
		#endregion
		#region keys
		protected internal bool IsNeededKey(KeyEventArgs e) {
			return Properties.IsNeededKey(e.KeyData);
		}
		protected override bool IsInputKey(Keys keyData) {
			// Keys that the repository item needs are reported as input keys, so the form does not
			// take them for its own navigation.
			return IsNeededKey(new KeyEventArgs(keyData)) || base.IsInputKey(keyData);
		}
		/// <summary>
		/// Not raised directly: each key event goes through an OnEditor* method, so a derived
		/// editor can act before, after or instead of the event.
		/// </summary>
		protected override void OnKeyDown(KeyEventArgs e) { OnEditorKeyDown(e); }
		protected override void OnKeyUp(KeyEventArgs e) { OnEditorKeyUp(e); }
		protected override void OnKeyPress(KeyPressEventArgs e) { OnEditorKeyPress(e); }
		/// <summary>
		/// Raise the control's key events, so a handler can mark the key handled first.
		/// </summary>
		protected virtual void OnEditorKeyDown(KeyEventArgs e) { base.OnKeyDown(e); }
		protected virtual void OnEditorKeyUp(KeyEventArgs e) { base.OnKeyUp(e); }
		protected virtual void OnEditorKeyPress(KeyPressEventArgs e) { base.OnKeyPress(e); }
		#endregion
	}
}
