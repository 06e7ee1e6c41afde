namespace DevExpress.SolriNex.Controls.XtraEditors {
    using System.Windows.Forms;
    using System.ComponentModel;
    using DevExpress.SolriNex.Controls.XtraEditors.Drawing;
    using DevExpress.SolriNex.Controls.XtraEditors.ViewInfo;
    using DevExpress.SolriNex.Controls.XtraEditors.Repository;


    /// <summary>
    /// Represents the base class for all editors, which support the windows popup dialog frame.
    /// </summary>
    [DesignerAttribute("DevExpress.SolriNex.Controls.XtraEditors.Design.BlobEditDesigner, DevExpress.SolriNex.Controls.Design")]
    [ToolboxItem(false)]
    public abstract class BlobBaseEdit : PopupBaseEdit {
        /// <summary>
        /// Initializes a new instance of the BlobBaseEdit class.
        /// </summary>
        public BlobBaseEdit() : base() {
        }

        /// <summary>
        /// Gets the current editor's class name.
        /// </summary>
        [Description("Gets the current editor's class name.")]
        public override string EditorTypeName { get { return "BlobBaseEdit"; } }
        /// <summary>
        /// Gets an object containing settings specific to the BLOB editor.
        /// </summary>
        [Description("Gets an object containing settings specific to the BLOB editor."), Category("Properties"),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new RepositoryItemBlobBaseEdit Properties { get { return base.Properties as RepositoryItemBlobBaseEdit; } }
    }
}
