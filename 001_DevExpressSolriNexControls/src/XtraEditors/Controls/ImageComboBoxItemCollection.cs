using System;
using System.ComponentModel;
using DevExpress.SolriNex.Controls.XtraEditors.Repository;

namespace DevExpress.SolriNex.Controls.XtraEditors.Controls {
	/// <summary>
	/// The items of an image combo box, kept as ImageComboBoxItem (other values are wrapped); each
	/// item knows the settings that hold its images, and a change of an item refreshes the list.
	/// </summary>
	public class ImageComboBoxItemCollection : ComboBoxItemCollection {
		public ImageComboBoxItemCollection(RepositoryItemImageComboBox properties) : base(properties) { }
		protected new RepositoryItemImageComboBox Properties { get { return base.Properties as RepositoryItemImageComboBox; } }
		protected override object ExtractItem(object item) {
			return item is ImageComboBoxItem ? item : new ImageComboBoxItem(item);
		}
		protected override object CloneItem(object item) {
			ImageComboBoxItem copy = new ImageComboBoxItem();
			copy.Assign((ImageComboBoxItem)item);
			return copy;
		}
		/// <summary>
		/// The item itself, or the first whose Value equals value; null when none.
		/// </summary>
		public object GetItem(object value) {
			if(value is ImageComboBoxItem && Contains(value)) return value;
			foreach(ImageComboBoxItem item in this)
				if(object.Equals(item.Value, value)) return item;
			return null;
		}
		protected override void OnInsertComplete(int index, object item) {
			ImageComboBoxItem i = (ImageComboBoxItem)item;
			i.Properties = Properties;
			i.Changed += new EventHandler(OnItemChanged);
			base.OnInsertComplete(index, item);
		}
		protected override void OnRemoveComplete(int index, object item) {
			((ImageComboBoxItem)item).Changed -= new EventHandler(OnItemChanged);
			base.OnRemoveComplete(index, item);
		}
		void OnItemChanged(object sender, EventArgs e) {
			RaiseCollectionChanged(new CollectionChangeEventArgs(CollectionChangeAction.Refresh, sender));
		}
	}
}
