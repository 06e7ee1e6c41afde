using System.Windows.Forms;

namespace DevExpress.SolriNex.Controls.XtraPrinting.Native {
	/// <summary>
	/// Shows a common dialog of the preview owned by the active window, so it stays above the
	/// preview.
	/// </summary>
	public class DialogRunner {
		DialogRunner() {
		}
		public static DialogResult ShowDialog(CommonDialog dialog) {
			Form owner = Form.ActiveForm;
			return owner != null ? dialog.ShowDialog(owner) : dialog.ShowDialog();
		}
	}
}
