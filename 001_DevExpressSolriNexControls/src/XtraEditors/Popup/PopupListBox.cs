/*
 * A list box shown inside the combo box drop-down, bound to the owner's Items and reading style
 * and settings from the owner editor's Properties through its owner form. Enter, or a left
 * mouse-up after recording the clicked index in LastSelectedIndex, closes the drop-down. Each row
 * first goes to DropDownCustomDrawItem handlers and is painted with style colours only when none
 * of them handles it.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using DevExpress.SolriNex.Controls.XtraEditors.Controls;
using DevExpress.SolriNex.Controls.Utils.Drawing;
using DevExpress.SolriNex.Controls.XtraEditors;
using DevExpress.SolriNex.Controls.XtraEditors.Repository;
using DevExpress.SolriNex.Controls.Utils;
namespace DevExpress.SolriNex.Controls.XtraEditors.Popup {
	/// <summary>
	/// Summary description for PopupListBox.
	/// </summary>
	[ToolboxItem(false)]
	public class PopupListBox : ListBoxControl {
		PopupListBoxForm ownerForm;
		public PopupListBox(PopupListBoxForm ownerForm) {
			this.ownerForm = ownerForm;
			Visible = false;
			BorderStyle = XtraEditors.Controls.BorderStyles.NoBorder;
			// CheckMinItemSize reads Properties through ownerForm, so it has to follow the field
			// assignment.
			ItemHeight = CheckMinItemSize(ItemHeight);
			this.DataSource = Properties.Items;
			// Hot tracking stays off until the mouse first moves over the list, when
			// HotTrackDropDownItems decides it.
			this.MouseHotTrack = false;
		}
		public virtual void ProcessKeyDown(KeyEventArgs e) {
			// Enter closes the drop-down; every other key goes to the list's own key handling.
			if(e.KeyData == Keys.Enter) {
				OwnerEdit.ClosePopup();
				return;
			}
			OnKeyDown(e);
		}
		protected override void OnMouseMove(MouseEventArgs e) {
			base.OnMouseMove(e);
			this.MouseHotTrack = Properties.HotTrackDropDownItems;
		}
		protected override void OnMouseUp(MouseEventArgs e) {
			base.OnMouseUp(e);
			if(e.Button == MouseButtons.Left) {
				// The clicked index is recorded before the drop-down closes.
				OwnerForm.LastSelectedIndex = SelectedIndex;
				this.Capture = false;
				OwnerEdit.ClosePopup();
			}
		}
		protected override void UpdateBindingManager() {
		}
		protected override bool CanFocusListBox { get { return false; } }
		public PopupListBoxForm OwnerForm { get { return ownerForm; } }
		public ComboBoxEdit OwnerEdit { get { return OwnerForm == null ? null : OwnerForm.OwnerEdit; } }
		public RepositoryItemComboBox Properties { get { return OwnerEdit == null ? null : OwnerEdit.Properties; } }
		public override string GetItemText(int index) {
			object item = GetDisplayItemValue(index); 
			return Properties.Items.GetItemDescription(item);
		}
		public override Utils.ViewStyle Style {
			get {
				if(Properties != null) return Properties.Style;
				return base.Style;
			}
		}
		/// <summary>
		/// Height is the measured height of "Wg" plus 3, at least 10; a measured 13 gives 16. A
		/// nonzero DropDownItemHeight replaces the computed value, and the passed height is not
		/// used.
		/// </summary>
		protected override int CheckMinItemSize(int height) {
			int size = 10;
			GraphicsInfo gInfo = new GraphicsInfo();
			gInfo.AddGraphics(null);
			try {
				size = Math.Max(Style.CalcTextSize(gInfo.Graphics, Style.StrFormat, "Wg", 0).ToSize().Height + 3, size);
			}
			finally {
				gInfo.ReleaseGraphics();
			}
			if(Properties.DropDownItemHeight != 0)
				size = Properties.DropDownItemHeight;
			return size;
		}
		public virtual int CalcItemWidth(GraphicsInfo gInfo, object item) {
			string text = Properties.Items.GetItemDescription(item);
			// Text width plus 5 pixels of padding, so a 40-pixel description gives 45.
			return 4 + Style.CalcTextSize(gInfo.Graphics, Style.StrFormat, text, 0).ToSize().Width + 1;
		}
		/// <summary>
		/// The style is set before custom-draw handlers run, so they receive the editor's style; a
		/// handled row is not drawn here.
		/// </summary>
		protected virtual void DrawComboItem(ListBoxDrawItemEventArgs e) {
			e.Style = Properties.Style;
			Properties.RaiseDropDownCustomDrawItem(e);
			if(e.Handled) return;
			Brush foreBrush = DrawItemBackground(e);
			// Text is inset 2 pixels horizontally and 1 vertically inside the row.
			Rectangle textBounds = Rectangle.Inflate(e.Bounds, -2, -1); 
			Style.DrawString(e.Graphics, GetItemText(e.Index), textBounds, foreBrush);
			e.Handled = true;
		}
		/// <summary>
		/// Base handling goes first, and default combo painting runs only if it left the row
		/// unhandled.
		/// </summary>
		protected internal override void RaiseDrawItem(ListBoxDrawItemEventArgs e) {
			base.RaiseDrawItem(e);
			if(e.Handled) return;
			DrawComboItem(e);
		}
		protected virtual Brush DrawItemBackground(ListBoxDrawItemEventArgs e) {
			Brush foreBrush = Style.ForeBrush, backBrush = Style.BackBrush;
			// Selected rows use the system highlight colours instead of the style's.
			if((e.State & DrawItemState.Selected) != 0) {
				backBrush = SystemBrushes.Highlight;
				foreBrush = SystemBrushes.HighlightText;
			}
			Rectangle r = e.Bounds; 
			e.Graphics.FillRectangle(backBrush, r);
			return foreBrush;
		}
	}
}
