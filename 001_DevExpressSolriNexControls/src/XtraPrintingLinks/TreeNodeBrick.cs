/*
 * Prints a Windows Forms tree node as a brick. The constructor takes the node's layout from
 * NodeDrawInfo, whose rectangles are in pixels relative to the row, and builds a single-line,
 * vertically centred string format. DrawInternal converts each rectangle to document units, moves
 * it to the target location, and draws the check box, image and text when each is present. HTML
 * export builds one table row with cells for the check box, the image and the text. Plain-text
 * export places the label in the column that matches the node's depth.
 */
using System.Drawing;
using System.Windows.Forms;
using DevExpress.SolriNex.Controls.XtraPrinting;
using DevExpress.SolriNex.Controls.XtraPrinting.Export.Web;
using System.Web.UI.HtmlControls;
using DevExpress.SolriNex.Controls.XtraPrinting.Export;
using DevExpress.SolriNex.Controls.XtraPrinting.Native;

namespace DevExpress.SolriNex.Controls.XtraPrintingLinks {
	class TreeNodeBrick : CustomBrick {
		private NodeDrawInfo drawInfo = null;
		private StringFormat sf;
		public NodeDrawInfo DrawInfo { get { return drawInfo; } }
		protected TreeView TreeView { get { return drawInfo.TreeView; } }
		public TreeNodeBrick(TreeNode node) {
			this.drawInfo = new NodeDrawInfo(node);
			// NoWrap with LineLimit keeps the label on one line, so long text is cut off rather
			// than wrapped.
			sf = new StringFormat(StringFormatFlags.NoWrap | StringFormatFlags.LineLimit);
			sf.LineAlignment = StringAlignment.Center;
			sf.Alignment = StringAlignment.Near;
		}
		protected internal override void DrawInternal(DevExpress.SolriNex.Controls.XtraPrinting.IGraphics gr, RectangleF r, RectangleF parentRect) {
			PointF pos = r.Location;
			if(TreeView.CheckBoxes)
				gr.DrawCheckBox(GetRect(DrawInfo.CheckRect, pos), DrawInfo.CheckState);
			if(TreeView.ImageList != null) {
				Image img = DrawInfo.GetNodeImage();
				if(img != null)
					gr.DrawImage(img, GetRect(DrawInfo.ImageRect, pos));
			}
			// An empty label draws nothing and creates no brush.
			if(DrawInfo.Node.Text.Length > 0)
				using(Brush brush = new SolidBrush(TreeView.ForeColor))
					gr.DrawString(DrawInfo.Node.Text, TreeView.Font, brush, GetRect(DrawInfo.TextRect, pos), sf);
		}
		protected RectangleF GetRect(RectangleF r, PointF pos) { return ToDoc(r, pos); }
		private RectangleF ToDoc(RectangleF r, PointF pos) {
			// Converts pixels to document units first, then shifts by the brick's location, so a
			// check box at pixel x 0 lands on the brick's left edge.
			r = GraphicsUnitConverter.PixelToDoc(r);
			r.Offset(pos);
			return r;
		}
		protected internal override System.Web.UI.Control GetHtmlControl(IScriptContainer scriptContainer, Rectangle bounds) {
			string className = GetHtmlStyleName();
			scriptContainer.RegisterCssClass(className, GetHtmlStyle());
			HtmlPSControl ctrl = new HtmlPSControl(bounds.Size, className);
			ctrl.CellPadding = 1;
			ctrl.ContentCell.InnerText = DrawInfo.Node.Text;
			Image img = DrawInfo.GetNodeImage();
			if(img != null) {
				HtmlTableCell cell = new HtmlTableCell();
				HtmlHelper.SetCellContent(cell, img, PictureBoxSizeMode.CenterImage, bounds);
				// Inserted at index 0, ahead of the text cell.
				ctrl.Rows[0].Cells.Insert(0, cell);
			}
			if(TreeView.CheckBoxes) {
				HtmlTableCell cell = new HtmlTableCell();
				cell.Align = "Center";
				cell.VAlign = "Middle";
				HtmlHelper.SetCellContent(cell, DrawInfo.Node.Checked);
				// Also inserted at index 0, ahead of the image, so the row reads check box, image,
				// text.
				ctrl.Rows[0].Cells.Insert(0, cell);
			}
			return ctrl;
		}
		string GetHtmlStyleName() {
			// No border and empty back color, so the class depends only on the tree's fore color
			// and font.
			return HtmlStyleNameHelper.GetStyleClassName(0, 0, Color.Empty, Color.Empty,
				TreeView.ForeColor, TreeView.Font, TextAlignment.TopLeft);
		}
		string GetHtmlStyle() {
			return string.Format("color:{0};{1}", HtmlConvert.ToHtml(TreeView.ForeColor), HtmlStyleRender.GetFontHtml(TreeView.Font));
		}
		string GetStateText() {
			if(!TreeView.CheckBoxes) return string.Empty;
			// Gives "[-]" when unchecked, "[+]" when checked and nothing when the tree has no
			// check boxes.
			if(!DrawInfo.Node.Checked) return "[-]";
			return "[+]";

		}
		int GetNodeLevel(TreeNode node) {
			int level = 0;
			// Counts the parents up to a root, so a root gives 0 and a grandchild gives 2.
			for(; node.Parent != null; node = node.Parent)
				level++;
			return level;
		}
		protected internal override TextLayoutTable GetTextView() {
			int level = GetNodeLevel(DrawInfo.Node);
			TextLayoutTable table = new TextLayoutTable();
			// For level 2 this makes a row of three cells: two empty ones, then the state text and
			// label, for example "[+]Item".
			table.AddRow(level + 1);
			for(int i = 0; i < level; i++)
				table[0][i] = string.Empty;
			table[0][level] = GetStateText() + DrawInfo.Node.Text;
			return table;
		}
	}
}
