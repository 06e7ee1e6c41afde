using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.SolriNex.Controls.XtraPrinting.Localization;

namespace DevExpress.SolriNex.Controls.XtraPrinting.Design {
	/// <summary>
	/// The "Customize" dialog of a printable: its property editor control above OK, Apply and
	/// Cancel. Each button raises ButtonClicked with itself as the sender; OK and Cancel also close
	/// the dialog. The editor control is handed back to its owner when the dialog closes, so it
	/// can be shown again.
	/// </summary>
	public class ComponentEditorForm : Form {
		IPrintable printable;
		UserControl editor;
		public event EventHandler ButtonClicked;
		public ComponentEditorForm(IPrintable printable, UserControl editor) {
			this.printable = printable;
			this.editor = editor;
			Text = PreviewLocalizer.GetString(PreviewStringId.TB_CustomizeBtn_ToolTip);
			StartPosition = FormStartPosition.CenterParent;
			ShowInTaskbar = false;
			MinimizeBox = MaximizeBox = false;
			Panel buttons = new Panel();
			buttons.Dock = DockStyle.Bottom;
			buttons.Height = 36;
			Button ok = CreateButton(PreviewStringId.Button_Ok, DialogResult.OK);
			Button apply = CreateButton(PreviewStringId.Button_Apply, DialogResult.None);
			Button cancel = CreateButton(PreviewStringId.Button_Cancel, DialogResult.Cancel);
			int x = 8;
			foreach(Button button in new Button[] { ok, apply, cancel }) {
				button.Location = new Point(x, 6);
				button.Anchor = AnchorStyles.Top | AnchorStyles.Left;
				buttons.Controls.Add(button);
				x += button.Width + 8;
			}
			AcceptButton = ok;
			CancelButton = cancel;
			editor.Dock = DockStyle.Fill;
			Controls.Add(editor);
			Controls.Add(buttons);
			ClientSize = new Size(Math.Max(editor.Width, x), editor.Height + buttons.Height);
		}
		Button CreateButton(PreviewStringId id, DialogResult result) {
			Button button = new Button();
			button.Text = PreviewLocalizer.GetString(id);
			button.DialogResult = result;
			button.Click += new EventHandler(OnButtonClick);
			return button;
		}
		void OnButtonClick(object sender, EventArgs e) {
			if(ButtonClicked != null) ButtonClicked(sender, e);
		}
		protected override void OnClosed(EventArgs e) {
			Controls.Remove(editor);
			base.OnClosed(e);
		}
	}
}
