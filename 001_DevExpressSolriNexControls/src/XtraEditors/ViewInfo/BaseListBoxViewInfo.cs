/*
 * Computes what a list box painter needs: which items are visible, where they are, and their
 * selected, focused or disabled state. CalcRects asks the model for scroll bar visibility and
 * content bounds, then rebuilds VisibleItems starting from the model's TopIndex. UpdateFromOwner
 * refreshes the enabled flag, the string format and the foreground brush, which the painter reads
 * through ItemStrFormat and ItemForeBrush. The custom draw event is forwarded to the owner
 * control.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using DevExpress.SolriNex.Controls;
using DevExpress.SolriNex.Controls.Utils.Drawing;
using System.Collections;
using DevExpress.SolriNex.Controls.XtraEditors.ListControls;

namespace DevExpress.SolriNex.Controls.XtraEditors.ViewInfo {
	using DevExpress.SolriNex.Controls.Utils.Paint;

	public class BaseListBoxViewInfo : BaseStyleControlViewInfo {
		protected ArrayList fVisibleItems;
		protected ItemInfo fSelectedItem;
		public bool Enabled;
		protected BorderPainter fBorderPainter;
		protected StringFormat fStrFormat;
		protected Brush fForeBrush;

		public class ItemInfo {
			private Rectangle bounds;
			private Rectangle textRect; 
			public string Text;
			public int Index;
			public DrawItemState State;
			private object item;
			public ItemInfo(Rectangle bounds, object item, string text, int index) : base() {
				this.item = item;
				// TextRect starts equal to the item bounds. Derived layouts can narrow it
				// afterwards, for example to leave room for a glyph.
				this.bounds = textRect = bounds;
				Index = index;
				Text = text;
				State = DrawItemState.None;
			}
			public object Item { get { return item; } }
			public virtual Rectangle Bounds { 
				get { return bounds; } 
				set { bounds = value; }
			}
			public virtual Rectangle TextRect { 
				get { return textRect; } 
				set { textRect = value; } 
			}
		}
		public BaseListBoxViewInfo(BaseStyleControl owner) : base(owner) {
			fContentRect = Rectangle.Empty;
			fVisibleItems = new ArrayList();
			fSelectedItem = null;
			Enabled = true;
			fStrFormat = new StringFormat(Style.StrFormat);
			fForeBrush = Style.ForeBrush;
		}
		protected internal ListBoxModel Model { get { return OwnerControl.Model; } }
		protected override void CalcContentRect(Rectangle bounds) {
			fContentRect = Model.GetContentRect(ClientRect);
		}
		protected override void CalcRects() {
			base.CalcRects();
			Model.CalcScrollBarVisibility(ClientRect);
			CalcVisibleItems();
		}

		/// <summary>
		/// Rebuilds VisibleItems starting at TopIndex. Each rectangle is computed from the previous
		/// one, so rect starts empty. The loop stops at the first empty rectangle, which means no
		/// further item fits in the view.
		/// </summary>
		protected virtual void CalcVisibleItems() {
			VisibleItems.Clear();
			fSelectedItem = null;
			Rectangle rect = Rectangle.Empty;
			for (int index = Model.TopIndex; index < OwnerControl.ItemCount; index++) {
				rect = Model.GetItemRect(this, rect, index);
				if (rect.IsEmpty) return;
				ItemInfo info = CalcItemInfo(rect,  OwnerControl.GetItemValue(index),OwnerControl.GetItemText(index), index);
				VisibleItems.Add(info); 
				// The selected item is only tracked outside design mode, so designers never show
				// the focus cue.
				if (index == Model.SelectedIndex && !OwnerControl.IsDesignMode) fSelectedItem =(ItemInfo) VisibleItems[VisibleItems.Count - 1];
				// State is computed after the item joins VisibleItems and fSelectedItem is set,
				// because the focus check compares against SelectedItem.
				CalcItemState(info);
			}
		}
		protected virtual ItemInfo CalcItemInfo(Rectangle bounds, object item, string itemText, int itemIndex) {
			return new ItemInfo(bounds, item, itemText, itemIndex);
		}
		protected virtual void CalcItemState(ItemInfo itemInfo) {
			if (itemInfo == null) return;
			// The Disabled state replaces any selection flags, so disabled items never draw as
			// selected.
			if (!Enabled) {
				itemInfo.State = DrawItemState.Disabled;
				return;
			}
			if (OwnerControl.SelectedIndices.Contains(itemInfo.Index)) {
				itemInfo.State = DrawItemState.Selected;
				// Focus is added only when the control is focused and exactly one item is
				// selected. With several selected items, none shows a focus rectangle.
				if (itemInfo == SelectedItem && Focused && OwnerControl.SelectedIndices.Count == 1) { 
					itemInfo.State |= DrawItemState.Focus;
				}
			}
			else itemInfo.State &= (~(DrawItemState.Selected | DrawItemState.Focus));
		}
		public ItemInfo SelectedItem { 
			get { return fSelectedItem; } 
			set { 
				// The outgoing item is recalculated before the switch and the incoming one after
				// it, so that only the new item keeps the Focus flag.
				CalcItemState(SelectedItem);
				fSelectedItem = value;
				CalcItemState(SelectedItem); 
			}
		}
		public ArrayList VisibleItems {get { return fVisibleItems;}}
		protected BaseListBoxControl OwnerControl { get { return base.OwnerControl as BaseListBoxControl; } }
		/// <summary>
		/// Empty when the control has no Site, as at run time, so the design-time placeholder text
		/// is blank there.
		/// </summary>
		public string ControlName { get { return OwnerControl.Site != null ? OwnerControl.Site.Name : string.Empty; } }
		public bool IsDesignMode { get { return OwnerControl.IsDesignMode; } }
		public StringFormat ItemStrFormat { get { return fStrFormat; }}
		public Brush ItemForeBrush { get { return fForeBrush; }}
		protected override void UpdateFromOwner() {
			base.UpdateFromOwner();
			Enabled = OwnerControl.Enabled;
			// A new format is built on each refresh from the style's format, so flags added here
			// do not build up across calls.
			fStrFormat = new StringFormat(Style.StrFormat);
			if (OwnerControl.RightToLeft == RightToLeft.Yes) {
				fStrFormat.FormatFlags |= StringFormatFlags.DirectionRightToLeft;
			}
			if (OwnerControl.IsDesignMode)
				fStrFormat.LineAlignment = StringAlignment.Near;
			fForeBrush = Enabled ? Style.ForeBrush : SystemBrushes.GrayText;
		}
		protected override bool UpdateObjectState() {
			ObjectState oldState = State;
			if (Focused) State = ObjectState.Selected;
			else State = ObjectState.Normal;
			if (IsDesignMode) State = ObjectState.Normal;
			else {
				// The hot flag is ORed onto Selected or Normal only when the mouse is inside the
				// bounds. Disabled overrides both.
				if (Enabled) State |= Bounds.Contains(MousePosition) ? ObjectState.Hot : ObjectState.Normal;
				else State = ObjectState.Disabled;
			}
			// Returns true only when the state differs from the one before the call.
			return State != oldState;
		}
		protected internal virtual void CustomDrawItem(ListBoxDrawItemEventArgs e) {
			OwnerControl.RaiseDrawItem(e);
		}
		/// <summary>
		/// Returns the first visible item whose bounds contain the point, or null for a point in
		/// empty space below the last item.
		/// </summary>
		public virtual BaseListBoxViewInfo.ItemInfo GetItemInfoByPoint(Point pt) {
			foreach(BaseListBoxViewInfo.ItemInfo info in VisibleItems){
				if (info.Bounds.Contains(pt)) return info;
			}
			return null;
		}
		/// <summary>
		/// Inverts each RGB channel and sets alpha to 255. Example: (0, 120, 215) becomes (255,
		/// 135, 40).
		/// </summary>
		public static Color GetContrastColor(Color color) {
			return Color.FromArgb(255 - color.R, 255 - color.G, 255 - color.B);
		}

	}
}
