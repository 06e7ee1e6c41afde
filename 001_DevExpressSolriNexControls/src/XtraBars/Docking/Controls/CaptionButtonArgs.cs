/*
 * Carries a caption button's drawing state and bounds, which start as Normal and Rectangle.Empty,
 * and a subclass adds an on/off flag for toggle buttons.
 */
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using DevExpress.SolriNex.Controls.Utils.Drawing;
using DevExpress.SolriNex.Controls.XtraBars.Docking;

namespace DevExpress.SolriNex.Controls.XtraBars.Docking.Controls
{
	public class CaptionButtonArgs
	{
		ObjectState buttonState;
		Rectangle bounds;

		public CaptionButtonArgs()
		{
			buttonState = ObjectState.Normal;
			bounds = Rectangle.Empty;
		}

		public ObjectState ButtonState
		{
			get { return buttonState; }
			set { buttonState = value; }
		}

		public Rectangle Bounds
		{
			get { return bounds; }
			set { bounds = value; }
		}
	}

	public class CaptionToggleButtonArgs : CaptionButtonArgs
	{
		bool switched;
		public CaptionToggleButtonArgs()
		{
			// A new toggle argument reads as switched on until a caller clears the flag.
			switched = true;
		}
		public bool Switched
		{
			get { return switched; }
			set { switched = value; }
		}
	}
}
