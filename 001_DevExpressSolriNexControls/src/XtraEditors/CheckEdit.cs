/*
 * A check-box style editor whose state is never stored on its own: CheckState and Checked are read
 * from and written to EditValue through the conversion methods on Properties. The EditValue setter
 * compares the old and new states and raises the item's CheckedChanged and CheckStateChanged
 * events. In radio mode it also unchecks other editors in the same group under the same parent.
 * Space key release, a left click that both starts and ends inside the edit area, a mnemonic and
 * keyboard focus entry all go through Toggle. The control's events only forward subscriptions to
 * Properties, so the handlers are kept on the repository item.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Design;


using DevExpress.SolriNex.Controls.Utils;
using DevExpress.SolriNex.Controls.XtraEditors;
using DevExpress.SolriNex.Controls.XtraEditors.Controls;
using DevExpress.SolriNex.Controls.XtraEditors.Repository;
using DevExpress.SolriNex.Controls.XtraEditors.ViewInfo;

namespace DevExpress.SolriNex.Controls.XtraEditors {
	[ToolboxItem(true), DefaultEvent("CheckedChanged")]
	public class CheckEdit : BaseEdit {
		/// <summary>
		/// Set to 1 by key down and cleared by key up, so a key-up whose key-down never reached
		/// this editor is ignored.
		/// </summary>
		private int _keyDownCounter = 0;
		public CheckEdit() {
			SetStyle(ControlStyles.SupportsTransparentBackColor, true);
		}
		protected internal DevExpress.SolriNex.Controls.XtraEditors.ViewInfo.CheckEditViewInfo ViewInfo { get { return base.ViewInfo as DevExpress.SolriNex.Controls.XtraEditors.ViewInfo.CheckEditViewInfo; } }
		#region Properties
		[Description("Gets an object containing properties, methods and events specific to a check editor."), Category("Properties"), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public new RepositoryItemCheckEdit Properties { get { return base.Properties as RepositoryItemCheckEdit; } }
		[Description("Gets the editor's class name.")]
		public override string EditorTypeName { get { return "CheckEdit"; } }
		[Description("Gets or sets the state of the check editor."), DefaultValue(CheckState.Unchecked), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Category("Appearance"), RefreshProperties(RefreshProperties.Repaint),]
		public virtual CheckState CheckState {
			// Converted from EditValue on every read, so custom QueryCheckStateByValue handlers
			// decide what any stored value means.
			get { return Properties.GetStateByValue(EditValue); }
			set { EditValue = Properties.GetValueByState(value); }
		}
		[Description("Gets or sets a value indicating whether a check editor is checked."), Category("Appearance"), RefreshProperties(RefreshProperties.Repaint), DefaultValue(false), 
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual bool Checked {
			// Indeterminate counts as checked, so moving from Checked to Indeterminate raises
			// CheckStateChanged but not CheckedChanged.
			get { return CheckState != CheckState.Unchecked; }
			set { CheckState = value ? CheckState.Checked : CheckState.Unchecked; }
		}
		[Description("Gets or sets the text label associated with a check editor."), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Bindable(false), Browsable(true)]
		public override string Text {
			get { return Properties.Caption; }
			set { Properties.Caption = value; }
		}
		[Description("Gets or sets the style used to draw the check editor's border."), RefreshProperties(RefreshProperties.Repaint), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), DefaultValue(BorderStyles.NoBorder)]
		public override BorderStyles BorderStyle {
			get { return base.BorderStyle; }
			set { base.BorderStyle = value; }
		}
		[DefaultValue(false), Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public override object EditValue {
			get { return base.EditValue; }
			set {
				// The states are captured before the assignment so change detection compares
				// converted states, not raw values: two different values that map to the same
				// state raise nothing.
				bool oldChecked = Checked;
				CheckState oldState = CheckState;
				base.EditValue = value;
				// While loading, the value is stored but no events fire and radio siblings are
				// left untouched.
				if(IsLoading) return;
				if(oldChecked != Checked) {
					// Siblings are cleared before CheckedChanged is raised, so handlers already
					// see the rest of the group unchecked.
					if(Checked && Properties.IsRadioButton) {
						ClearRadioCheck();
					}
					Properties.RaiseCheckedChanged(EventArgs.Empty);
				}
				if(oldState != CheckState) {
					Properties.RaiseCheckStateChanged(EventArgs.Empty);
				}
			}
		}
		#endregion
		protected internal DevExpress.SolriNex.Controls.Utils.HorzAlignment DefaultGlyphAlignment { get { return DevExpress.SolriNex.Controls.Utils.HorzAlignment.Near; } }
		protected override bool AllowPaintBackground { get {
				if(BackColor == Color.Transparent) return true;
				return base.AllowPaintBackground;
			} }
		#region Shared Methods
		/// <summary>
		/// Only direct children of the same Parent that share RadioGroupIndex are affected.
		/// Unchecking a sibling goes through its own EditValue setter, which raises its
		/// CheckedChanged. It does not clear further, because the sibling ends up unchecked.
		/// </summary>
		protected virtual void ClearRadioCheck() {
			if(Parent == null) return;
			if(!Properties.IsRadioButton) return;
			CheckEdit editControl;
			foreach(Control c in Parent.Controls) {
				editControl = c as CheckEdit;
				if(editControl != null) {
					if(editControl.Properties.RadioGroupIndex == Properties.RadioGroupIndex) {
						// Only the newly checked editor in the group remains a tab stop.
						editControl.TabStop = editControl == this;
						if(editControl != this)
							editControl.Checked = false;
					}
				}
			}
		}
		#endregion
		#region RaiseEvents
		[Category("Events"), Description("Enables you to provide a custom conversion of the CheckEdit.EditValue property value to the appropriate check state.")]
		public event DevExpress.SolriNex.Controls.XtraEditors.Controls.QueryCheckStateByValueEventHandler QueryCheckStateByValue {
			add { Properties.QueryCheckStateByValue += value; }
			remove { Properties.QueryCheckStateByValue -= value; }
		}
		[Category("Events"), Description("Enables you to provide custom conversion of the current check state to the appropriate CheckEdit.EditValue property value .")]
		public event DevExpress.SolriNex.Controls.XtraEditors.Controls.QueryValueByCheckStateEventHandler QueryValueByCheckState {
			add { Properties.QueryValueByCheckState += value; }
			remove { Properties.QueryValueByCheckState -= value; }
		}
		[Category("Events"), Description("Occurs when the CheckEdit.Checked property value has been changed.")]
		public event EventHandler CheckedChanged {
			add { Properties.CheckedChanged += value; }
			remove { Properties.CheckedChanged -= value; }
		}
		[Category("Events"), Description("Occurs after the CheckEdit.CheckState property value was changed.")]
		public event EventHandler CheckStateChanged {
			add { Properties.CheckStateChanged += value; }
			remove { Properties.CheckStateChanged -= value; }
		}
		#endregion
		#region Events
		protected override void OnEnter(EventArgs e) {
			// Focus that arrives with no mouse button down, for example by keyboard, checks a
			// radio button, since Toggle in radio mode sets Checked to true.
			if(MouseButtons == MouseButtons.None && Properties.IsRadioButton) { 
				Toggle();
			}
			base.OnEnter(e);
		}
		protected override void OnChangeUICues(UICuesEventArgs e) {
			// The layout is recalculated whenever focus or keyboard cues change.
			LayoutChanged();
			base.OnChangeUICues(e);
		}
		protected override void OnEditorKeyDown(KeyEventArgs e) {
			if(_keyDownCounter == 0) _keyDownCounter = 1;
			base.OnEditorKeyDown(e);
			if(e.Handled || Properties.ReadOnly) return;
			// Space only shows the pressed look here; the state changes on key up.
			if(e.KeyData == Keys.Space) {
				ViewInfo.CheckPressed = true;
				UpdateViewInfoState();
			}
		}
		protected override void OnEditorKeyUp(KeyEventArgs e) {
			base.OnEditorKeyUp(e);
			// A key-up with no matching key-down does nothing, not even clearing the pressed look.
			if(_keyDownCounter == 0) return;
			_keyDownCounter = 0;
			if(Properties.ReadOnly) return;
			// The pressed look is cleared before the Handled check, so a handled key-up still
			// restores normal drawing.
			ViewInfo.CheckPressed = false;
			UpdateViewInfoState();
			if(e.Handled) return;
			if(e.KeyData == Keys.Space) {
				Toggle();
			}
		}
		protected override void OnMouseDown(MouseEventArgs e) {
			DXMouseEventArgs ea = DXMouseEventArgs.GetMouseArgs(e);
			base.OnMouseDown(ea);
			if(ea.Handled) return;
			if(ea.Button == MouseButtons.Left && !Properties.ReadOnly) {
				EditHitInfo hi = ViewInfo.CalcHitInfo(new System.Drawing.Point(e.X, e.Y));
				// A press is remembered only when it lands inside the edit area; mouse up depends
				// on this.
				if(hi.IsInEdit) ViewInfo.PressedInfo = hi;
			}
			UpdateViewInfoState();
		}
		protected override void OnMouseUp(MouseEventArgs e) {
			DXMouseEventArgs ea = DXMouseEventArgs.GetMouseArgs(e);
			if(ea.Handled) { base.OnMouseUp(ea); 
				return;
			}
			if(ea.Button == MouseButtons.Left) {
				EditHitInfo hi = ViewInfo.CalcHitInfo(new System.Drawing.Point(e.X, e.Y));
				// PressedInfo is reset on every left release, and the editor toggles only when
				// both the press and the release fell inside the edit area.
				bool pressed = ViewInfo.PressedInfo.IsInEdit;
				ViewInfo.PressedInfo = EditHitInfo.Empty;
				if(pressed && hi.IsInEdit && !Properties.ReadOnly) {
					Toggle();		
				}
			}
			UpdateViewInfoState();
			base.OnMouseUp(ea);
		}
		protected override void ClearHotPressed() {
			ViewInfo.CheckPressed = false;
			base.ClearHotPressed();
		}
		#endregion
		/// <summary>
		/// Cycle: Unchecked to Checked, then to Indeterminate if AllowGrayed, otherwise back to
		/// Unchecked. Indeterminate always goes to Unchecked. A radio button only ever becomes
		/// checked, so clicking a checked one changes nothing.
		/// </summary>
		public virtual void Toggle() {
			if(Properties.ReadOnly) return;
			if(Properties.IsRadioButton) {
				Checked = true;
				return;
			}
			if(CheckState == CheckState.Unchecked) {
				CheckState = CheckState.Checked;
				return;
			}
			if(CheckState == CheckState.Checked && Properties.AllowGrayed) {
				CheckState = CheckState.Indeterminate;
				return;
			}
			CheckState = CheckState.Unchecked;
		}
		protected override void OnParentBackColorChanged(EventArgs e) {
			// Only standalone editors follow the parent's color, and only while BackColor is still
			// SystemColors.Control.
			if(InplaceType != InplaceType.Standalone) return;
			if(Parent == null) return;
			if(BackColor == SystemColors.Control)
				BackColor = Parent.BackColor;
		}
		protected override bool ProcessMnemonic(char charCode) {
			// Returns true once the mnemonic matches, even when the editor cannot take focus and
			// so is not toggled.
			if(!IsMnemonic(charCode, Text) || !CanSelect) return false; 
			// The editor is selected only when its form is the active form or that form's active
			// MDI child.
			if(Form.ActiveForm == FindForm() || (Form.ActiveForm != null && Form.ActiveForm.ActiveMdiChild == FindForm())) {
				Select();
			}
			if(Focused)
				Toggle();						
			return true;
		}
		protected override void InitializeDefault() {
			base.InitializeDefault();
			// Both the current and the previous edit value start as false, so the first real
			// change is measured against false.
			fOldEditValue = fEditValue = false;
		}
		protected override void InitializeDefaultProperties() {
			base.InitializeDefaultProperties();
			Properties.GlyphAlignment = DefaultGlyphAlignment;
		}
	}
}
