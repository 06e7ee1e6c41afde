/*
 * A drop-down editor that picks a value from Properties.Items and keeps the edit value, the
 * selected index and an incremental search string in step. Typed characters go to ProcessChar,
 * which builds the search string from the predicted text-box contents or, without a text box, by
 * appending characters; ProcessFindItem then looks up the first matching item, may open the
 * drop-down, and either commits the match or puts the typed text back. Arrow keys, the mouse wheel
 * and double-clicks move the selection through ScrollValue and SelectedIndex, which all end in the
 * EditValue setter. That setter compares the index before and after the assignment and raises the
 * selection events, whose handlers are stored on the Properties object, only when the index
 * changes.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Security.Permissions;
using DevExpress.SolriNex.Controls.Utils;
using DevExpress.SolriNex.Controls.XtraEditors.ViewInfo;
using DevExpress.SolriNex.Controls.XtraEditors.Controls;

using DevExpress.SolriNex.Controls.XtraEditors.Repository;
using DevExpress.SolriNex.Controls.Utils.Drawing;
using DevExpress.SolriNex.Controls.XtraEditors.Popup;

namespace DevExpress.SolriNex.Controls.XtraEditors {
	/// <summary>
	/// Combo box editor.
	/// </summary>
	[DefaultEvent("SelectedIndexChanged")]
	public class ComboBoxEdit : PopupBaseEdit {
		/// <summary>
		/// ProcessChar lets this one control character through and discards every other control
		/// character.
		/// </summary>
		const char backSpaceChar = '\u0008';
		/// <summary>
		/// Incremental search string; empty means no search is in progress, and CheckAutoSearchText
		/// empties it once it stops fitting the text or the focus.
		/// </summary>
		string autoSearchText = "";
		/// <summary>
		/// Initializes a new instance of the <see cref="ComboBoxEdit"/> class.
		/// </summary>
		public ComboBoxEdit() : base() {
			this.autoSearchText = "";
		}
		/// <summary>
		/// Gets the class name of the current editor.
		/// </summary>
		[Description("Gets the class name of the current editor.")]
		public override string EditorTypeName { get { return "ComboBoxEdit"; } }
		/// <summary>
		/// Gets settings specific to the combo box editor.
		/// </summary>
		[
		Category("Properties"),
		Description("Gets settings specific to the combo box editor."),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
		]
		new
		public RepositoryItemComboBox Properties { get { return base.Properties as RepositoryItemComboBox; } }
		/// <summary>
		/// With the default of false, plain Up and Down change the value while the drop-down is
		/// closed; a derived editor can switch to Ctrl+Up and Ctrl+Down by overriding
		/// DefaultUseCtrlScroll.
		/// </summary>
		protected override void InitializeDefaultProperties() {
			base.InitializeDefaultProperties();
			this.Properties.UseCtrlScroll = DefaultUseCtrlScroll;
		}
		protected internal virtual bool DefaultUseCtrlScroll { get { return false; } }
		[
		Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		]
		public virtual object SelectedItem {
			// Values not found in Items are ignored, while null is accepted and clears the
			// selection.
			get { return EditValue; }
			set {
				if(Properties.Items.Contains(value) || value == null)
					EditValue = value;
			}
		}
		[
		Category("Appearance"),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		RefreshProperties(RefreshProperties.Repaint),
		Description("Gets or sets the index of the selected item.")
		]
		public virtual int SelectedIndex {
			// Yields -1 when the edit value is not one of the items. The setter clears the value
			// for any out-of-range index, e.g. 3 with three items.
			get { return Properties.Items.IndexOf(SelectedItem); }
			set {
				if(value < 0 || value >= Properties.Items.Count) {
					this.SelectedItem = null;
					return;
				}
				this.SelectedItem = Properties.Items[value];
			}
		}
		/// <summary>
		/// Specifies the edit value of the editor.
		/// </summary>
		[
		Category("Data"),
		Description("Specifies the edit value of the editor."),
		RefreshProperties(RefreshProperties.Repaint)
		]
		public override object EditValue {
			get { return base.EditValue; }
			set {
				// While loading, the value is stored without the index comparison, the search
				// check or any events.
				if(IsLoading) {
					base.EditValue = value;
					return;
				}
				// The index is taken before the assignment so a change can be detected; assigning
				// the item that is already selected raises nothing.
				int oldIndex = SelectedIndex;
				base.EditValue = value;
				CheckAutoSearchText();
				if(SelectedIndex != oldIndex) {
					// Keeps the highlighted row of an open drop-down on the newly selected item.
					if(IsPopupOpen)
						PopupForm.SelectedItemIndex = SelectedIndex;
					Properties.RaiseSelectedIndexChanged(EventArgs.Empty);
					Properties.RaiseSelectedValueChanged(EventArgs.Empty);
				}
			}
		}
		new
		protected internal PopupListBoxForm PopupForm { get { return base.PopupForm as PopupListBoxForm; } }
		/// <summary>
		/// Clears the search string when the editor lacks focus or its Text no longer starts with
		/// it, ignoring case; a search of "ap" survives with Text "Apple" but not with "Banana".
		/// The highlight is reset and repainted only when the string actually changed.
		/// </summary>
		protected virtual void CheckAutoSearchText() {
			string old = AutoSearchText;
			if(!EditorContainsFocus)
				AutoSearchText = "";
			if(AutoSearchText.Length > 0) {
				string text = Text.ToLower();
				string found = AutoSearchText.ToLower();
				if(!text.StartsWith(found))
					AutoSearchText = "";
			}
			if(old != AutoSearchText) {
				ViewInfo.MatchedString = "";
				Invalidate();
			}
		}
		protected override bool CanShowPopup {
			// The drop-down opens only for an editable editor that has at least one item.
			get { return !Properties.ReadOnly && Properties.Items.Count > 0; }
		}
		protected override PopupBaseForm CreatePopupForm() {
			return new PopupListBoxForm(this);
		}
		protected override void OnMouseDown(MouseEventArgs e) {
			DXMouseEventArgs ma = DXMouseEventArgs.GetMouseArgs(e);
			if(ma.Handled) {
				base.OnMouseDown(ma);
				return;
			}
			EditHitInfo hitInfo = ViewInfo.CalcHitInfo(new Point(e.X, e.Y));
			if(e.Button == MouseButtons.Left) {
				if(!IsPopupOpen && !Properties.ReadOnly) {
					// A double-click in the text area, with CycleOnDblClick and the default
					// ShowDropDown, steps to the next item, wrapping from the last to the first,
					// and selects the whole text.
					if(hitInfo.HitTest == EditHitTest.MaskBox) { 
						if(Properties.CycleOnDblClick && e.Clicks == 2 && Properties.ShowDropDown == ShowDropDown.Default) {
							MouseDownFocus();
							ScrollValue(1, true);
							SelectAll();
							ma.Handled = true;
						}
					}
				}
			}
			base.OnMouseDown(ma);
		}
		/// <summary>
		/// Runs only while the drop-down is closed. KeyData is compared exactly, so extra modifiers
		/// such as Shift+Down move nothing; a matching key scrolls by one without wrapping.
		/// </summary>
		protected override void OnEditorKeyDown(KeyEventArgs e) {
			base.OnEditorKeyDown(e);
			if(e.Handled)
				return;
			if(!e.Handled) {
				if(!IsPopupOpen) {
					int delta = 0;
					if(Properties.UseCtrlScroll) {
						if(e.KeyData == (Keys.Up | Keys.Control)) {
							delta = -1;
						}
						if(e.KeyData == (Keys.Down | Keys.Control)) {
							delta = 1;
						}
					}
					else {
						if(e.KeyData == Keys.Up) {
							delta = -1;
						}
						if(e.KeyData == Keys.Down) {
							delta = 1;
						}
					}
					if(delta != 0) {
						e.Handled = true;
						ScrollValue(delta, false);
					}
				}
			}
		}
		protected virtual string GetItemDescription(object item) {
			return Properties.Items.GetItemDescription(item);
		}
		/// <summary>
		/// Returns the first index from startIndex whose description equals text, or begins with it
		/// when partialSearch is set, else -1. With text "ap", items "Banana" and "Apple", partial
		/// and case-insensitive, the result is 1. A description shorter than text, such as "a", is
		/// compared whole and cannot match. Null or empty text returns -1 and a negative startIndex
		/// counts as 0.
		/// </summary>
		protected int FindItem(string text, bool partialSearch, bool caseSensitiveSearch, int startIndex) {
			if(text == null || text.Length == 0) return -1;
			if(!caseSensitiveSearch) text = text.ToLower();
			if(startIndex < 0) startIndex = 0;
			for(int i = startIndex; i < Properties.Items.Count; i++) {
				string value = GetItemDescription(Properties.Items[i]);
				if(!caseSensitiveSearch) value = value.ToLower();
				if(partialSearch) {
					if(text == value.Substring(0, Math.Min(value.Length, text.Length))) return i;
				}
				else {
					if(text == value) return i;
				}
			}
			return -1;
		}
		protected internal virtual string AutoSearchText {
			get { return autoSearchText; }
			set { autoSearchText = value; }
		}
		/// <summary>
		/// The search string is checked before the base handler runs the focus change.
		/// </summary>
		protected override void OnLostFocus(EventArgs e) {
			CheckAutoSearchText();
			base.OnLostFocus(e);
		}
		protected override void OnGotFocus(EventArgs e) {
			CheckAutoSearchText();
			base.OnGotFocus(e);
		}
		/// <summary>
		/// Whether the text had no selection is decided before LayoutChanged, and only then is all
		/// text selected afterwards.
		/// </summary>
		protected internal virtual void OnPopupSelectedIndexChanged() {
			bool updateSelection = false;
			if(IsMaskBoxAvailable && SelectionLength == 0) updateSelection = true;
			this.LayoutChanged();
			if(updateSelection) SelectAll();
		}
		/// <summary>
		/// While the drop-down is open and commits from the popup, this reports the row highlighted
		/// there instead of the committed edit value.
		/// </summary>
		protected internal virtual object RealEditValue {
			get {
				if(IsPopupOpen && Properties.UpdateEditValueFromPopup) return PopupForm.ResultValue;
				return EditValue;
			}
		}
		/// <summary>
		/// Returns early for read-only editors, during IME composition and, with a text box, for
		/// masked input.
		/// </summary>
		protected internal virtual void ProcessChar(KeyPressEventArgs e) {
			if(Properties.ReadOnly) return;
			if(MaskBox != null && MaskBox.IsIMEProcessing) return;
			char charCode = e.KeyChar;
			if(Properties.CharacterCasing != CharacterCasing.Normal) {
				charCode = Properties.CharacterCasing == CharacterCasing.Lower ? char.ToLower(e.KeyChar) : char.ToUpper(e.KeyChar);
			}
			char keyChar = charCode;
			int selectionStart = -1;
			// Control characters other than backspace are left to default handling.
			if(char.IsControl(keyChar) && keyChar != ComboBoxEdit.backSpaceChar) return;
			if(IsMaskBoxAvailable && Properties.MaskData.MaskType != MaskType.None) return;
			// With a text box, the search string becomes the text as it will read after the key is
			// applied, and selectionStart the caret position that follows.
			if(IsMaskBoxAvailable) {
				string s = Text;
				if(keyChar == ComboBoxEdit.backSpaceChar) {
					if(SelectionLength > 0) {
						// A selection covering the whole text leaves an empty string with the
						// caret at 0.
						if(SelectionLength >= s.Length) { 
							s = "";
							selectionStart = 0;
						}
						else {
							// Backspace with a selection removes the selection plus the character
							// before it, if any. For "abcd" with start 2 and length 2, Remove(1, 3)
							// leaves "a" with the caret at 1.
							s = s.Remove(Math.Max(0, SelectionStart - 1), SelectionLength + Math.Min(1, SelectionStart)); 
							selectionStart = Math.Max(0, SelectionStart - 1);
						}
					}
					else if(s.Length > 0 && SelectionStart > 0) {
						// Without a selection backspace removes the character before the caret:
						// "abc" with the caret at 2 becomes "ac" with the caret at 1. At the start
						// of the text nothing is removed.
						s = s.Remove(SelectionStart - 1, 1);
						selectionStart = SelectionStart - 1;
					}
					else selectionStart = 0;
				}
				else {
					// The typed character replaces the selection: "abcd" with start 1, length 2
					// and key "x" becomes "axd" with the caret at 2. At MaxLength the text stays
					// as it is and the caret does not move.
					if(Properties.MaxLength <= 0 || s.Length < Properties.MaxLength) { 
						s = s.Substring(0, SelectionStart) + charCode + s.Substring(SelectionStart + SelectionLength, s.Length - (SelectionStart + SelectionLength));
						selectionStart = SelectionStart + 1;
					}
					else {
						selectionStart = SelectionStart;
					}
				}
				AutoSearchText = s;
			}
			else {
				// Without a text box the string is edited directly; backspace on an empty string
				// leaves it empty.
				if(keyChar == ComboBoxEdit.backSpaceChar) AutoSearchText = AutoSearchText.Substring(0, Math.Max(0, AutoSearchText.Length - 1));
				else {
					if(Properties.MaxLength <= 0 || AutoSearchText.Length < Properties.MaxLength)
						AutoSearchText += charCode;
				}
			}
			// Marked handled so the default handling does not insert the character again.
			e.Handled = true;
			ProcessFindItem(selectionStart, keyChar);
		}
		protected virtual void ProcessFindItem(int selectionStart, char pressedKey) {
			// Always searches from the first item; AutoComplete decides whether a prefix is
			// enough.
			int itemIndex = FindItem(AutoSearchText, Properties.AutoComplete, Properties.CaseSensitiveSearch, 0);
			if(Properties.ImmediatePopup) {
				DoImmediatePopup(itemIndex, pressedKey);
			}
			if(IsPopupOpen) {
				// An open drop-down highlights the match, or index -1 when nonempty text matches
				// nothing.
				if(itemIndex != -1 || (itemIndex < 0 && AutoSearchText.Length > 0)) {
					PopupForm.SelectedItemIndex = itemIndex;
				}
			}
			if(itemIndex != -1) {
				// A match is committed at once unless an open drop-down is the one that commits
				// values.
				if(!IsPopupOpen || !Properties.UpdateEditValueFromPopup)
					EditValue = Properties.Items[itemIndex];
				if(IsMaskBoxAvailable) {
					UpdateMaskBoxDisplayText();
					// The completed part stays selected: typing "ap" with the caret at 2 into item
					// "Apple" selects "ple".
					SelectionStart = selectionStart;
					SelectionLength = Text.Length - selectionStart;
				}
			}
			else {
				if(IsMaskBoxAvailable) {
					// Without a match the typed text is shown as it is, with the caret at the
					// computed position and nothing selected.
					SetTextCore(AutoSearchText);
					UpdateMaskBoxDisplayText();
					SelectionStart = Math.Max(0, selectionStart);
					SelectionLength = 0;
				}
				else {
					// Without a text box an unmatched key is taken back off the search string,
					// e.g. "apx" becomes "ap".
					if(AutoSearchText.Length > 1) {
						AutoSearchText = AutoSearchText.Substring(0, AutoSearchText.Length - 1);
					}
					else {
						AutoSearchText = "";
					}
				}
			}
			LayoutChanged();
		}
		/// <summary>
		/// Any key but backspace opens the drop-down.
		/// </summary>
		protected virtual void DoImmediatePopup(int itemIndex, char key) {
			if(key != ComboBoxEdit.backSpaceChar)
				ShowPopup();
		}
		/// <summary>
		/// A value chosen in the drop-down becomes the edit value and the whole text is selected.
		/// </summary>
		protected override void OnPopupFormValueChanged() {
			EditValue = PopupForm.ResultValue;
			SelectAll();
		}
		protected override void OnPopupClosed(PopupCloseMode closeMode) {
			SelectAll();
			base.OnPopupClosed(closeMode);
		}
		protected override void OnEditorKeyPress(KeyPressEventArgs e) {
			base.OnEditorKeyPress(e);
			// Characters reach the search logic only while the drop-down is closed and the base
			// handler left them unhandled.
			if(!e.Handled && !IsPopupOpen)
				ProcessChar(e);
		}
		protected override void OnMouseWheel(MouseEventArgs e) {
			DXMouseEventArgs ma = DXMouseEventArgs.GetMouseArgs(e);
			if(!ma.Handled && !Properties.ReadOnly) {
				// Scrolling the wheel down (negative Delta) moves one item forward. An open
				// drop-down only scrolls its list; a closed one changes the value without
				// wrapping.
				int delta = e.Delta < 0 ? 1 : -1;
				if(IsPopupOpen)
					PopupForm.ListBox.TopIndex = PopupForm.ListBox.TopIndex + delta;
				else
					ScrollValue(delta, false);
				ma.Handled = true;
			}
			base.OnMouseWheel(ma);
		}
		protected virtual void ScrollValue(int delta, bool cycle) {
			// With no items nothing changes. With three items and index 2, a delta of 1 gives 0
			// when cycling and 2 otherwise; with no selection (-1) a delta of 1 gives 0 and a
			// delta of -1 gives 2 when cycling, 0 otherwise.
			if(Properties.Items.Count == 0) return;
			int newIndex = SelectedIndex + delta;
			if(newIndex >= Properties.Items.Count)
				newIndex = cycle ? 0 : Properties.Items.Count - 1;
			if(newIndex < 0)
				newIndex = cycle ? Properties.Items.Count - 1 : 0;
			SelectedIndex = newIndex;
		}
		/// <summary>
		/// Occurs when changing the index of the selected value in the combo box editor.
		/// </summary>
		[
		Category("Events"),
		Description("Occurs when changing the index of the selected value in the combo box editor.")
		]
		public event EventHandler SelectedIndexChanged {
			// Handlers are kept on the Properties object, which the EditValue setter uses to raise
			// the event.
			add { this.Properties.SelectedIndexChanged += value; }
			remove { this.Properties.SelectedIndexChanged -= value; }
		}
		/// <summary>
		/// Occurs when changing the index of the selected value in the combo box editor.
		/// </summary>
		[
		Category("Events"),
		Description("Occurs when changing the index of the selected value in the combo box editor.")
		]
		public event EventHandler SelectedValueChanged {
			add { Properties.SelectedValueChanged += value; }
			remove { Properties.SelectedValueChanged -= value; }
		}
		/// <summary>
		/// Occurs when drawing a specific item in the dropdown list.
		/// </summary>
		[
		Category("Events"),
		Description("Occurs when drawing a specific item in the dropdown list.")
		]
		public event ListBoxDrawItemEventHandler DropDownCustomDrawItem {
			// Forwarded to the Properties object, which PopupListBox calls before drawing each
			// row.
			add { Properties.DropDownCustomDrawItem += value; }
			remove { Properties.DropDownCustomDrawItem -= value; }
		}
	}

	/// <summary>
	/// This component is no longer supported, and is available for backward compatibility only.
	/// Use the ComboBoxEdit component instead of ComboBox.
	/// </summary>
	[
	ToolboxItem(false),
	Obsolete("You should use the 'ComboBoxEdit' control instead of 'ComboBox'")
	]
	public class ComboBox : ComboBoxEdit {
		/// <summary>
		/// Adds nothing to ComboBoxEdit.
		/// </summary>
		public ComboBox() : base() { }
	}
}
