using System;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.SolriNex.Controls.Utils.Menu {
	public class MenuManagerHelper {
		static IDXMenuManager standardEx = new StandardMenuManager();
		/// <summary>
		/// The manager used when an editor has no MenuManager of its own: it shows the menu as a
		/// WinForms context menu.
		/// </summary>
		public static IDXMenuManager StandardEx { get { return standardEx; } }

		#region StandardMenuManager
		class StandardMenuManager : IDXMenuManager {
			/// <summary>
			/// OnBeforePopup runs first, so the items' Enabled state is current. A new strip is
			/// built for every showing and disposed once it has closed.
			/// </summary>
			public void ShowPopupMenu(DXPopupMenu menu, Control control, Point pt) {
				menu.RaiseBeforePopup();
				ContextMenuStrip strip = new ContextMenuStrip();
				foreach(DXMenuItem item in menu.Items) {
					if(item.BeginGroup && strip.Items.Count > 0) strip.Items.Add(new ToolStripSeparator());
					strip.Items.Add(CreateStripItem(item));
				}
				// The dispose is posted, so an item's Click still runs on a live strip.
				strip.Closed += delegate { strip.BeginInvoke(new MethodInvoker(strip.Dispose)); };
				strip.Show(control, pt);
			}
			ToolStripMenuItem CreateStripItem(DXMenuItem item) {
				ToolStripMenuItem res = new ToolStripMenuItem(item.Caption, item.Image);
				res.Enabled = item.Enabled;
				res.Tag = item;
				res.Click += delegate { item.OnClick(); };
				return res;
			}
		}
		#endregion
	}
}
