using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.SolriNex.Controls.XtraPrintingLinks {
	class NodeDrawInfo {
		private readonly Size defaultCheckSize;
		private TreeNode node;
		private Size imageSize;
		private TreeView treeView = null;
		private RectangleF checkRect, imageRect, textRect;
		/// <summary>
		/// Lays out the node in pixels from the left of its row: the check box when the tree shows
		/// them, the image when it has an ImageList, then the text as wide as the node's label,
		/// each centred in the row height.
		/// </summary>
		public NodeDrawInfo(TreeNode node) {
			this.node = node;
			this.treeView = node.TreeView;
			this.defaultCheckSize = new Size(13, 13);
			this.imageSize = treeView.ImageList == null ? Size.Empty : treeView.ImageList.ImageSize;
			float height = System.Math.Max(node.Bounds.Height, treeView.ItemHeight), x = 0;
			if(treeView.CheckBoxes) {
				checkRect = new RectangleF(x, (height - defaultCheckSize.Height) / 2, defaultCheckSize.Width, defaultCheckSize.Height);
				x += defaultCheckSize.Width + 3;
			}
			if(treeView.ImageList != null) {
				imageRect = new RectangleF(x, (height - imageSize.Height) / 2, imageSize.Width, imageSize.Height);
				x += imageSize.Width + 3;
			}
			textRect = new RectangleF(x, 0, node.Bounds.Width, height);
		}
		public TreeView TreeView { get { return this.treeView; } }
		public RectangleF CheckRect { get { return this.checkRect; } }
		public RectangleF ImageRect { get { return this.imageRect; } }
		public RectangleF TextRect { get { return this.textRect; } }
		public TreeNode Node { get { return this.node; } }
		public CheckState CheckState {
			get { return node.Checked ? CheckState.Checked : CheckState.Unchecked; }
		}
		/// <summary>
		/// The union of the three parts, shifted so textRect lines up with node.Bounds. With
		/// textRect.X = 20 and Bounds.X = 50, everything moves right by 30.
		/// </summary>
		public RectangleF GetBrickRect() {
			RectangleF r = RectangleF.Union(checkRect, imageRect);
			r = RectangleF.Union(r, textRect);
			float dx = node.Bounds.X - textRect.X;
			float dy = node.Bounds.Y - textRect.Y;
			r.Offset(dx, dy);
			return r;
		}
		public Image GetNodeImage() {
			Image img = null;
			// ImageIndex -1 means no image; any failed lookup, such as a bad index or a missing
			// ImageList, also yields null.
			try {
				img = node.ImageIndex == -1 ? null : TreeView.ImageList.Images[node.ImageIndex];
			} catch { }
			return img;
		}
	}
}
