using System;
using System.Collections;
using System.Drawing;

namespace DevExpress.SolriNex.Controls.XtraPrinting.Native {
	/// <summary>
	/// Brushes by colour, kept for the life of the printing system so that bricks don't create one
	/// per draw.
	/// </summary>
	public class GdiHashtable : IDisposable {
		Hashtable brushes = new Hashtable();
		public Brush GetBrush(Color color) {
			Brush brush = (Brush)brushes[color];
			if(brush == null) {
				brush = new SolidBrush(color);
				brushes[color] = brush;
			}
			return brush;
		}
		public void Dispose() {
			foreach(Brush brush in brushes.Values) brush.Dispose();
			brushes.Clear();
		}
	}
}
