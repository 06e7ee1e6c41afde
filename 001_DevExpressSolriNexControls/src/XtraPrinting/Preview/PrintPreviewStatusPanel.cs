/*
 * A status bar panel that carries a string ID. PrintPreviewStatus finds its page and zoom panels
 * by comparing this ID with fixed strings such as "ZoomFactor".
 */
namespace DevExpress.SolriNex.Controls.XtraPrinting.Preview {
	using System.Windows.Forms;
	using System.ComponentModel;

	[ToolboxItem(false)]
	public class PrintPreviewStatusPanel : StatusBarPanel {
		string id;
		public PrintPreviewStatusPanel(string id) : base() {
			this.id = id;
		}
		public PrintPreviewStatusPanel() : base() { }

		[TypeConverter("DevExpress.SolriNex.Controls.XtraPrinting.Design.PreviewStatusPanelIDConverter, DevExpress.SolriNex.Controls.Design")] 
		[DefaultValue("None")]
		public string ID {
			get { return id; }
			set { id = value; }
		}
	}
}
