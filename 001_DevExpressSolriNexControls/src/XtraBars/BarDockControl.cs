using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.SolriNex.Controls.XtraBars.Controls;
using DevExpress.SolriNex.Controls.XtraBars.Helpers.Docking;

namespace DevExpress.SolriNex.Controls.XtraBars {
	/// <summary>
	/// The strip along one edge of the form that holds the docked bars and dock windows in rows.
	/// The first row lies at the form's edge; the strip is as thick as its rows.
	/// </summary>
	public class BarDockControl : Control {
		BarManager manager;
		BarDockStyle dockStyle;
		ArrayList rows = new ArrayList();
		int lockUpdate;
		bool layouting;
		public BarDockControl(BarManager manager, BarDockStyle dockStyle) {
			this.manager = manager;
			this.dockStyle = dockStyle;
			TabStop = false;
			Dock = dockStyle == BarDockStyle.Left ? System.Windows.Forms.DockStyle.Left : dockStyle == BarDockStyle.Right ? System.Windows.Forms.DockStyle.Right :
				dockStyle == BarDockStyle.Top ? System.Windows.Forms.DockStyle.Top : System.Windows.Forms.DockStyle.Bottom;
			Size = Size.Empty;
		}
		public BarManager Manager { get { return manager; } }
		public BarDockStyle DockStyle { get { return dockStyle; } }
		public bool IsVertical { get { return DockStyle == BarDockStyle.Left || DockStyle == BarDockStyle.Right; } }
		public IEnumerable Rows { get { return rows; } }
		public DockRow RowByDockable(object dockable) {
			foreach(DockRow row in rows) {
				if(row.IndexOf(dockable) != -1) return row;
			}
			return null;
		}
		public int GetDockableDockRow(object dockable) {
			return rows.IndexOf(RowByDockable(dockable));
		}
		public void BeginUpdate() { lockUpdate ++; }
		public void EndUpdate() {
			if(-- lockUpdate == 0) UpdateLayout();
		}
		/// <summary>
		/// Shows the window in a row, in a DockedDockWindowControl of its own, or as a tab of the window shown
		/// at its place.
		/// </summary>
		internal void AddDockWindow(BarDockWindow window) {
			window.dockControl = this;
			foreach(BarDockWindow shown in window.GetPlaceWindows()) {
				if(shown.barControl != null) {
					shown.barControl.TabBar.InitTabPages();
					return;
				}
			}
			DockRow row = null;
			int index = 0;
			for(; index < rows.Count; index ++) {
				int rowIndex = ((BarDockWindow)((DockRow)rows[index])[0]).DockRow;
				if(rowIndex == window.DockRow) row = (DockRow)rows[index];
				if(rowIndex >= window.DockRow) break;
			}
			if(row == null) {
				row = new DockRow();
				rows.Insert(index, row);
			}
			int col = 0;
			while(col < row.ObjectCount && ((BarDockWindow)row[col]).DockCol < window.DockCol) col ++;
			row.Insert(col, window);
			DockedDockWindowControl control = new DockedDockWindowControl(window, Manager);
			window.barControl = control;
			control.Init();
			Controls.Add(control);
			UpdateLayout();
		}
		/// <summary>
		/// Takes the window out: another window of its place is shown instead, or its control and, when empty,
		/// its row go.
		/// </summary>
		internal void RemoveDockWindow(BarDockWindow window) {
			ArrayList place = window.GetPlaceWindows();
			place.Remove(window);
			DockedDockWindowControl control = window.barControl;
			if(control != null) {
				if(place.Count > 0) control.SwitchDockWindow((BarDockWindow)place[0]);
				else {
					DockRow row = RowByDockable(window);
					row.Remove(window);
					if(row.ObjectCount == 0) rows.Remove(row);
					control.Dispose();
				}
			}
			window.dockControl = null;
			foreach(BarDockWindow shown in place) {
				if(shown.barControl != null) shown.barControl.TabBar.InitTabPages();
			}
			UpdateLayout();
		}
		/// <summary>
		/// Rows are as thick as their thickest window; along a row each window takes the size its control asks
		/// for (its DockedSize) and the last one the rest.
		/// </summary>
		public void UpdateLayout() {
			if(lockUpdate > 0 || layouting) return;
			layouting = true;
			try {
				int total = 0;
				foreach(DockRow row in rows) total += CalcRowThickness(row);
				int pos = 0, length = IsVertical ? Height : Width;
				bool fromFarSide = DockStyle == BarDockStyle.Right || DockStyle == BarDockStyle.Bottom;
				foreach(DockRow row in rows) {
					int thickness = CalcRowThickness(row), rowPos = fromFarSide ? total - pos - thickness : pos;
					row.RowRect = IsVertical ? new Rectangle(rowPos, 0, thickness, length) : new Rectangle(0, rowPos, length, thickness);
					int along = 0;
					for(int i = 0; i < row.ObjectCount; i ++) {
						BarDockWindow window = (BarDockWindow)row[i];
						Size windowSize = window.barControl.CalcSize(length, length);
						int size = i == row.ObjectCount - 1 ? length - along : IsVertical ? windowSize.Height : windowSize.Width;
						window.barControl.Bounds = IsVertical ? new Rectangle(rowPos, along, thickness, size) : new Rectangle(along, rowPos, size, thickness);
						window.barControl.LayoutChanged();
						along += size;
					}
					pos += thickness;
				}
				if(IsVertical) Width = total;
				else Height = total;
			}
			finally { layouting = false; }
		}
		int CalcRowThickness(DockRow row) {
			int thickness = 0;
			for(int i = 0; i < row.ObjectCount; i ++) {
				Size size = ((BarDockWindow)row[i]).barControl.CalcSize(0, 0);
				thickness = Math.Max(thickness, IsVertical ? size.Width : size.Height);
			}
			return thickness;
		}
		protected override void OnResize(EventArgs e) {
			base.OnResize(e);
			UpdateLayout();
		}
	}
}
