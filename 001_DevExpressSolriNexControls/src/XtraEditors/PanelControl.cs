using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.SolriNex.Controls.XtraEditors {
	/// <summary>
	/// A container painted from its Appearance: gradient background and a border after
	/// BorderStyle, in the appearance's border colour.
	/// </summary>
	public class PanelControl : BaseStyleControl, ISupportInitialize {
		public PanelControl() {
			SetStyle(ControlStyles.ContainerControl, true);
			SetStyle(ControlStyles.Selectable, false);
			TabStop = false;
		}
		public void BeginInit() {
			SuspendLayout();
		}
		public void EndInit() {
			ResumeLayout(false);
			LayoutChanged();
		}
		protected override Size DefaultSize { get { return new Size(200, 100); } }
	}
}
