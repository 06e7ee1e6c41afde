using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.SolriNex.Controls.XtraPrinting;

namespace DevExpress.SolriNex.Controls.XtraPrintingLinks {
	/// <summary>
	/// Prints a TreeView as it shows it: one TreeNodeBrick per visible node, at the node's place
	/// below the first root node.
	/// </summary>
	public class TreeViewLink : Link {
		TreeView treeView;
		public TreeViewLink(PrintingSystem ps) : base(ps) { }
		public TreeView TreeView { get { return treeView; } set { treeView = value; } }
		public override Type PrintableObjectType { get { return typeof(TreeView); } }
		public override void SetDataObject(object data) {
			if(data is TreeView) treeView = (TreeView)data;
		}
		protected override void CreateDetail(BrickGraphics graph) {
			if(treeView == null || treeView.Nodes.Count == 0) return;
			graph.PageUnit = GraphicsUnit.Pixel;
			float top = treeView.Nodes[0].Bounds.Top;
			for(TreeNode node = treeView.Nodes[0]; node != null; node = node.NextVisibleNode) {
				TreeNodeBrick brick = new TreeNodeBrick(node);
				RectangleF r = brick.DrawInfo.GetBrickRect();
				r.Offset(0, -top);
				graph.DrawBrick(brick, r);
			}
		}
	}
}
