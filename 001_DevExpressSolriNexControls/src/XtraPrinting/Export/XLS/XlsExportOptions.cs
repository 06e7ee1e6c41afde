namespace DevExpress.SolriNex.Controls.XtraPrinting.Export.XLS {
	/// <summary>
	/// The options of the XLS export, as bricks receive them; the exporter gives it its members.
	/// </summary>
	public class XlsExportOptions {
	}
}
