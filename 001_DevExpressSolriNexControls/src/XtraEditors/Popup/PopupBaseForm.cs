using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.SolriNex.Controls.Utils.Drawing;
using DevExpress.SolriNex.Controls.XtraEditors.Controls;
using DevExpress.SolriNex.Controls.XtraEditors.Repository;

namespace DevExpress.SolriNex.Controls.XtraEditors.Popup {
	public class PopupFormGraphicsInfoArgs : GraphicsInfoArgs {
		PopupBaseFormViewInfo viewInfo;
		public PopupFormGraphicsInfoArgs(PopupBaseFormViewInfo viewInfo, GraphicsCache cache, Rectangle bounds) : base(cache, bounds) {
			this.viewInfo = viewInfo;
		}
		public PopupBaseFormViewInfo ViewInfo { get { return viewInfo; } }
	}
	/// <summary>
	/// The window an editor drops down: borderless, shown under the editor (above it where the
	/// screen ends) at least as wide as it, without taking the focus. It is painted from its view
	/// info; its controls fill the content rectangle (UpdateControlPositions). The editor hands it
	/// the keys typed while it is open.
	/// </summary>
	[ToolboxItem(false)]
	public class PopupBaseForm : Form {
		PopupBaseEdit ownerEdit;
		PopupBaseFormViewInfo viewInfo;
		PopupBaseFormPainter painter;
		public PopupBaseForm(PopupBaseEdit ownerEdit) {
			this.ownerEdit = ownerEdit;
			SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer | ControlStyles.ResizeRedraw, true);
			FormBorderStyle = FormBorderStyle.None;
			StartPosition = FormStartPosition.Manual;
			ShowInTaskbar = false;
			ControlBox = MinimizeBox = MaximizeBox = false;
			Text = string.Empty;
			viewInfo = CreateViewInfo();
			painter = CreatePainter();
		}
		protected virtual PopupBaseFormViewInfo CreateViewInfo() { return new PopupBaseFormViewInfo(this); }
		protected virtual PopupBaseFormPainter CreatePainter() { return new PopupBaseFormPainter(); }
		public PopupBaseEdit OwnerEdit { get { return ownerEdit; } }
		public RepositoryItemPopupBase Properties { get { return ownerEdit.Properties; } }
		public PopupBaseFormViewInfo ViewInfo { get { return viewInfo; } }
		public PopupBaseFormPainter Painter { get { return painter; } }
		/// <summary>
		/// The value the editor takes when the popup closes and keeps it.
		/// </summary>
		public virtual object ResultValue { get { return OwnerEdit.EditValue; } }
		protected override bool ShowWithoutActivation { get { return true; } }
		protected override CreateParams CreateParams {
			get {
				CreateParams cp = base.CreateParams;
				cp.ExStyle |= 0x08000000 | 0x80;
				return cp;
			}
		}
		/// <summary>
		/// The smallest content that shows the popup's controls.
		/// </summary>
		protected virtual Size MinContentSize { get { return new Size(100, 100); } }
		public virtual Size CalcFormSize() {
			Size size = ViewInfo.CalcSizeByContentSize(MinContentSize);
			size.Width = Math.Max(size.Width, OwnerEdit.Width);
			return size;
		}
		public virtual void ShowPopupForm() {
			Size size = CalcFormSize();
			Rectangle editor = OwnerEdit.RectangleToScreen(OwnerEdit.ClientRectangle);
			Rectangle screen = Screen.FromControl(OwnerEdit).WorkingArea;
			Point location = new Point(editor.X, editor.Bottom);
			if(location.Y + size.Height > screen.Bottom && editor.Y - size.Height >= screen.Y) location.Y = editor.Y - size.Height;
			location.X = Math.Max(screen.X, Math.Min(location.X, screen.Right - size.Width));
			Bounds = new Rectangle(location, size);
			LayoutChanged();
			Form owner = OwnerEdit.FindForm();
			if(owner != null && Owner != owner) Owner = owner;
			Show();
			if(owner != null) owner.Activate();
			OwnerEdit.Focus();
		}
		public virtual void HidePopupForm() {
			Hide();
		}
		/// <summary>
		/// With the focus in the popup (a control of its own took it), Escape and Enter still
		/// close it.
		/// </summary>
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData) {
			if(keyData == Keys.Escape || keyData == Keys.Enter) {
				OwnerEdit.ClosePopup(keyData == Keys.Escape ? PopupCloseMode.Cancel : PopupCloseMode.Normal);
				return true;
			}
			return base.ProcessCmdKey(ref msg, keyData);
		}
		public virtual void ProcessKeyDown(KeyEventArgs e) { }
		public virtual void ProcessKeyPress(KeyPressEventArgs e) { }
		public virtual void LayoutChanged() {
			ViewInfo.CalcViewInfo(null, ClientRectangle);
			UpdateControlPositions();
			Invalidate();
		}
		protected virtual void UpdateControlPositions() { }
		protected override void OnResize(EventArgs e) {
			base.OnResize(e);
			if(ViewInfo != null) LayoutChanged();
		}
		protected override void OnPaint(PaintEventArgs e) {
			using(GraphicsCache cache = new GraphicsCache(e.Graphics)) {
				ViewInfo.CalcViewInfo(e.Graphics, ClientRectangle);
				Painter.Draw(new PopupFormGraphicsInfoArgs(ViewInfo, cache, ClientRectangle));
			}
		}
	}
	/// <summary>
	/// A popup with a size bar whose grip, dragged, sizes the popup (not below MinContentSize).
	/// Once sized by hand it keeps its size the next time it opens.
	/// </summary>
	public class PopupBaseSizeableForm : PopupBaseForm {
		Size userSize;
		Point dragStart;
		Size dragStartSize;
		bool sizing;
		public PopupBaseSizeableForm(PopupBaseEdit ownerEdit) : base(ownerEdit) {
			userSize = Size.Empty;
		}
		protected override PopupBaseFormViewInfo CreateViewInfo() { return new PopupBaseSizeableFormViewInfo(this); }
		protected override PopupBaseFormPainter CreatePainter() { return new PopupBaseSizeableFormPainter(); }
		public new PopupBaseSizeableFormViewInfo ViewInfo { get { return base.ViewInfo as PopupBaseSizeableFormViewInfo; } }
		public virtual bool AllowSizing { get { return true; } }
		public override Size CalcFormSize() {
			if(!userSize.IsEmpty) return userSize;
			return base.CalcFormSize();
		}
		protected override void OnMouseDown(MouseEventArgs e) {
			base.OnMouseDown(e);
			if(e.Button != MouseButtons.Left || !ViewInfo.IsGripPoint(new Point(e.X, e.Y))) return;
			sizing = true;
			dragStart = PointToScreen(e.Location);
			dragStartSize = Size;
			Capture = true;
		}
		protected override void OnMouseMove(MouseEventArgs e) {
			base.OnMouseMove(e);
			if(sizing) {
				Point p = PointToScreen(e.Location);
				Size min = ViewInfo.CalcSizeByContentSize(MinContentSize);
				int dy = ViewInfo.IsTopSizeBar ? dragStart.Y - p.Y : p.Y - dragStart.Y;
				Size size = new Size(Math.Max(min.Width, dragStartSize.Width + p.X - dragStart.X), Math.Max(min.Height, dragStartSize.Height + dy));
				Rectangle r = new Rectangle(Location, size);
				if(ViewInfo.IsTopSizeBar) r.Y = Bottom - size.Height;
				Bounds = r;
				userSize = size;
				Update();
			}
			Cursor = sizing || ViewInfo.IsGripPoint(new Point(e.X, e.Y)) ? (ViewInfo.IsTopSizeBar ? Cursors.SizeNESW : Cursors.SizeNWSE) : Cursors.Default;
		}
		protected override void OnMouseUp(MouseEventArgs e) {
			base.OnMouseUp(e);
			if(!sizing) return;
			sizing = false;
			Capture = false;
		}
	}
}
