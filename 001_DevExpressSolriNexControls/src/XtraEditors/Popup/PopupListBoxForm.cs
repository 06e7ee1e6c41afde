using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.SolriNex.Controls.Utils.Drawing;
using DevExpress.SolriNex.Controls.XtraEditors.Repository;

namespace DevExpress.SolriNex.Controls.XtraEditors.Popup {
	/// <summary>
	/// The drop-down of a combo box: its items in a list box, DropDownRows rows high and as wide
	/// as the widest item, sizeable by its grip. The row selected (by the arrows, the wheel or the
	/// mouse) is the ResultValue, which the editor shows while the list is open.
	/// </summary>
	[ToolboxItem(false)]
	public class PopupListBoxForm : PopupBaseSizeableForm {
		PopupListBox listBox;
		int lastSelectedIndex;
		public PopupListBoxForm(ComboBoxEdit ownerEdit) : base(ownerEdit) {
			lastSelectedIndex = -1;
			listBox = CreateListBox();
			listBox.SelectedIndexChanged += new EventHandler(OnListBoxSelectedIndexChanged);
			Controls.Add(listBox);
		}
		protected virtual PopupListBox CreateListBox() { return new PopupListBox(this); }
		public new ComboBoxEdit OwnerEdit { get { return base.OwnerEdit as ComboBoxEdit; } }
		public new RepositoryItemComboBox Properties { get { return OwnerEdit.Properties; } }
		public PopupListBox ListBox { get { return listBox; } }
		public int SelectedItemIndex {
			get { return listBox.SelectedIndex; }
			set { listBox.SelectedIndex = value; }
		}
		/// <summary>
		/// The row last clicked.
		/// </summary>
		public int LastSelectedIndex {
			get { return lastSelectedIndex; }
			set { lastSelectedIndex = value; }
		}
		public override object ResultValue {
			get { return SelectedItemIndex < 0 ? OwnerEdit.EditValue : Properties.Items[SelectedItemIndex]; }
		}
		void OnListBoxSelectedIndexChanged(object sender, EventArgs e) {
			if(Visible) OwnerEdit.OnPopupSelectedIndexChanged();
		}
		protected override Size MinContentSize {
			get {
				int width = 0;
				GraphicsInfo gInfo = new GraphicsInfo();
				gInfo.AddGraphics(null);
				try {
					foreach(object item in Properties.Items) width = Math.Max(width, listBox.CalcItemWidth(gInfo, item));
				} finally {
					gInfo.ReleaseGraphics();
				}
				int rows = Math.Max(1, Math.Min(Properties.DropDownRows, Properties.Items.Count));
				if(rows < Properties.Items.Count) width += SystemInformation.VerticalScrollBarWidth;
				return new Size(width, rows * listBox.ItemHeight);
			}
		}
		public override void ShowPopupForm() {
			listBox.Visible = true;
			listBox.DataSource = null;
			listBox.DataSource = Properties.Items;
			lastSelectedIndex = -1;
			SelectedItemIndex = OwnerEdit.SelectedIndex;
			base.ShowPopupForm();
			listBox.MakeItemVisible(SelectedItemIndex);
			listBox.MouseHotTrack = false;
		}
		protected override void UpdateControlPositions() {
			if(listBox != null) listBox.Bounds = ViewInfo.ContentRect;
		}
		public override void ProcessKeyDown(KeyEventArgs e) {
			listBox.ProcessKeyDown(e);
		}
	}
}
