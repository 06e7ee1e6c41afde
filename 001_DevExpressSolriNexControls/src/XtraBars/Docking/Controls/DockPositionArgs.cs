/*
 * Records where a dock control sat: its index, dock style, parent, neighbours and original size.
 * The defaults (index -1, style None, null links, zero sizes) mean no position is recorded.
 */
using System.Windows.Forms;
using DevExpress.SolriNex.Controls.XtraBars.Docking;

namespace DevExpress.SolriNex.Controls.XtraBars.Docking.Controls
{
	public class DockPositionArgs
	{
		public int DockIndex, OriginalHeight, OriginalWidth;
		public DockStyle DockStyle;
		public BaseDockControl Parent, PrevSibling, NextSibling;
		public bool BringDockSiteToFront;
		
		public DockPositionArgs()
		{
			DockIndex = -1;
			OriginalHeight = OriginalWidth = 0;
			DockStyle = DockStyle.None;
			Parent = PrevSibling = NextSibling = null;
			BringDockSiteToFront = false;
		}
		/// <summary>
		/// True only for a non-null control that is docked or floating; null or any other dock
		/// state gives false.
		/// </summary>
		public bool HasRegularDockState(BaseDockControl control)
		{
			if(control == null)
				return false;
			return control.DockState == DockingState.Docked || 
				control.DockState == DockingState.Floating;
		}
	}

}
