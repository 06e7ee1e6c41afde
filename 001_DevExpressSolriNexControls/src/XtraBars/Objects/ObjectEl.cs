/*
 * Gives the parts drawn inside a bar control a common base. An element hooks the mouse events of
 * its host control, keeps its rectangle and lazily builds a view info that lays out its parts.
 * Each change goes through OnChanged, which recalculates the view info and invalidates the
 * element's rectangle on the host, unless a BeginUpdate is still open; the EndUpdate that closes
 * the last level runs it once. BorderEl draws one-pixel sides on this base and reports the
 * rectangle left inside them.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.SolriNex.Controls.Utils.Drawing;

namespace DevExpress.SolriNex.Controls.XtraBars.Objects {
	/// <summary>
	/// A part drawn inside a bar control (title bar, tab strip, border). It takes the mouse of the control it is
	/// given and repaints its rectangle there when it changes; changes between BeginUpdate and EndUpdate are
	/// applied once.
	/// </summary>
	public abstract class ObjectEl : IDisposable {
		Control control;
		Rectangle elementRectangle = Rectangle.Empty;
		ObjectElViewInfo viewInfo;
		int lockUpdate = 0;
		public virtual Control Control {
			get { return control; }
			// The handlers are removed from the old control before they are added to the new one,
			// and the equality guard keeps one control from getting the same handlers twice.
			set {
				if(control == value) return;
				if(control != null) {
					control.MouseDown -= new MouseEventHandler(OnControlMouseDown);
					control.MouseMove -= new MouseEventHandler(OnControlMouseMove);
					control.MouseUp -= new MouseEventHandler(OnControlMouseUp);
				}
				control = value;
				if(control != null) {
					control.MouseDown += new MouseEventHandler(OnControlMouseDown);
					control.MouseMove += new MouseEventHandler(OnControlMouseMove);
					control.MouseUp += new MouseEventHandler(OnControlMouseUp);
				}
			}
		}
		public Rectangle ElementRectangle {
			get { return elementRectangle; }
			set {
				// An unchanged rectangle returns early, so it causes no relayout and no repaint.
				if(elementRectangle == value) return;
				elementRectangle = value;
				OnChanged();
			}
		}
		public ObjectElViewInfo ViewInfo {
			get {
				// The view info is built on first use through the virtual CreateViewInfo, so
				// subclasses supply their own kind.
				if(viewInfo == null) viewInfo = CreateViewInfo();
				return viewInfo;
			}
		}
		protected virtual ObjectElViewInfo CreateViewInfo() { return new ObjectElViewInfo(this); }
		/// <summary>
		/// With no host control, the font falls back to the static Control.DefaultFont.
		/// </summary>
		public Font Font { get { return Control == null ? Control.DefaultFont : Control.Font; } }
		public void BeginUpdate() { lockUpdate ++; }
		public void EndUpdate() {
			// The counter makes the calls nest: Begin, Begin, End leaves 1 and does nothing; the
			// next End reaches 0 and runs OnChanged once.
			if(-- lockUpdate == 0) OnChanged();
		}
		/// <summary>
		/// This lowers the lock like EndUpdate but skips the recalculation and the repaint.
		/// </summary>
		public void CancelUpdate() { lockUpdate --; }
		protected void OnChanged() {
			// While locked, changes are only stored; EndUpdate applies them when the count returns
			// to zero.
			if(lockUpdate > 0) return;
			ViewInfo.CalcViewInfo();
			if(Control != null) Control.Invalidate(ElementRectangle);
		}
		public void DoDraw(GraphicsInfoArgs e) {
			// An empty or negative rectangle is not drawn at all.
			if(ElementRectangle.Width > 0 && ElementRectangle.Height > 0) Draw(e);
		}
		protected abstract void Draw(GraphicsInfoArgs e);
		/// <summary>
		/// A press counts only inside the element, but move and up reach it anywhere on the
		/// control, so a drag that leaves the element is still followed.
		/// </summary>
		void OnControlMouseDown(object sender, MouseEventArgs e) { if(ElementRectangle.Contains(e.X, e.Y)) OnMouseDown(e); }
		void OnControlMouseMove(object sender, MouseEventArgs e) { OnMouseMove(e); }
		void OnControlMouseUp(object sender, MouseEventArgs e) { OnMouseUp(e); }
		protected virtual void OnMouseDown(MouseEventArgs e) { }
		protected virtual void OnMouseMove(MouseEventArgs e) { }
		protected virtual void OnMouseUp(MouseEventArgs e) { }
		public virtual void Dispose() {
			// Clearing Control unhooks the mouse handlers from the host.
			Control = null;
		}
	}
	/// <summary>
	/// The size an element asks for and the places of its parts inside its rectangle.
	/// </summary>
	public class ObjectElViewInfo {
		ObjectEl owner;
		public ObjectElViewInfo(ObjectEl owner) { this.owner = owner; }
		public ObjectEl Owner { get { return owner; } }
		public virtual Size CalcSize(ObjectElCalcSizeArgs e) { return Size.Empty; }
		public virtual void CalcViewInfo() { }
	}
	public class ObjectElCalcSizeArgs {
		Graphics graphics;
		public ObjectElCalcSizeArgs(Graphics graphics) { this.graphics = graphics; }
		public Graphics Graphics { get { return graphics; } }
	}
	/// <summary>
	/// One-pixel lines of BorderColor on the chosen sides of the rectangle.
	/// </summary>
	public class BorderEl : ObjectEl {
		[Flags]
		public enum BorderElSides { None = 0, Left = 1, Right = 2, Top = 4, Bottom = 8, All = 15 }
		BarItemBorderStyle border = BarItemBorderStyle.None;
		Color borderColor = SystemColors.ControlDark;
		BorderElSides sides = BorderElSides.All;
		/// <summary>
		/// These setters call OnChanged even when the value is unchanged.
		/// </summary>
		public BarItemBorderStyle Border { get { return border; } set { border = value; OnChanged(); } }
		public Color BorderColor { get { return borderColor; } set { borderColor = value; OnChanged(); } }
		public BorderElSides Sides { get { return sides; } set { sides = value; OnChanged(); } }
		/// <summary>
		/// The rectangle left inside the lines.
		/// </summary>
		public Rectangle ClientRectangle {
			get {
				Rectangle r = ElementRectangle;
				// Each chosen side takes one pixel: a 10x10 rectangle at (0,0) with All sides
				// leaves (1,1,8,8); with Border None the whole rectangle is returned.
				if(Border == BarItemBorderStyle.None) return r;
				if((Sides & BorderElSides.Left) != 0) { r.X ++; r.Width --; }
				if((Sides & BorderElSides.Right) != 0) r.Width --;
				if((Sides & BorderElSides.Top) != 0) { r.Y ++; r.Height --; }
				if((Sides & BorderElSides.Bottom) != 0) r.Height --;
				return r;
			}
		}
		protected override void Draw(GraphicsInfoArgs e) {
			if(Border == BarItemBorderStyle.None) return;
			Rectangle r = ElementRectangle;
			using(Pen pen = new Pen(BorderColor)) {
				// Right and Bottom lie one past the last pixel, so the lines sit at Right - 1 and
				// Bottom - 1, inside the rectangle.
				if((Sides & BorderElSides.Left) != 0) e.Graphics.DrawLine(pen, r.X, r.Y, r.X, r.Bottom - 1);
				if((Sides & BorderElSides.Right) != 0) e.Graphics.DrawLine(pen, r.Right - 1, r.Y, r.Right - 1, r.Bottom - 1);
				if((Sides & BorderElSides.Top) != 0) e.Graphics.DrawLine(pen, r.X, r.Y, r.Right - 1, r.Y);
				if((Sides & BorderElSides.Bottom) != 0) e.Graphics.DrawLine(pen, r.X, r.Bottom - 1, r.Right - 1, r.Bottom - 1);
			}
		}
	}
}
