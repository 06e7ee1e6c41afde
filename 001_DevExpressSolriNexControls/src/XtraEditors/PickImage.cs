namespace DevExpress.SolriNex.Controls.XtraEditors {
    using System;
    using System.Windows.Forms;
    using System.ComponentModel;

    /// <summary>
    /// Represents a control that allows you to choose from a list of image items.
    /// </summary>
    [ToolboxItem(false), Obsolete("You should use the 'ImageComboBoxEdit' control instead of 'PickImage'")]
    public class PickImage : ImageComboBoxEdit {
        /// <summary>
        /// Initializes a new instance of the PickImage class.
        /// </summary>
        public PickImage() {
        }
    }
}
