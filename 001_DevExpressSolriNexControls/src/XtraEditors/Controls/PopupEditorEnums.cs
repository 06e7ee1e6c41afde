using System;
using System.Collections;
using System.ComponentModel;

namespace DevExpress.SolriNex.Controls.XtraEditors.Controls {
	/// <summary>
	/// How a popup was closed: Cancel (Escape) drops what it holds; the others keep it, except a
	/// click on the drop-down button where the repository item says so.
	/// </summary>
	public enum PopupCloseMode { Normal, Cancel, Immediate, ButtonClick, CloseUpKey }
	/// <summary>
	/// Default: the drop-down opens from its button and keys.
	/// </summary>
	public enum ShowDropDown { Default }
	/// <summary>
	/// The editors take text as typed; no mask is applied.
	/// </summary>
	public enum MaskType { None }
	public enum CalcStatus { Ok, Error }
	/// <summary>
	/// TextGlyph shows the glyph beside the text, String the text alone, Glyph the glyph alone.
	/// </summary>
	public enum TextGlyphDrawModeEnum { TextGlyph, String, Glyph }
	public class MaskProperties {
		MaskType maskType;
		[DefaultValue(MaskType.None)]
		public MaskType MaskType { get { return maskType; } set { maskType = value; } }
	}
	/// <summary>
	/// A value to parse or format; a handler that converts it sets Handled.
	/// </summary>
	public class ConvertEditValueEventArgs : EventArgs {
		object value;
		bool handled;
		public ConvertEditValueEventArgs(object value) {
			this.value = value;
		}
		public object Value { get { return value; } set { this.value = value; } }
		public bool Handled { get { return handled; } set { handled = value; } }
	}
	public delegate void ConvertEditValueEventHandler(object sender, ConvertEditValueEventArgs e);
	/// <summary>
	/// The buttons of a button editor; a change of a button or of the list raises CollectionChanged.
	/// </summary>
	public class EditorButtonCollection : CollectionBase {
		public event CollectionChangeEventHandler CollectionChanged;
		public EditorButton this[int index] { get { return (EditorButton)List[index]; } }
		public int Add(EditorButton button) { return List.Add(button); }
		public void Assign(EditorButtonCollection source) {
			Clear();
			foreach(EditorButton b in source) {
				EditorButton copy = new EditorButton();
				copy.Assign(b);
				Add(copy);
			}
		}
		protected override void OnInsertComplete(int index, object value) {
			((EditorButton)value).Changed += new EventHandler(OnButtonChanged);
			RaiseCollectionChanged(CollectionChangeAction.Add, value);
		}
		protected override void OnRemoveComplete(int index, object value) {
			((EditorButton)value).Changed -= new EventHandler(OnButtonChanged);
			RaiseCollectionChanged(CollectionChangeAction.Remove, value);
		}
		protected override void OnClear() {
			foreach(EditorButton b in this) b.Changed -= new EventHandler(OnButtonChanged);
		}
		protected override void OnClearComplete() { RaiseCollectionChanged(CollectionChangeAction.Refresh, null); }
		void OnButtonChanged(object sender, EventArgs e) { RaiseCollectionChanged(CollectionChangeAction.Refresh, sender); }
		void RaiseCollectionChanged(CollectionChangeAction action, object element) {
			if(CollectionChanged != null) CollectionChanged(this, new CollectionChangeEventArgs(action, element));
		}
	}
	public class ButtonPressedEventArgs : EventArgs {
		EditorButton button;
		public ButtonPressedEventArgs(EditorButton button) {
			this.button = button;
		}
		public EditorButton Button { get { return button; } }
	}
	public delegate void ButtonPressedEventHandler(object sender, ButtonPressedEventArgs e);
}
