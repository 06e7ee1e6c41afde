/*
 * Implements list boxes over a list source. BaseListBoxControl reads its rows from DataSource,
 * which may be an IListSource's list, an IList, or ItemsCore. It keeps the focused index, the
 * SelectedIndices set and a Shift anchor. Every selection change goes through SetSelectedIndex,
 * which scrolls the row into view, relays out and raises the change events. Visible-row counts and
 * hit tests come from the model and the view info. ListBoxControl supplies its own Items, re-sorts
 * them and pushes the selection to a bound CurrencyManager. BaseCheckedListBoxControl adds check
 * states keyed by item value, and CheckedListBoxControl gives it a check-box view info and
 * painter.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.SolriNex.Controls.Utils.Drawing;
using DevExpress.SolriNex.Controls.XtraEditors.Controls;
using DevExpress.SolriNex.Controls.XtraEditors.Drawing;
using DevExpress.SolriNex.Controls.XtraEditors.ListControls;
using DevExpress.SolriNex.Controls.XtraEditors.ViewInfo;

namespace DevExpress.SolriNex.Controls.XtraEditors {
	public delegate void ListBoxDrawItemEventHandler(object sender, ListBoxDrawItemEventArgs e);
	/// <summary>
	/// A list of rows from DataSource, or from the control's own items: a click or the arrow, page,
	/// Home and End keys select, Ctrl+click and Shift+click (MultiExtended) or a plain click
	/// (MultiSimple) select several; the wheel and the scroll bar scroll; each row may be drawn by
	/// a DrawItem handler. With MouseHotTrack the row under the mouse is selected.
	/// </summary>
	public class BaseListBoxControl : BaseStyleControl {
		/// <summary>
		/// Keys for the handlers stored in Events, one key per event.
		/// </summary>
		static readonly object selectedIndexChanged = new object(), selectedValueChanged = new object(), drawItem = new object();
		ListBoxModel model;
		SelectedIndexCollection selectedIndices;
		object dataSource;
		/// <summary>
		/// -1 in selectedIndex or anchorIndex means no row; topIndex is the first row shown.
		/// </summary>
		int itemHeight, topIndex, selectedIndex, anchorIndex;
		bool mouseHotTrack;
		SelectionMode selectionMode;
		public BaseListBoxControl() {
			Style.BackColor = SystemColors.Window;
			Style.ForeColor = SystemColors.WindowText;
			selectedIndices = new SelectedIndexCollection();
			selectedIndex = anchorIndex = -1;
			selectionMode = SelectionMode.One;
			// Example: a 13-pixel font gives a default row height of 16.
			itemHeight = Font.Height + 3;
			model = new ListBoxModel(this);
		}
		protected override BaseStyleControlViewInfo CreateViewInfo() { return new BaseListBoxViewInfo(this); }
		protected override BaseControlPainter CreatePainter() { return new BasePainterListBox(); }
		protected internal ListBoxModel Model { get { return model; } }
		protected internal new BaseListBoxViewInfo ViewInfo { get { return base.ViewInfo as BaseListBoxViewInfo; } }
		protected override Size DefaultSize { get { return new Size(120, 95); } }
		#region items
		/// <summary>
		/// The rows shown: a list, or the control's own items when null.
		/// </summary>
		[DefaultValue(null), AttributeProvider(typeof(IListSource)), Category("Data")]
		public object DataSource {
			get { return dataSource; }
			set {
				// The comparison is by reference, so assigning the same list again does nothing,
				// even if its contents have changed.
				if(dataSource == value) return;
				dataSource = value;
				OnItemsChanged();
				UpdateBindingManager();
			}
		}
		protected virtual IList ItemsCore { get { return null; } }
		protected IList List {
			get {
				// An IListSource takes precedence over an IList. With neither, ItemsCore is used;
				// it is null in this base class, which makes ItemCount 0.
				IListSource source = dataSource as IListSource;
				if(source != null) return source.GetList();
				IList list = dataSource as IList;
				return list != null ? list : ItemsCore;
			}
		}
		[Browsable(false)]
		public int ItemCount { get { return List == null ? 0 : List.Count; } }
		public object GetItemValue(int index) {
			// Any out-of-range index, including -1, returns null.
			if(index < 0 || index >= ItemCount) return null;
			return List[index];
		}
		protected virtual object GetDisplayItemValue(int index) { return GetItemValue(index); }
		public virtual string GetItemText(int index) {
			object value = GetDisplayItemValue(index);
			// Both null and DBNull are shown as empty text.
			return value == null || value is DBNull ? string.Empty : value.ToString();
		}
		protected virtual void UpdateBindingManager() { }
		/// <summary>
		/// The list changed: the selection is kept within it.
		/// </summary>
		protected virtual void OnItemsChanged() {
			// Walks backwards, so removing an entry does not skip the one after it.
			for(int i = selectedIndices.Count - 1; i >= 0; i --)
				if(selectedIndices[i] >= ItemCount) selectedIndices.Remove(selectedIndices[i]);
			// Example: with 10 rows and row 9 selected, shrinking the list to 5 rows moves the
			// selection to row 4; an empty list gives -1.
			if(selectedIndex >= ItemCount) SelectedIndex = ItemCount - 1;
			// Assigning it again re-clamps the scroll position to the new row count.
			TopIndex = topIndex;
			LayoutChanged();
		}
		#endregion
		#region layout
		[Category("Appearance")]
		public int ItemHeight {
			get { return itemHeight; }
			set {
				// Heights below 1 become 1.
				value = Math.Max(1, value);
				if(itemHeight == value) return;
				itemHeight = value;
				LayoutChanged();
			}
		}
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int TopIndex {
			get { return topIndex; }
			set {
				// Example: with 20 rows and 8 visible, the largest value is 12, so setting 15
				// stores 12. With fewer rows than fit on screen, the value is 0.
				value = Math.Max(0, Math.Min(value, ItemCount - VisibleCount));
				if(topIndex == value) return;
				topIndex = value;
				LayoutChanged();
			}
		}
		int VisibleCount { get { return Model.VisibleCount(Model.GetContentRect(ClientRectangle)); } }
		public void MakeItemVisible(int index) {
			if(index < 0) return;
			// Scrolls as little as possible. Example: with TopIndex 0 and 8 rows visible, index 10
			// sets TopIndex to 3, making row 10 the bottom visible row.
			if(index < TopIndex) TopIndex = index;
			else if(index >= TopIndex + VisibleCount) TopIndex = index - VisibleCount + 1;
		}
		public int IndexFromPoint(Point p) {
			// The layout is recalculated first so the hit test uses current rectangles; a point
			// that hits no row gives -1.
			ViewInfo.CalcViewInfo(null, ClientRectangle);
			BaseListBoxViewInfo.ItemInfo info = ViewInfo.GetItemInfoByPoint(p);
			return info == null ? -1 : info.Index;
		}
		#endregion
		#region selection
		[DefaultValue(SelectionMode.One), Category("Behavior")]
		public SelectionMode SelectionMode {
			get { return selectionMode; }
			set {
				selectionMode = value;
				// Reapplies the current index with no modifiers, which collapses any
				// multi-selection to that single row.
				SelectedIndex = selectedIndex;
			}
		}
		[Browsable(false)]
		public SelectedIndexCollection SelectedIndices { get { return selectedIndices; } }
		/// <summary>
		/// The focused row; setting it selects that row alone.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int SelectedIndex {
			get { return selectedIndex; }
			set { SetSelectedIndex(value, Keys.None); }
		}
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public object SelectedItem {
			get { return GetItemValue(SelectedIndex); }
			// An item not in the list gives IndexOf -1, which clears the selection.
			set { SelectedIndex = List == null ? -1 : List.IndexOf(value); }
		}
		[DefaultValue(false), Category("Behavior")]
		public bool MouseHotTrack { get { return mouseHotTrack; } set { mouseHotTrack = value; } }
		/// <summary>
		/// Ctrl toggles the row and Shift extends from the anchor (MultiExtended); MultiSimple
		/// toggles on every click.
		/// </summary>
		void SetSelectedIndex(int index, Keys modifiers) {
			// An out-of-range index becomes -1, which clears the selection.
			if(index < -1 || index >= ItemCount) index = -1;
			int oldIndex = selectedIndex;
			object oldValue = SelectedItem;
			// MultiSimple toggles with any modifier; OnMouseDown passes Control for every
			// MultiSimple click. MultiExtended toggles only with Ctrl.
			bool toggle = index >= 0 && (selectionMode == SelectionMode.MultiSimple && modifiers != Keys.None || selectionMode == SelectionMode.MultiExtended && (modifiers & Keys.Control) != 0);
			// A Shift range needs MultiExtended and an anchor. The anchor does not move, so
			// repeated Shift clicks extend from the same row. Example: with anchor 2,
			// Shift-clicking row 5 selects rows 2 to 5, and then Shift-clicking row 0 selects rows
			// 0 to 2.
			bool range = index >= 0 && anchorIndex >= 0 && selectionMode == SelectionMode.MultiExtended && (modifiers & Keys.Shift) != 0;
			if(toggle) {
				if(selectedIndices.Contains(index)) selectedIndices.Remove(index);
				else selectedIndices.Add(index);
				anchorIndex = index;
			} else if(range) {
				selectedIndices.Clear();
				for(int i = Math.Min(anchorIndex, index); i <= Math.Max(anchorIndex, index); i ++) selectedIndices.Add(i);
			} else {
				// A plain selection picks that row alone and moves the anchor to it; index -1
				// clears both.
				selectedIndices.Clear();
				if(index >= 0) selectedIndices.Add(index);
				anchorIndex = index;
			}
			selectedIndex = index;
			MakeItemVisible(index);
			LayoutChanged();
			// Raised after the relayout, each only when its own value changed. The value
			// comparison uses object.Equals, so moving between rows that hold equal values raises
			// only SelectedIndexChanged.
			if(oldIndex != selectedIndex) RaiseSelectedIndexChanged();
			if(!object.Equals(oldValue, SelectedItem)) RaiseSelectedValueChanged();
		}
		[Category("Events")]
		public event EventHandler SelectedIndexChanged {
			add { Events.AddHandler(selectedIndexChanged, value); }
			remove { Events.RemoveHandler(selectedIndexChanged, value); }
		}
		[Category("Events")]
		public event EventHandler SelectedValueChanged {
			add { Events.AddHandler(selectedValueChanged, value); }
			remove { Events.RemoveHandler(selectedValueChanged, value); }
		}
		[Category("Events")]
		public event ListBoxDrawItemEventHandler DrawItem {
			add { Events.AddHandler(drawItem, value); }
			remove { Events.RemoveHandler(drawItem, value); }
		}
		protected virtual void RaiseSelectedIndexChanged() {
			EventHandler handler = (EventHandler)Events[selectedIndexChanged];
			if(handler != null) handler(this, EventArgs.Empty);
		}
		protected virtual void RaiseSelectedValueChanged() {
			EventHandler handler = (EventHandler)Events[selectedValueChanged];
			if(handler != null) handler(this, EventArgs.Empty);
		}
		protected internal virtual void RaiseDrawItem(ListBoxDrawItemEventArgs e) {
			ListBoxDrawItemEventHandler handler = (ListBoxDrawItemEventHandler)Events[drawItem];
			if(handler != null) handler(this, e);
		}
		#endregion
		#region mouse and keys
		protected override void OnMouseDown(MouseEventArgs e) {
			if(GetStyle(ControlStyles.Selectable) && CanFocus) Focus();
			base.OnMouseDown(e);
			if(e.Button != MouseButtons.Left) return;
			int index = IndexFromPoint(e.Location);
			// Only a click on a row changes the selection; in MultiSimple mode each click toggles
			// its row.
			if(index >= 0) SetSelectedIndex(index, selectionMode == SelectionMode.MultiSimple ? Keys.Control : Control.ModifierKeys);
		}
		protected override void OnMouseMove(MouseEventArgs e) {
			base.OnMouseMove(e);
			// Moving the mouse selects rows only with MouseHotTrack on, or while dragging with the
			// left button in One mode.
			if(!MouseHotTrack && (e.Button != MouseButtons.Left || selectionMode != SelectionMode.One)) return;
			int index = IndexFromPoint(e.Location);
			if(index >= 0 && index != SelectedIndex) SelectedIndex = index;
		}
		protected override void OnMouseWheel(MouseEventArgs e) {
			base.OnMouseWheel(e);
			// Only the sign of Delta is used, so each wheel event moves by MouseWheelScrollLines
			// rows. Example: with 3 lines, a positive delta lowers TopIndex by 3, and the TopIndex
			// setter clamps the result.
			TopIndex -= Math.Sign(e.Delta) * SystemInformation.MouseWheelScrollLines;
		}
		protected override bool IsInputKey(Keys keyData) {
			switch(keyData & Keys.KeyCode) {
				// These keys are claimed as input keys so the form does not use them to move
				// focus.
				case Keys.Up: case Keys.Down: case Keys.PageUp: case Keys.PageDown: case Keys.Home: case Keys.End: return true;
			}
			return base.IsInputKey(keyData);
		}
		protected override void OnKeyDown(KeyEventArgs e) {
			base.OnKeyDown(e);
			// Skipped when a KeyDown handler has marked the key handled or the list is empty.
			if(e.Handled || ItemCount == 0) return;
			int index = SelectedIndex;
			switch(e.KeyCode) {
				case Keys.Up: index --; break;
				case Keys.Down: index ++; break;
				case Keys.PageUp: index -= VisibleCount; break;
				case Keys.PageDown: index += VisibleCount; break;
				case Keys.Home: index = 0; break;
				case Keys.End: index = ItemCount - 1; break;
				default: return;
			}
			// The target is clamped into range, and only Shift is passed on. In MultiExtended mode
			// Shift with a navigation key extends the range, while Ctrl is ignored; in MultiSimple
			// mode Shift with a navigation key toggles the target row.
			SetSelectedIndex(Math.Max(0, Math.Min(ItemCount - 1, index)), e.Modifiers & Keys.Shift);
			e.Handled = true;
		}
		protected override void OnGotFocus(EventArgs e) {
			base.OnGotFocus(e);
			LayoutChanged();
		}
		protected override void OnLostFocus(EventArgs e) {
			base.OnLostFocus(e);
			LayoutChanged();
		}
		protected override void OnResize(EventArgs e) {
			base.OnResize(e);
			// A resize changes how many rows fit, so the scroll position is re-clamped.
			TopIndex = topIndex;
			LayoutChanged();
		}
		#endregion
	}
	/// <summary>
	/// A list box with its own Items, sorted by SortOrder.
	/// </summary>
	[ToolboxItem(true), DefaultEvent("SelectedIndexChanged")]
	public class ListBoxControl : BaseListBoxControl {
		ListBoxItemCollection items;
		SortOrder sortOrder;
		public ListBoxControl() {
			items = new ListBoxItemCollection();
			items.ListChanged += new ListChangedEventHandler(OnItemsListChanged);
			sortOrder = SortOrder.None;
			// CanFocusListBox is read within the constructor, so an override must not rely on
			// state set in the derived constructor.
			SetStyle(ControlStyles.Selectable, CanFocusListBox);
			TabStop = CanFocusListBox;
		}
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content), Category("Data")]
		public ListBoxItemCollection Items { get { return items; } }
		protected override IList ItemsCore { get { return items; } }
		[DefaultValue(SortOrder.None), Category("Behavior")]
		public SortOrder SortOrder {
			get { return sortOrder; }
			set {
				if(sortOrder == value) return;
				sortOrder = value;
				Sort();
			}
		}
		void Sort() {
			// With None the items keep their current order.
			if(sortOrder == SortOrder.None) return;
			items.Sort(sortOrder);
			OnItemsChanged();
		}
		void OnItemsListChanged(object sender, ListChangedEventArgs e) {
			// Additions, changes and resets re-sort the items; every change then trims the
			// selection and relays out.
			if(e.ListChangedType == ListChangedType.ItemAdded || e.ListChangedType == ListChangedType.ItemChanged || e.ListChangedType == ListChangedType.Reset) Sort();
			OnItemsChanged();
		}
		protected virtual bool CanFocusListBox { get { return true; } }
		/// <summary>
		/// A row is at least as high as a line of text.
		/// </summary>
		protected virtual int CheckMinItemSize(int height) {
			// Example: a 13-pixel font gives a minimum row height of 15.
			return Math.Max(height, Font.Height + 2);
		}
		/// <summary>
		/// A bound list follows the selection with its current position.
		/// </summary>
		protected override void UpdateBindingManager() {
			if(DataSource == null || BindingContext == null) return;
			CurrencyManager manager = BindingContext[DataSource] as CurrencyManager;
			// The position moves only when the index lies inside the manager's range; -1 leaves it
			// where it is.
			if(manager != null && SelectedIndex >= 0 && SelectedIndex < manager.Count) manager.Position = SelectedIndex;
		}
		protected override void RaiseSelectedIndexChanged() {
			// The bound position is updated before the handlers run, so they see the new current
			// row.
			UpdateBindingManager();
			base.RaiseSelectedIndexChanged();
		}
	}
	/// <summary>
	/// A list box whose rows carry a check box: a click on the box or Space on the focused row
	/// toggles it. States are kept by item value.
	/// </summary>
	public class BaseCheckedListBoxControl : ListBoxControl {
		/// <summary>
		/// Keyed by item value, so equal items share one state, and a state stays with its item
		/// when sorting moves it.
		/// </summary>
		Hashtable checkStates;
		public BaseCheckedListBoxControl() {
			checkStates = new Hashtable();
		}
		public CheckState GetItemCheckState(int index) {
			object value = GetItemValue(index);
			// A missing item or an item with no stored state reads as Unchecked.
			if(value == null || !checkStates.ContainsKey(value)) return CheckState.Unchecked;
			return (CheckState)checkStates[value];
		}
		public void SetItemCheckState(int index, CheckState state) {
			object value = GetItemValue(index);
			// Does nothing when there is no item or the state is unchanged, so no needless
			// relayout happens.
			if(value == null || GetItemCheckState(index) == state) return;
			checkStates[value] = state;
			LayoutChanged();
		}
		public bool GetItemChecked(int index) { return GetItemCheckState(index) == CheckState.Checked; }
		public void SetItemChecked(int index, bool value) { SetItemCheckState(index, value ? CheckState.Checked : CheckState.Unchecked); }
		void ToggleItem(int index) { SetItemChecked(index, !GetItemChecked(index)); }
		protected override void OnMouseDown(MouseEventArgs e) {
			base.OnMouseDown(e);
			if(e.Button != MouseButtons.Left) return;
			CheckedListBoxViewInfo.CheckedItemInfo info = ViewInfo.GetItemInfoByPoint(e.Location) as CheckedListBoxViewInfo.CheckedItemInfo;
			// The base click has already selected the row; only a click inside the check box also
			// toggles it.
			if(info != null && info.CheckArgs.Bounds.Contains(e.Location)) ToggleItem(info.Index);
		}
		protected override void OnKeyDown(KeyEventArgs e) {
			base.OnKeyDown(e);
			// Only a plain Space with no modifiers and a focused row toggles it; the base list
			// does not handle Space, so the key gets here unhandled unless a KeyDown handler
			// marked it.
			if(e.Handled || e.KeyData != Keys.Space || SelectedIndex < 0) return;
			ToggleItem(SelectedIndex);
			e.Handled = true;
		}
	}
	[ToolboxItem(true)]
	public class CheckedListBoxControl : BaseCheckedListBoxControl {
		protected override BaseStyleControlViewInfo CreateViewInfo() { return new CheckedListBoxViewInfo(this); }
		protected override BaseControlPainter CreatePainter() { return new PainterCheckedListBox(); }
	}
}
