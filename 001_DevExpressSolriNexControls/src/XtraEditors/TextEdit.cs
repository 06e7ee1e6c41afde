using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.SolriNex.Controls.Utils;
using DevExpress.SolriNex.Controls.XtraEditors.Controls;
using DevExpress.SolriNex.Controls.XtraEditors.Repository;
using DevExpress.SolriNex.Controls.XtraEditors.ViewInfo;

namespace DevExpress.SolriNex.Controls.XtraEditors {
	/// <summary>
	/// A one-line text editor. The text is typed into the inner TextBoxMaskBox, which lies over the
	/// view info's MaskBoxRect; each typed change becomes the EditValue, and a new EditValue is
	/// shown in the box. The box's keys reach the editor's key handlers.
	/// </summary>
	[ToolboxItem(true), DefaultEvent("EditValueChanged")]
	public class TextEdit : BaseEdit {
		TextBoxMaskBox maskBox;
		bool typing;
		public TextEdit() {
			maskBox = new TextBoxMaskBox(this);
			maskBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
			maskBox.EditValueChanged += new EventHandler(OnMaskBox_EditValueChanged);
			maskBox.KeyDown += new KeyEventHandler(OnMaskBox_KeyDown);
			maskBox.KeyUp += new KeyEventHandler(OnMaskBox_KeyUp);
			maskBox.KeyPress += new KeyPressEventHandler(OnMaskBox_KeyPress);
			Controls.Add(maskBox);
			LayoutChanged();
		}
		public override string EditorTypeName { get { return "TextEdit"; } }
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content), Category("Properties")]
		public new RepositoryItemTextEdit Properties { get { return base.Properties as RepositoryItemTextEdit; } }
		protected internal new TextEditViewInfo ViewInfo { get { return base.ViewInfo as TextEditViewInfo; } }
		protected internal TextBoxMaskBox MaskBox { get { return maskBox; } }
		protected bool IsMaskBoxAvailable { get { return maskBox != null && maskBox.Visible; } }
		protected override Size DefaultSize { get { return new Size(100, 20); } }
		[Bindable(false), Browsable(true)]
		public override string Text {
			get { return maskBox == null ? string.Empty : maskBox.Text; }
			set { EditValue = value; }
		}
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int SelectionStart { get { return maskBox.SelectionStart; } set { maskBox.SelectionStart = value; } }
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int SelectionLength { get { return maskBox.SelectionLength; } set { maskBox.SelectionLength = value; } }
		public void SelectAll() { maskBox.SelectAll(); }
		/// <summary>
		/// Each typed change becomes the EditValue; OldEditValue keeps the value from before the
		/// typing began.
		/// </summary>
		void OnMaskBox_EditValueChanged(object sender, EventArgs e) {
			IsModified = true;
			object before = typing ? fOldEditValue : fEditValue;
			typing = true;
			EditValue = maskBox.EditValue;
			fOldEditValue = before;
		}
		void OnMaskBox_KeyDown(object sender, KeyEventArgs e) { OnEditorKeyDown(e); }
		void OnMaskBox_KeyUp(object sender, KeyEventArgs e) { OnEditorKeyUp(e); }
		void OnMaskBox_KeyPress(object sender, KeyPressEventArgs e) { OnEditorKeyPress(e); }
		protected override void OnEditValueChanged() {
			if(maskBox == null || maskBox.EditValue != (EditValue as string)) typing = false;
			base.OnEditValueChanged();
			UpdateMaskBoxDisplayText();
		}
		/// <summary>
		/// A new text puts the caret at its start; false keeps the caret where it was.
		/// </summary>
		protected virtual bool ResetSelectionOnTextChange { get { return true; } }
		/// <summary>
		/// The text becomes the edit value as typed, without parsing.
		/// </summary>
		protected void SetTextCore(string text) {
			EditValue = text;
		}
		protected void UpdateMaskBoxDisplayText() {
			if(maskBox == null) return;
			int caret = maskBox.SelectionStart;
			maskBox.SetEditValue(EditValue, ViewInfo.DisplayText, true);
			if(!ResetSelectionOnTextChange && maskBox.SelectionLength == 0) maskBox.SelectionStart = Math.Min(caret, maskBox.Text.Length);
		}
		/// <summary>
		/// Lays the box out from the view info and gives it the settings and paint style.
		/// </summary>
		protected virtual void UpdateMaskBox() {
			if(maskBox == null) return;
			maskBox.Bounds = ViewInfo.MaskBoxRect;
			maskBox.Visible = ViewInfo.AllowMaskBox && Properties.TextEditStyle != TextEditStyles.HideTextEditor;
			maskBox.ReadOnly = Properties.ReadOnly || Properties.TextEditStyle == TextEditStyles.DisableTextEditor;
			maskBox.Font = ViewInfo.PaintStyle.Font;
			maskBox.BackColor = ViewInfo.PaintStyle.BackColor;
			maskBox.ForeColor = ViewInfo.PaintStyle.ForeColor;
			maskBox.PasswordChar = Properties.PasswordChar;
			maskBox.CharacterCasing = Properties.CharacterCasing;
			maskBox.MaxLength = Properties.MaxLength == 0 ? 32767 : Properties.MaxLength;
		}
		public override void LayoutChanged() {
			base.LayoutChanged();
			UpdateMaskBox();
		}
		protected override void OnGotFocus(EventArgs e) {
			base.OnGotFocus(e);
			if(IsMaskBoxAvailable) maskBox.Focus();
		}
		protected internal bool ProcessDialogKeyCore(Keys keyData) { return base.ProcessDialogKey(keyData); }
		protected internal virtual void OnMaskBoxWndProc(ref Message m) { }
	}
}
