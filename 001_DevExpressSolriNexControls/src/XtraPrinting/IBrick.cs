using System.Collections;
using System.Drawing;

namespace DevExpress.SolriNex.Controls.XtraPrinting {
	/// <summary>
	/// A brick as a caller sees it: its properties by name, and its own drawing.
	/// </summary>
	public interface IBrick {
		Hashtable GetProperties();
		void SetProperties(Hashtable properties);
		void SetProperties(object[,] properties);
		void Draw(Graphics gr, RectangleF rect);
	}
}
