using System;
using DevExpress.SolriNex.Controls.Utils.Drawing;

namespace DevExpress.SolriNex.Controls.LookAndFeel {
	/// <summary>
	/// The painters a look and feel draws its elements with.
	/// </summary>
	public class LookAndFeelPainters {
		static LookAndFeelPainters flat = new LookAndFeelPainters();
		SizeGripObjectPainter sizeGrip;
		public LookAndFeelPainters() {
			sizeGrip = new SizeGripObjectPainter();
		}
		public static LookAndFeelPainters Flat { get { return flat; } }
		public SizeGripObjectPainter SizeGrip { get { return sizeGrip; } }
	}
}
