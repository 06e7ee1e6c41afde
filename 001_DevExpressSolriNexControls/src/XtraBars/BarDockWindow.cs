using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.SolriNex.Controls.XtraBars.Controls;
using DevExpress.SolriNex.Controls.XtraBars.Objects;
using DevExpress.SolriNex.Controls.XtraBars.Utils;

namespace DevExpress.SolriNex.Controls.XtraBars {
	/// <summary>
	/// A tool window of a bar manager: docked at an edge of the form (DockStyle) in the row DockRow, at the place
	/// DockCol of that row, or floating (DockStyle None) in a window of its own. Windows docked at the same place
	/// share it as tabs. Its controls are its content; its Text is its caption.
	/// </summary>
	[ToolboxItem(false)]
	public class BarDockWindow : Control, IDockableObject {
		BarManager manager;
		BarDockStyle dockStyle = BarDockStyle.Left;
		int dockRow, dockCol, lockUpdate;
		bool dockVisible = true;
		Size dockedSize = new Size(200, 200);
		Point floatLocation = new Point(100, 100);
		BarItemBorderStyle dockedBorderStyle = BarItemBorderStyle.SingleLine;
		Color dockedBorderColor = SystemColors.ControlDark;
		internal DockedDockWindowControl barControl;
		internal BarDockControl dockControl;
		FloatingDockWindowControlForm floatForm;
		public BarDockWindow() { }
		public BarManager Manager {
			get { return manager; }
			set {
				if(manager == value) return;
				if(manager != null) manager.DockWindows.Remove(this);
				if(value != null) value.DockWindows.Add(this);
			}
		}
		internal void SetManager(BarManager value) { manager = value; }
		public BarDockStyle DockStyle {
			get { return dockStyle; }
			set {
				if(dockStyle == value) return;
				LeaveDock();
				dockStyle = value;
				EnterDock();
			}
		}
		public int DockRow {
			get { return dockRow; }
			set {
				if(dockRow == value) return;
				LeaveDock();
				dockRow = value;
				EnterDock();
			}
		}
		public int DockCol {
			get { return dockCol; }
			set {
				if(dockCol == value) return;
				LeaveDock();
				dockCol = value;
				EnterDock();
			}
		}
		/// <summary>
		/// Docked: the width (left, right) or height (top, bottom) of the row, and the length along it; floating:
		/// the size of the content.
		/// </summary>
		public Size DockedSize {
			get { return dockedSize; }
			set {
				if(dockedSize == value) return;
				dockedSize = value;
				OnDockedSizeChanged();
			}
		}
		public Point FloatLocation { get { return floatLocation; } set { floatLocation = value; } }
		public FloatingDockWindowControlForm FloatForm { get { return floatForm; } }
		public BarItemBorderStyle DockedBorderStyle {
			get { return dockedBorderStyle; }
			set {
				dockedBorderStyle = value;
				if(barControl != null) barControl.UpdateViewInfo();
			}
		}
		public Color DockedBorderColor {
			get { return dockedBorderColor; }
			set {
				dockedBorderColor = value;
				if(barControl != null) barControl.UpdateViewInfo();
			}
		}
		public string DockCaption { get { return Text; } }
		public bool IsDesignMode { get { return DesignMode; } }
		BarDockControl IDockableObject.DockControl { get { return dockControl; } }
		public void BeginUpdate() { lockUpdate ++; }
		public void EndUpdate() {
			if(-- lockUpdate == 0) OnDockedSizeChanged();
		}
		void OnDockedSizeChanged() {
			if(lockUpdate > 0) return;
			if(dockControl != null) dockControl.UpdateLayout();
			if(floatForm != null && floatForm.DockWindow == this) floatForm.UpdateSize();
		}
		/// <summary>
		/// The windows that share this window's place (the same row and place of a dock control, or the same
		/// floating form), this one among them, in the manager's order.
		/// </summary>
		internal ArrayList GetPlaceWindows() {
			ArrayList list = new ArrayList();
			if(dockControl == null && floatForm == null) list.Add(this);
			else {
				foreach(BarDockWindow window in Manager.DockWindows) {
					if(window == this || (floatForm != null ? window.floatForm == floatForm :
						window.dockControl == dockControl && window.DockRow == DockRow && window.DockCol == DockCol))
						list.Add(window);
				}
			}
			return list;
		}
		/// <summary>
		/// Takes the window to its place: a dock control's row, or a floating form. Closed windows and windows of
		/// no manager have none.
		/// </summary>
		internal void EnterDock() {
			if(Manager == null || !dockVisible || dockControl != null || floatForm != null) return;
			if(DockStyle != BarDockStyle.None) {
				Manager.DockControls[DockStyle].AddDockWindow(this);
				return;
			}
			floatForm = new FloatingDockWindowControlForm(Manager, this);
			floatForm.Show();
		}
		internal void LeaveDock() {
			if(dockControl != null) dockControl.RemoveDockWindow(this);
			if(floatForm != null) {
				FloatingDockWindowControlForm form = floatForm;
				ArrayList place = GetPlaceWindows();
				place.Remove(this);
				floatForm = null;
				if(place.Count == 0) {
					form.Dispose();
					return;
				}
				if(form.DockWindow == this) form.SwitchDockWindow((BarDockWindow)place[0]);
				form.TabBar.InitTabPages();
			}
		}
		protected override void SetVisibleCore(bool value) {
			if(dockVisible == value) {
				base.SetVisibleCore(value);
				return;
			}
			if(!value) LeaveDock();
			dockVisible = value;
			base.SetVisibleCore(value);
			EnterDock();
		}
		/// <summary>
		/// Under Mono a multiline text box takes one line's height when its handle is made: the content is laid
		/// out again once all of it has handles.
		/// </summary>
		protected override void OnCreateControl() {
			base.OnCreateControl();
			PerformLayout();
		}
		protected override void OnTextChanged(EventArgs e) {
			base.OnTextChanged(e);
			if(barControl != null) {
				UpdateTitleBar(barControl.TitleBar);
				barControl.Invalidate();
			}
			if(floatForm != null) floatForm.LayoutChanged();
		}
		public virtual void UpdateTitleBar(TitleBarEl titleBar) {
			if(titleBar != null) titleBar.Caption = DockCaption;
		}
		public virtual void OnCloseButtonClick() {
			Visible = false;
		}
		/// <summary>
		/// Called when the mouse has dragged the window's title bar or tab: the window (the tab's window when a
		/// tab was dragged; with the title bar, all windows of the place as tabs) floats under the mouse and moves
		/// with it until the button is released.
		/// </summary>
		public virtual void StartMoving(Control control, int tabIndex) {
			ArrayList windows = GetPlaceWindows();
			BarDockWindow window = tabIndex >= 0 && tabIndex < windows.Count ? (BarDockWindow)windows[tabIndex] : this;
			Point p = control.PointToClient(MousePosition);
			Point offset = new Point(Math.Min(Math.Max(p.X, 0), 60), 10);
			window.FloatLocation = new Point(MousePosition.X - offset.X, MousePosition.Y - offset.Y);
			control.Capture = false;
			window.DockStyle = BarDockStyle.None;
			if(window.floatForm == null) return;
			if(tabIndex < 0) {
				foreach(BarDockWindow other in windows) {
					if(other == window) continue;
					other.LeaveDock();
					other.dockStyle = BarDockStyle.None;
					other.floatForm = window.floatForm;
				}
				window.floatForm.TabBar.InitTabPages();
			}
			window.floatForm.StartMoving(offset);
		}
		public void ClearParent() { ClearParent(true); }
		/// <summary>
		/// Takes the window out of the control that shows it; clearBarControl also forgets that control.
		/// </summary>
		public void ClearParent(bool clearBarControl) {
			Parent = null;
			if(clearBarControl) barControl = null;
		}
		public static ContainerControl FindForm(Control control) {
			for(Control parent = control == null ? null : control.Parent; parent != null; parent = parent.Parent) {
				if(parent is ContainerControl) return (ContainerControl)parent;
			}
			return null;
		}
		/// <summary>
		/// A control taken out of a container is no longer its active control.
		/// </summary>
		public static void ClearUnvalidatedControl(Control control, ContainerControl container) {
			if(container == null || container.ActiveControl == null) return;
			if(container.ActiveControl == control || control.Contains(container.ActiveControl))
				container.ActiveControl = null;
		}
		protected override void Dispose(bool disposing) {
			if(disposing) Manager = null;
			base.Dispose(disposing);
		}
	}
}
