using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Web.UI;
using System.Windows.Forms;
using DevExpress.SolriNex.Controls.XtraPrinting;
using DevExpress.SolriNex.Controls.XtraPrinting.Export.Web;
using DevExpress.SolriNex.Controls.XtraPrintingLinks;
using Tests.Editors;
using Xunit;

namespace Tests.Printing {
	public class TreeViewPrintingTests {
		// Three levels with check boxes and a green image; "Delta" is collapsed, so "Hidden" is not
		// printed.
		[Fact]
		public void EachVisibleNodePrintsItsCheckBoxImageAndTextWhereTheTreeShowsIt() {
			Sta.Run(() => {
				using(Form form = new Form())
				using(PrintingSystem ps = new PrintingSystem()) {
					TreeView tv = new TreeView();
					tv.Dock = DockStyle.Fill;
					tv.CheckBoxes = true;
					tv.ImageList = new ImageList();
					Bitmap green = new Bitmap(16, 16);
					using(Graphics g = Graphics.FromImage(green)) g.Clear(Color.Lime);
					tv.ImageList.Images.Add(green);
					TreeNode alpha = tv.Nodes.Add("a", "Alpha", 0);
					TreeNode beta = alpha.Nodes.Add("b", "Beta", 0);
					beta.Checked = true;
					beta.Nodes.Add("c", "Gamma", 0);
					tv.Nodes.Add("d", "Delta", 0).Nodes.Add("h", "Hidden", 0);
					form.Controls.Add(tv);
					alpha.ExpandAll();
					form.Show();
					Application.DoEvents();

					TreeViewLink link = new TreeViewLink(ps);
					link.TreeView = tv;
					link.CreateDocument();
					DevExpress.SolriNex.Controls.XtraPrinting.Page page = ps.Document.Pages[0];
					List<TreeNodeBrick> bricks = new List<TreeNodeBrick>();
					List<RectangleF> bounds = new List<RectangleF>();
					BrickEnumerator en = page.GetEnumerator();
					while(en.MoveNext()) {
						bricks.Add((TreeNodeBrick)en.Current);
						bounds.Add(en.GetCurrentBrickBounds());
					}
					Assert.Equal(new[] { "Alpha", "Beta", "Gamma", "Delta" }, bricks.ConvertAll(b => b.DrawInfo.Node.Text));
					// Each brick lies at its node's place, below the first brick as the nodes lie
					// below the first node, right of the page margin as the node lies right of the tree's edge.
					PointF origin = ps.PageSettings.UsefulPageRect.Location;
					for(int i = 0; i < bricks.Count; i++) {
						RectangleF px = bricks[i].DrawInfo.GetBrickRect();
						px.Offset(0, -alpha.Bounds.Top);
						RectangleF doc = GraphicsUnitConverter.PixelToDoc(px);
						doc.Offset(origin);
						Assert.Equal(doc, bounds[i]);
					}

					Bitmap image = Pages.Draw(ps, page);
					Point at = Point.Round(GraphicsUnitConverter.DocToPixel(bounds[1]).Location);
					NodeDrawInfo info = bricks[1].DrawInfo;
					Assert.Equal(Color.Lime.ToArgb(), image.GetPixel(at.X + (int)info.ImageRect.X + 8, at.Y + 8).ToArgb());
					Assert.Equal(Color.Black.ToArgb(), image.GetPixel(at.X + (int)info.CheckRect.X + 6, at.Y + (int)info.CheckRect.Y + 8).ToArgb());
					Assert.True(Dark(image, new Rectangle(at.X + (int)info.TextRect.X, at.Y, (int)info.TextRect.Width, 16)));
					Assert.False(Dark(image, new Rectangle(at.X + (int)info.TextRect.Right + 2, at.Y, 40, 16)));

					HtmlHelper.ImageRepository = new MHTImageRepository();
					StringWriter html = new StringWriter();
					new PSWebControl(ps.Document).WriteTo(new HtmlTextWriter(html));
					foreach(string text in new[] { ">Alpha<", ">Beta<", ">Gamma<", ">Delta<" })
						Assert.Contains(text, html.ToString());
					Assert.DoesNotContain("Hidden", html.ToString());
					// Each node has a check box image and its own image.
					Assert.Equal(8, html.ToString().Split(new[] { "<img " }, StringSplitOptions.None).Length - 1);

					// The text export: a row a node, indented by level, its check box as "[+]" or "[-]".
					string textFile = Path.Combine(Path.GetTempPath(), "tree.txt");
					ps.ExportToText(textFile);
					Assert.Equal(new[] { "[-]Alpha", "\t[+]Beta", "\t\t[-]Gamma", "[-]Delta" }, File.ReadAllLines(textFile));
					tv.CheckBoxes = false;
					Assert.Equal(new[] { "", "Beta" }, bricks[1].GetTextView()[0]);
				}
			});
		}
		static bool Dark(Bitmap image, Rectangle r) {
			for(int x = r.Left; x < r.Right; x++)
				for(int y = r.Top; y < r.Bottom; y++)
					if(image.GetPixel(x, y).GetBrightness() < 0.4f) return true;
			return false;
		}
	}
}
