namespace DevExpress.SolriNex.Controls.XtraEditors.Repository {
	using System;
	using System.Windows.Forms;
	using System.Drawing.Design;
	using DevExpress.SolriNex.Controls.XtraEditors.Controls;
	using DevExpress.SolriNex.Controls.XtraEditors.Drawing;
	using DevExpress.SolriNex.Controls.XtraEditors.ViewInfo;
	using DevExpress.SolriNex.Controls.Utils;


    /// <summary>
    /// Represents a control that allows you to choose from a list of image items.
    /// </summary>
    [System.Obsolete("You should use the 'RepositoryItemImageComboBox' control instead of 'RepositoryItemImageComboBox'")]
    public class RepositoryItemPickImage : RepositoryItemImageComboBox {
        /// <summary>
        /// Initializes a new instance of the RepositoryItemPickImage class.
        /// </summary>
        public RepositoryItemPickImage() : base() {
        }
    }
}
