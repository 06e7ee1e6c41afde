using System;
using System.Linq;
using System.Windows.Forms;

namespace Tests.Editors {
	/// <summary>
	/// Shows a control in a real form and finds the popup window an editor opened.
	/// </summary>
	static class Window {
		public static Form Show(Control control) {
			Form form = new Form();
			control.Location = new System.Drawing.Point(10, 10);
			form.Controls.Add(control);
			form.Show();
			Application.DoEvents();
			return form;
		}
		public static T Popup<T>() where T : Form {
			return Application.OpenForms.OfType<T>().First(f => f.Visible);
		}
	}
}
