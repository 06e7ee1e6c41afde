/*
 * Combo box editor whose items carry images, opening an image list-box popup. Both SelectedItem
 * and EditValue unwrap an ImageComboBoxItem into its Value, so the stored edit value is the item's
 * value, not the item. Reading SelectedItem looks the item up from that value.
 */
namespace DevExpress.SolriNex.Controls.XtraEditors {
	using System;
	using System.ComponentModel;
	using System.Windows.Forms;
	using DevExpress.SolriNex.Controls.Utils;
	using DevExpress.SolriNex.Controls.Utils.Drawing;
	using DevExpress.SolriNex.Controls.XtraEditors.Drawing;
	using DevExpress.SolriNex.Controls.XtraEditors.ViewInfo;
	using DevExpress.SolriNex.Controls.XtraEditors.Repository;


    /// <summary>
    /// Represents an input control that allows you to choose from a list of image items.
    /// </summary>
    public class ImageComboBoxEdit : ComboBoxEdit {
        [Description("Gets the class name of the current editor.")]
        public override string EditorTypeName { get { return "ImageComboBoxEdit"; } }

		/// <summary>
		/// Gets settings specific to the image combo box editor.
		/// </summary>
		[
		Category("Properties"),
		Description("Gets settings specific to the image combo box editor."),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content)
		]
		new public RepositoryItemImageComboBox Properties { get { return base.Properties as RepositoryItemImageComboBox; } }

        /// <summary>
        /// Obsolete alias that reads and writes EditValue directly.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), System.Obsolete("You should use the EditValue property")]
        public virtual object Value { get { return EditValue; } set { EditValue = value; } }
        /// <summary>
        /// Supplies the popup form: an image combo list-box form bound to this editor.
        /// </summary>
        protected override DevExpress.SolriNex.Controls.XtraEditors.Popup.PopupBaseForm CreatePopupForm() {
            return new DevExpress.SolriNex.Controls.XtraEditors.Popup.PopupImageComboBoxEditListBoxForm(this);
        }
		/// <summary>
		/// Gets or sets the item that is currently selected. 
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override object SelectedItem { 
			get { return Properties.Items.GetItem(EditValue); }
			set {
				// Null clears the value. A value not in Items, or one that is not an
				// ImageComboBoxItem, leaves EditValue unchanged.
				if(value == null) EditValue = null;
				else if(Properties.Items.Contains(value)) {
					DevExpress.SolriNex.Controls.XtraEditors.Controls.ImageComboBoxItem item = value as DevExpress.SolriNex.Controls.XtraEditors.Controls.ImageComboBoxItem;
					if(item != null) EditValue = item.Value;
				}
			}
		}
		[Browsable(false)]
        public override object EditValue {
            get {
                return base.EditValue;
            }
            set {
                // While loading, the value is stored as given, without unwrapping an item.
                if(IsLoading) {
                    base.EditValue = value;
                    return;
                }
                // Outside loading, an ImageComboBoxItem is stored as its Value; anything else is
                // stored as is.
                DevExpress.SolriNex.Controls.XtraEditors.Controls.ImageComboBoxItem comboBoxItem = value as DevExpress.SolriNex.Controls.XtraEditors.Controls.ImageComboBoxItem;
                if(comboBoxItem != null)
                    base.EditValue = comboBoxItem.Value;
                else
                    base.EditValue = value;
            }
        }
	}
}
