/*
 * A toolbar button that carries a string ID, set through the constructor or the ID property. The
 * preview form gives each of its buttons an ID such as "Print" or "ZoomIn".
 */
namespace DevExpress.SolriNex.Controls.XtraPrinting.Preview {
	using System.ComponentModel;
	using System.Windows.Forms;

	[ToolboxItem(false)]
	public class PrintPreviewBarButton : System.Windows.Forms.ToolBarButton {
		string id;
		public PrintPreviewBarButton(string id) : base() {
			this.id = id;
		}
		public PrintPreviewBarButton() : base() {
		}

		[TypeConverter("DevExpress.SolriNex.Controls.XtraPrinting.Design.PreviewBarButtonIDConverter, DevExpress.SolriNex.Controls.Design")] 
		public string ID {
			get { return id; }
			set { id = value; }
		}
	}
}
