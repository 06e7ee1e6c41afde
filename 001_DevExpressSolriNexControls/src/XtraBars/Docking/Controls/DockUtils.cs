/*
 * Provides the rectangle and dock-style arithmetic the dock sites use, plus two typed lists.
 * GetClipSize measures how far a site or hide bar reaches in from its side, and DeflateRect cuts
 * the form's client area by that amount. AutoHidePosition values become DockStyle sides through
 * one index map, and IsAllowed is the single test behind the side checks.
 */
#region Using directives
using System;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Collections;
#endregion

namespace DevExpress.SolriNex.Controls.XtraBars.Docking.Controls {
	using DevExpress.SolriNex.Controls.XtraBars.Docking.ViewInfo;

		public class DockUtils {
			/// <summary>
			/// Cuts size off the rectangle on the docked side. For Left and
			/// Top the origin also moves inward, so the opposite edge stays put. Example: X=0,
			/// Width=100, Left, size 20 gives X=20, Width=80.
			/// </summary>
			public static Rectangle DeflateRect(Rectangle r, DockStyle style, int size) {
				switch (style) {
					case DockStyle.Left:
						r.Width -= size;
						r.X += size;
						break;
					case DockStyle.Right:
						r.Width -= size;
						break;
					case DockStyle.Top:
						r.Height -= size;
						r.Y += size;
						break;
					case DockStyle.Bottom:
						r.Height -= size;
						break;
				}
				return r;
			}
			public static Rectangle InflateRect(Rectangle r, AutoHidePosition position, int size) {
				// Grows all four sides by size, then takes it back on the position's side, so that
				// edge stays put. Example: X=10, Width=100, Left, size 5 inflates to X=5,
				// Width=110 and deflates to X=10, Width=105.
				r.Inflate(size, size);
				return DeflateRect(r, position, size);
			}
			public static Rectangle DeflateRect(Rectangle r, AutoHidePosition position, int size) {
				return DeflateRect(r, GetDockStyleByAutoHidePosition(position), size);
			}
			public static DockStyle GetDockStyleByAutoHidePosition(AutoHidePosition position) {
				// The enum's integer value indexes this array: 0 maps to Left, 1 to Top, 2 to
				// Right and 3 to Bottom, and any other value throws IndexOutOfRangeException.
				DockStyle[] positionStyleMap = new DockStyle[] {DockStyle.Left, DockStyle.Top, DockStyle.Right, DockStyle.Bottom};
				return positionStyleMap[Convert.ToInt32(position)];
			}
			public static Rectangle SetRectSize(Rectangle r, DockStyle style, int size) {
				// Left and Top keep the far edge fixed and move the origin; Right and Bottom keep
				// the origin. Example: X=0, Width=100, Left, size 30 gives X=70, Width=30.
				switch (style) {
					case DockStyle.Left:
						r.X = r.Right - size;
						r.Width = size;
						break;
					case DockStyle.Top:
						r.Y = r.Bottom - size;
						r.Height = size;
						break;
					case DockStyle.Right:
						r.Width = size;
						break;
					case DockStyle.Bottom:
						r.Height = size;
						break;
				}
				return r;
			}
			public static int GetClipSize(Rectangle outerRect, Rectangle innerRect, DockStyle style) {
				// Measures how far innerRect reaches into outerRect from the docked side. Example:
				// Left with outer Left=0 and inner Right=24 gives 24. Non-side styles give 0.
				int clipSize = 0;
				switch (style) {
					case DockStyle.Left:
						clipSize = innerRect.Right - outerRect.Left;
						break;
					case DockStyle.Right:
						clipSize = outerRect.Right - innerRect.Left;
						break;
					case DockStyle.Top:
						clipSize = innerRect.Bottom - outerRect.Top;
						break;
					case DockStyle.Bottom:
						clipSize = outerRect.Bottom - innerRect.Top;
						break;
				}
				return clipSize;
			}
			public static int GetSideDockSize(DockStyle style, Control control) {
				// Returns the client dimension running along the docked edge: height for Left or
				// Right, and width for Top, Bottom or a non-side style.
				Assert(IsSideDock(style), DockErrorCode.DockStyle);
				if (IsAllowed(style, AllowDock.Left | AllowDock.Right))
					return control.ClientSize.Height;
				return control.ClientSize.Width;
			}
			public static bool IsSideDock(DockStyle style) {
				return IsAllowed(style, AllowDock.Left | AllowDock.Top | AllowDock.Right | AllowDock.Bottom);
			}
			public static bool IsAllowed(DockStyle style, AllowDock allowDock) {
				if (style == DockStyle.Left)
					return (allowDock & AllowDock.Left) != 0;
				if (style == DockStyle.Top)
					return (allowDock & AllowDock.Top) != 0;
				if (style == DockStyle.Right)
					return (allowDock & AllowDock.Right) != 0;
				if (style == DockStyle.Bottom)
					return (allowDock & AllowDock.Bottom) != 0;
				if (style == DockStyle.Fill)
					return (allowDock & AllowDock.Fill) != 0;
				return false;
			}
			public static bool IsSimpleDockPosition(AutoHidePosition hideBarPosition, DockStyle dockSiteStyle) {
				// A hide bar counts as simple unless it sits on the same side the site is docked
				// to; a site with a non-side style makes every position simple.
				if (!IsSideDock(dockSiteStyle)) return true;
				return GetDockStyleByAutoHidePosition(hideBarPosition) != dockSiteStyle;
			}
			public static bool IsEmpty(Rectangle r) { return r.Width == 0 || r.Height == 0; }
			static void RaiseDebugException(DockErrorCode errCode) {
			}
			protected internal static void Assert(bool expression, DockErrorCode errCode) {
				if(!expression)
					RaiseDebugException(errCode);
			}
		}
	public class DockControlCollection : CollectionBase {
		public BaseDockControl this[int index] { get { return (BaseDockControl)this.List[index]; } } 
		public int Add(BaseDockControl control) {
			return this.List.Add(control);
		}
		public void Insert(int index, BaseDockControl control) {
			this.List.Insert(index, control);
		}
		public void Remove(BaseDockControl control) {
			this.List.Remove(control);
		}
		public int IndexOf(BaseDockControl control) {
			return this.List.IndexOf(control);
		}
		public bool Contains(BaseDockControl control) {
			return this.List.Contains(control);
		}
	}

	public class HideBarControlCollection : CollectionBase {
		public HideBarControl this[int index] { get { return (HideBarControl)this.List[index]; } } 
		public HideBarControl this[DockStyle style] { 
			get {
				// The first bar whose Dock matches is returned, so a second bar on the same side
				// is never reached; null means no bar has that side.
				foreach(HideBarControl hideBar in this)
					if(hideBar.Dock == style) return hideBar;
				return null;
			} 
		} 
		public int Add(HideBarControl item) {
			return this.List.Add(item);
		}
		public void AddRange(HideBarControl[] items) {
			for(int i = 0; i < items.Length; i++)
				this.Add(items[i]);
		}		
	}
}
