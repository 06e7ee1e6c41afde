using System;
using System.Drawing;

namespace DevExpress.SolriNex.Controls.Utils.Menu {
	/// <summary>
	/// One command of a DXPopupMenu: a caption, an image and the handler run when it is clicked.
	/// BeginGroup puts a separator before the item.
	/// </summary>
	public class DXMenuItem {
		#region Fields
		string caption;
		Image image;
		EventHandler click;
		bool beginGroup, enabled;
		object tag;
		#endregion

		#region DXMenuItem ctr
		public DXMenuItem(string caption, EventHandler click, Image image) {
			this.caption = caption;
			this.click = click;
			this.image = image;
			this.enabled = true;
		}
		#endregion

		#region Properties
		public string Caption { get { return caption; } }
		public Image Image { get { return image; } }
		public bool BeginGroup {
			get { return beginGroup; }
			set { beginGroup = value; }
		}
		public object Tag {
			get { return tag; }
			set { tag = value; }
		}
		public bool Enabled {
			get { return enabled; }
			set { enabled = value; }
		}
		#endregion

		/// <summary>
		/// The menu manager calls this when the user picks the item; the item is the sender.
		/// </summary>
		protected internal virtual void OnClick() {
			if(click != null) click(this, EventArgs.Empty);
		}
	}
}
