using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.SolriNex.Controls.Utils.Drawing;
using DevExpress.SolriNex.Controls.XtraBars.Docking.Controls;
using DevExpress.SolriNex.Controls.XtraBars.Docking.Drawers;

namespace DevExpress.SolriNex.Controls.XtraBars.Docking.ViewInfo {
	/// <summary>
	/// The strip along one side of a dock site with a button for each auto-hidden control (one for
	/// each tab of an auto-hidden tab container). It places the control's slide-out container
	/// beside itself: collapsed, step by step, or at its full size.
	/// </summary>
	public abstract class DockSiteHideBar {
		DockSite owner;
		ArrayList controls;
		Rectangle bounds;
		ArrayList buttons;
		public DockSiteHideBar(DockSite owner) {
			this.owner = owner;
			controls = new ArrayList();
			buttons = new ArrayList();
		}
		public abstract AutoHidePosition Position { get; }
		protected DockSite Owner { get { return owner; } }
		public Rectangle Bounds { get { return bounds; } }
		public bool IsVertical { get { return Position == AutoHidePosition.Left || Position == AutoHidePosition.Right; } }
		public int BarSize { get { return IsVertical ? owner.AutoHideWidth : owner.AutoHideHeight; } }
		public bool Visible { get { return DockControlCount > 0; } }
		public int DockControlCount { get { return controls.Count; } }
		public BaseDockControl GetDockControl(int index) { return (BaseDockControl)controls[index]; }
		public int IndexOfDockControl(BaseDockControl control) { return controls.IndexOf(control); }
		internal ArrayList Buttons { get { return buttons; } }
		/// <summary>
		/// Takes a strip of BarSize along its side of the bounds (none while empty) and lays out the
		/// buttons in it.
		/// </summary>
		public void Calculate(Rectangle r) {
			int size = Visible ? BarSize : 0;
			switch(Position) {
				case AutoHidePosition.Left: bounds = new Rectangle(r.X, r.Y, size, r.Height); break;
				case AutoHidePosition.Right: bounds = new Rectangle(r.Right - size, r.Y, size, r.Height); break;
				case AutoHidePosition.Top: bounds = new Rectangle(r.X, r.Y, r.Width, size); break;
				default: bounds = new Rectangle(r.X, r.Bottom - size, r.Width, size); break;
			}
			owner.CreateHideBarButtonsCalcHelper().CalcButtons(this);
		}
		public void Draw(GraphicsCache cache) {
			if(!Visible || cache == null) return;
			WindowPainter painter = owner.Painter.WindowPainter;
			painter.DrawHideBar(cache.Graphics, Bounds);
			foreach(HideBarButton b in buttons)
				painter.DrawHideBarButton(cache.Graphics, b.Bounds, b.Text, IsVertical, owner.IsHot(b.Control), owner.Font);
		}
		public BaseDockControl GetControlAtPos(Point pt, ref BaseDockControl subControl) {
			if(!Visible) return null;
			foreach(HideBarButton b in buttons)
				if(b.Bounds.Contains(pt)) {
					subControl = b.SubControl;
					return b.Control;
				}
			return null;
		}
		public bool IsButtonPoint(Point pt) {
			BaseDockControl sub = null;
			return GetControlAtPos(pt, ref sub) != null;
		}
		public void RegisterDockControl(BaseDockControl control) {
			if(controls.Contains(control)) return;
			controls.Add(control);
			control.Visible = false;
			control.AutoHideContainer.Visible = false;
			Changed();
		}
		public void UnregisterDockControl(BaseDockControl control) {
			controls.Remove(control);
			Changed();
		}
		void Changed() {
			owner.UpdateLayout();
			owner.Invalidate();
		}
		/// <summary>
		/// Where the container of an open control stands: beside the bar, across the site's client
		/// area, as deep as the control's original width or height.
		/// </summary>
		protected Rectangle GetFinalBounds(BaseDockControl control) {
			Rectangle r = owner.ClientRect;
			Control parent = control.AutoHideContainer.Parent;
			if(parent != owner && parent != null) r = parent.RectangleToClient(owner.RectangleToScreen(r));
			switch(Position) {
				case AutoHidePosition.Left: r.Width = Math.Min(control.OriginalWidth, r.Width); break;
				case AutoHidePosition.Right: r.X = r.Right - Math.Min(control.OriginalWidth, r.Width); r.Width = Math.Min(control.OriginalWidth, r.Width); break;
				case AutoHidePosition.Top: r.Height = Math.Min(control.OriginalHeight, r.Height); break;
				default: r.Y = r.Bottom - Math.Min(control.OriginalHeight, r.Height); r.Height = Math.Min(control.OriginalHeight, r.Height); break;
			}
			return r;
		}
		int Depth(Rectangle r) { return IsVertical ? r.Width : r.Height; }
		/// <summary>
		/// Shows depth of the container; the control keeps its full size, its inner edge at the
		/// container's outer one.
		/// </summary>
		void SetDepth(BaseDockControl control, int depth) {
			Rectangle full = GetFinalBounds(control);
			Rectangle r = full;
			depth = Math.Max(0, Math.Min(depth, Depth(full)));
			Point inner = Point.Empty;
			switch(Position) {
				case AutoHidePosition.Left: r.Width = depth; inner.X = depth - full.Width; break;
				case AutoHidePosition.Right: r.X = full.Right - depth; r.Width = depth; break;
				case AutoHidePosition.Top: r.Height = depth; inner.Y = depth - full.Height; break;
				default: r.Y = full.Bottom - depth; r.Height = depth; break;
			}
			control.AutoHideContainer.Bounds = r;
			control.SetControlBounds(new Rectangle(inner, full.Size));
		}
		public void SetInitialPosition(BaseDockControl control) { SetDepth(control, 0); }
		public void SetFinalPosition(BaseDockControl control) { SetDepth(control, int.MaxValue); }
		public void UpdatePosition(int delta) {
			BaseDockControl control = owner.MovingControl;
			if(control == null) return;
			SetDepth(control, Depth(control.AutoHideContainer.Bounds) + delta);
			control.AutoHideContainer.Update();
		}
		public bool CheckShowingFinish() {
			BaseDockControl control = owner.MovingControl;
			return control == null || Depth(control.AutoHideContainer.Bounds) >= Depth(GetFinalBounds(control));
		}
		public bool CheckHidingFinish() {
			BaseDockControl control = owner.MovingControl;
			return control == null || Depth(control.AutoHideContainer.Bounds) <= 0;
		}
		/// <summary>
		/// An auto-size site keeps the size of its bar across its side.
		/// </summary>
		public void UpdateOwnerAutoSizeBounds(BaseDockControl control) {
			owner.UpdateAutoSizeBounds(IsVertical ? BarSize : owner.Width, IsVertical ? owner.Height : BarSize);
		}
		public void UpdateSize(HideBarControl control, bool minimize) {
			int size = minimize ? 0 : BarSize;
			control.Size = IsVertical ? new Size(size, control.Height) : new Size(control.Width, size);
		}
	}
	public class DockSiteLeftHideBar : DockSiteHideBar {
		public DockSiteLeftHideBar(DockSite owner) : base(owner) { }
		public override AutoHidePosition Position { get { return AutoHidePosition.Left; } }
	}
	public class DockSiteRightHideBar : DockSiteHideBar {
		public DockSiteRightHideBar(DockSite owner) : base(owner) { }
		public override AutoHidePosition Position { get { return AutoHidePosition.Right; } }
	}
	public class DockSiteTopHideBar : DockSiteHideBar {
		public DockSiteTopHideBar(DockSite owner) : base(owner) { }
		public override AutoHidePosition Position { get { return AutoHidePosition.Top; } }
	}
	public class DockSiteBottomHideBar : DockSiteHideBar {
		public DockSiteBottomHideBar(DockSite owner) : base(owner) { }
		public override AutoHidePosition Position { get { return AutoHidePosition.Bottom; } }
	}
	/// <summary>
	/// One button of a hide bar: the auto-hidden control and, for a tab container, the tab's child.
	/// </summary>
	public class HideBarButton {
		public BaseDockControl Control, SubControl;
		public string Text;
		public Rectangle Bounds;
	}
	/// <summary>
	/// Lays out the buttons of a hide bar one after the other, as long as their texts.
	/// </summary>
	public class HideBarButtonsCalcHelper {
		protected virtual int GetStartIndent(DockSiteHideBar bar) { return 0; }
		public void CalcButtons(DockSiteHideBar bar) {
			bar.Buttons.Clear();
			if(!bar.Visible) return;
			int pos = (bar.IsVertical ? bar.Bounds.Y : bar.Bounds.X) + GetStartIndent(bar) + 2;
			using(Bitmap bmp = new Bitmap(1, 1))
			using(Graphics g = Graphics.FromImage(bmp)) {
				for(int i = 0; i < bar.DockControlCount; i++) {
					BaseDockControl c = bar.GetDockControl(i);
					TabContainerDockSite tabs = c as TabContainerDockSite;
					int count = tabs == null ? 1 : tabs.ChildCount;
					for(int j = 0; j < count; j++) {
						HideBarButton b = new HideBarButton();
						b.Control = c;
						b.SubControl = tabs == null ? null : tabs.GetChild(j);
						if(b.SubControl != null && !b.SubControl.DockControlVisible) continue;
						b.Text = b.SubControl == null ? c.GetTabText() : b.SubControl.GetTabText();
						int length = (int)g.MeasureString(b.Text, c.Font).Width + 16;
						Rectangle r = bar.Bounds;
						if(bar.IsVertical) { r.Y = pos; r.Height = length; r.Inflate(-2, 0); } else { r.X = pos; r.Width = length; r.Inflate(0, -2); }
						b.Bounds = r;
						bar.Buttons.Add(b);
						pos += length + 2;
					}
					pos += 6;
				}
			}
		}
	}
	/// <summary>
	/// The side bars of an SDI site start after the top bar, the top and bottom bars after the
	/// left bar, where those are shown.
	/// </summary>
	public class SDIHideBarButtonsCalcHelper : HideBarButtonsCalcHelper {
		SDIDockSite site;
		public SDIHideBarButtonsCalcHelper(SDIDockSite site) { this.site = site; }
		protected override int GetStartIndent(DockSiteHideBar bar) {
			if(bar.IsVertical) return site.IsTopHideBarVisible ? bar.BarSize : 0;
			return site.IsLeftHideBarVisible ? bar.BarSize : 0;
		}
	}
	public class MDIHideBarButtonsCalcHelper : HideBarButtonsCalcHelper {
		public MDIHideBarButtonsCalcHelper(MDIDockSite site) { }
	}
}
