/*
 * A header area whose constructors only pass content, font and line alignment to PageArea.
 */
using System.Drawing;

namespace DevExpress.SolriNex.Controls.XtraPrinting {
	public class PageHeaderArea : PageArea {
		public PageHeaderArea(string[] content, Font font, BrickAlignment lineAligment) : base (content, font, lineAligment) {
		}
		public PageHeaderArea() {
		}
	}
}
