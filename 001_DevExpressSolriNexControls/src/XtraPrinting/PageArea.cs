using System.Drawing;

namespace DevExpress.SolriNex.Controls.XtraPrinting {
	/// <summary>
	/// The content of a page header or footer: lines of text, their font and their alignment.
	/// </summary>
	public class PageArea {
		string[] content = new string[0];
		Font font = new Font("Tahoma", 8f);
		BrickAlignment lineAlignment = BrickAlignment.Near;
		public PageArea() {
		}
		public PageArea(string[] content, Font font, BrickAlignment lineAlignment) {
			this.content = content;
			this.font = font;
			this.lineAlignment = lineAlignment;
		}
		public string[] Content { get { return content; } set { content = value; } }
		public Font Font { get { return font; } set { font = value; } }
		public BrickAlignment LineAlignment { get { return lineAlignment; } set { lineAlignment = value; } }
	}
}
