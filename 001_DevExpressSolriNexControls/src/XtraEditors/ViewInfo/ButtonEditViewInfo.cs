using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.SolriNex.Controls.Utils.Drawing;
using DevExpress.SolriNex.Controls.XtraEditors.Controls;
using DevExpress.SolriNex.Controls.XtraEditors.Drawing;
using DevExpress.SolriNex.Controls.XtraEditors.Repository;

namespace DevExpress.SolriNex.Controls.XtraEditors.ViewInfo {
	/// <summary>
	/// Lays the visible buttons out at the right (IsLeft ones at the left) of the client rectangle,
	/// each as high as it and as wide as its Width, or as its caption and glyph need; the text takes
	/// the rest. A button is hot under the mouse and pressed while held.
	/// </summary>
	public class ButtonEditViewInfo : TextEditViewInfo {
		const int MinButtonWidth = 16;
		ArrayList buttonInfos;
		EditorButtonPainter buttonPainter;
		EditorButton pressedButton;
		public ButtonEditViewInfo(RepositoryItem item) : base(item) {
			buttonInfos = new ArrayList();
		}
		public new RepositoryItemButtonEdit Item { get { return base.Item as RepositoryItemButtonEdit; } }
		public ArrayList ButtonInfos { get { return buttonInfos; } }
		public EditorButtonPainter ButtonPainter { get { return buttonPainter; } }
		public EditorButton PressedButton { get { return pressedButton; } set { pressedButton = value; } }
		protected override void UpdatePainters() {
			base.UpdatePainters();
			buttonPainter = EditorButtonHelper.GetPainter(Item.ButtonsStyle, Item.LookAndFeel);
		}
		protected override void CalcContentRect(Rectangle bounds) {
			buttonInfos.Clear();
			Rectangle r = bounds;
			foreach(EditorButton button in Item.Buttons) {
				if(!button.Visible) continue;
				EditorButtonObjectInfoArgs info = new EditorButtonObjectInfoArgs(button, button.Style);
				int width = button.Width > 0 ? button.Width : CalcButtonWidth(info);
				width = Math.Min(width, r.Width);
				if(button.IsLeft) {
					info.Bounds = new Rectangle(r.X, r.Y, width, r.Height);
					r.X += width;
				} else
					info.Bounds = new Rectangle(r.Right - width, r.Y, width, r.Height);
				r.Width -= width;
				buttonInfos.Add(info);
			}
			if(!fFocusRect.IsEmpty) fFocusRect = r;
			base.CalcContentRect(r);
			UpdateButtonStates();
		}
		int CalcButtonWidth(EditorButtonObjectInfoArgs info) {
			if(info.Button.Caption.Length == 0 && info.Button.Image == null) return MinButtonWidth;
			info.Cache = GInfo.Cache;
			try {
				return Math.Max(MinButtonWidth, ButtonPainter.CalcObjectMinBounds(info).Width);
			} finally {
				info.Cache = null;
			}
		}
		public EditorButtonObjectInfoArgs GetButtonInfoByPoint(Point p) {
			foreach(EditorButtonObjectInfoArgs info in buttonInfos)
				if(info.Bounds.Contains(p)) return info;
			return null;
		}
		protected virtual bool IsButtonPressed(EditorButton button) { return button == pressedButton; }
		/// <summary>
		/// True when a button's state changed.
		/// </summary>
		protected virtual bool UpdateButtonStates() {
			bool changed = false;
			Point mouse = MousePosition;
			foreach(EditorButtonObjectInfoArgs info in buttonInfos) {
				ObjectState state = ObjectState.Normal;
				if(State == ObjectState.Disabled || !info.Button.Enabled) state = ObjectState.Disabled;
				else {
					if(info.Bounds.Contains(mouse)) state |= ObjectState.Hot;
					if(IsButtonPressed(info.Button)) state |= ObjectState.Pressed;
				}
				if(info.State != state) changed = true;
				info.State = state;
			}
			return changed;
		}
		protected override bool UpdateObjectState() {
			bool changed = base.UpdateObjectState();
			return UpdateButtonStates() || changed;
		}
	}
	/// <summary>
	/// The drop-down button shows pressed while the popup is open; what the open popup holds can
	/// stand for the edit value (UpdateEditValue), and the text typed for an incremental search is
	/// kept as MatchedString.
	/// </summary>
	public class PopupBaseEditViewInfo : ButtonEditViewInfo {
		string matchedString;
		public PopupBaseEditViewInfo(RepositoryItem item) : base(item) {
			matchedString = string.Empty;
		}
		public new PopupBaseEdit OwnerEdit { get { return base.OwnerEdit as PopupBaseEdit; } }
		public string MatchedString {
			get { return matchedString; }
			set { matchedString = value == null ? string.Empty : value; }
		}
		public virtual bool IsInvertIncrementalSearchString { get { return false; } }
		protected override void UpdateFromEditor() {
			base.UpdateFromEditor();
			if(OwnerEdit != null) UpdateEditValue();
		}
		protected virtual void UpdateEditValue() {
			if(!object.Equals(fEditValue, OwnerEdit.EditValue)) EditValue = OwnerEdit.EditValue;
		}
		protected override bool IsButtonPressed(EditorButton button) {
			if(button.Kind == ButtonPredefines.Combo && OwnerEdit != null && OwnerEdit.IsPopupOpen) return true;
			return base.IsButtonPressed(button);
		}
	}
}
