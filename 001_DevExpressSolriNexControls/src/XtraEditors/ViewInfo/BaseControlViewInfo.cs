/*
 * Holds the rectangles and state that a control is painted from. CalcViewInfo clears the old
 * layout and borrows the graphics through GInfo. It then picks the border painter, reads the
 * owner's values, derives the state from Enabled, computes the client, focus and content
 * rectangles, and settles the final state from the mouse, in that order. Subclasses change single
 * steps by overriding them. BaseStyleControlViewInfo ties this to a styled control, and
 * EditHitInfo reports where a point falls in an editor.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.SolriNex.Controls.Utils;
using DevExpress.SolriNex.Controls.Utils.Drawing;

namespace DevExpress.SolriNex.Controls.XtraEditors.ViewInfo {
	/// <summary>
	/// The layout and state of a control for one paint: CalcViewInfo takes the owner's values,
	/// then the border, focus and content rectangles, then the state.
	/// </summary>
	public class BaseControlViewInfo {
		Rectangle fBounds, fClientRect;
		protected Rectangle fContentRect, fFocusRect;
		ObjectState state;
		bool enabled, focused;
		/// <summary>
		/// Starts as an empty painter, so BorderPainter is never null before the first
		/// CalcViewInfo.
		/// </summary>
		BorderPainter borderPainter;
		GraphicsInfo gInfo;
		public BaseControlViewInfo() {
			gInfo = new GraphicsInfo();
			borderPainter = new EmptyBorderPainter();
		}
		/// <summary>
		/// Copies layout and state only; the GraphicsInfo stays with this instance.
		/// </summary>
		protected virtual void Assign(BaseControlViewInfo info) {
			fBounds = info.fBounds;
			fClientRect = info.fClientRect;
			fContentRect = info.fContentRect;
			fFocusRect = info.fFocusRect;
			state = info.state;
			enabled = info.enabled;
			focused = info.focused;
			borderPainter = info.borderPainter;
		}
		public virtual void Reset() {
			Clear();
			state = ObjectState.Normal;
			enabled = true;
			focused = false;
		}
		public virtual void Clear() {
			fBounds = fClientRect = fContentRect = fFocusRect = Rectangle.Empty;
		}
		public virtual void Offset(int x, int y) {
			fBounds.Offset(x, y);
			// An empty rectangle is left where it is, because moving it would give it a non-zero
			// position and it would no longer read as empty; Bounds moves in every case.
			if(!fClientRect.IsEmpty) fClientRect.Offset(x, y);
			if(!fContentRect.IsEmpty) fContentRect.Offset(x, y);
			if(!fFocusRect.IsEmpty) fFocusRect.Offset(x, y);
		}
		public virtual void CalcViewInfo(Graphics g, Rectangle bounds) {
			Clear();
			fBounds = bounds;
			// The graphics are released in finally, so they are let go even when a step throws.
			GInfo.AddGraphics(g);
			try {
				// The painters come first because CalcRects asks the border painter for the client
				// rectangle, and the owner's values come before UpdateEnabledState, which reads
				// Enabled.
				UpdatePainters();
				UpdateFromOwner();
				UpdateEnabledState();
				CalcRects();
				UpdateObjectState();
			} finally {
				GInfo.ReleaseGraphics();
			}
		}
		protected virtual void CalcRects() {
			fClientRect = BorderPainter.GetObjectClientRectangle(new ObjectInfoArgs(null, Bounds, State));
			CalcFocusRect(fClientRect);
			CalcContentRect(fClientRect);
		}
		/// <summary>
		/// By default there is no focus rectangle, so the content fills the whole client area.
		/// </summary>
		protected virtual void CalcFocusRect(Rectangle bounds) { fFocusRect = Rectangle.Empty; }
		/// <summary>
		/// A focus rectangle takes one pixel on each side of the content.
		/// </summary>
		protected virtual void CalcContentRect(Rectangle bounds) {
			fContentRect = bounds;
			if(!fFocusRect.IsEmpty) fContentRect.Inflate(-1, -1);
		}
		/// <summary>
		/// A control that does not measure itself fits its current bounds.
		/// </summary>
		public virtual Size CalcBestFit(Graphics g) { return Bounds.Size; }
		protected virtual void UpdateFromOwner() { }
		protected virtual void UpdatePainters() {
			borderPainter = GetBorderPainter();
		}
		protected virtual BorderPainter GetBorderPainter() { return new EmptyBorderPainter(); }
		protected virtual void UpdateEnabledState() {
			// This Normal or Disabled state is provisional; UpdateObjectState replaces it after
			// the rectangles are laid out.
			State = Enabled ? ObjectState.Normal : ObjectState.Disabled;
		}
		/// <summary>
		/// Hot while the mouse is over the bounds; true when the state changed.
		/// </summary>
		protected virtual bool UpdateObjectState() {
			ObjectState old = State;
			if(!Enabled) State = ObjectState.Disabled;
			else State = Bounds.Contains(MousePosition) ? ObjectState.Hot : ObjectState.Normal;
			// Example: the view is enabled and the mouse moves into Bounds, so the state goes from
			// Normal to Hot and the method returns true.
			return old != State;
		}
		/// <summary>
		/// Lets code in the same assembly refresh the hot state without a full CalcViewInfo.
		/// </summary>
		internal bool UpdateState() { return UpdateObjectState(); }
		/// <summary>
		/// The control whose mouse position and focus the state follows.
		/// </summary>
		protected virtual Control Owner { get { return null; } }
		protected Point MousePosition {
			get {
				Control owner = Owner;
				// With no owner, or no handle yet, a point far to the upper left is returned so
				// that ordinary bounds do not contain it and nothing turns hot.
				if(owner == null || !owner.IsHandleCreated) return new Point(-10000, -10000);
				// Converts the screen position into the owner's client coordinates, the space that
				// Bounds.Contains is checked against.
				return owner.PointToClient(Control.MousePosition);
			}
		}
		public virtual bool Focused { get { return focused; } set { focused = value; } }
		public virtual bool IsSupportFastViewInfo { get { return true; } }
		public Rectangle Bounds { get { return fBounds; } }
		public Rectangle ClientRect { get { return fClientRect; } }
		public Rectangle ContentRect { get { return fContentRect; } }
		public Rectangle FocusRect { get { return fFocusRect; } }
		public ObjectState State { get { return state; } set { state = value; } }
		public bool Enabled { get { return enabled; } set { enabled = value; } }
		public virtual ViewStyle Style { get { return null; } }
		public virtual ViewStyle PaintStyle { get { return Style; } }
		protected GraphicsInfo GInfo { get { return gInfo; } }
		public BorderPainter BorderPainter { get { return borderPainter; } }
	}
	public class BaseStyleControlViewInfo : BaseControlViewInfo {
		BaseStyleControl owner;
		public BaseStyleControlViewInfo(BaseStyleControl owner) {
			this.owner = owner;
			// Reset makes the view Normal, enabled and unfocused before its first calculation.
			Reset();
		}
		public BaseStyleControl OwnerControl { get { return owner; } }
		protected override Control Owner { get { return owner; } }
		public override ViewStyle Style { get { return OwnerControl.Style; } }
		protected override void UpdateFromOwner() {
			// The styled control supplies Enabled and Focused itself; the base reads nothing.
			Enabled = OwnerControl.Enabled;
			Focused = OwnerControl.Focused;
		}
		protected override BorderPainter GetBorderPainter() {
			return BorderHelper.GetPainter(OwnerControl.BorderStyle, OwnerControl.LookAndFeel);
		}
		/// <summary>
		/// A plain styled control (a panel) is not hot-tracked.
		/// </summary>
		protected override bool UpdateObjectState() {
			ObjectState old = State;
			// Enabled alone decides the state, so the mouse position is never looked at here.
			UpdateEnabledState();
			return old != State;
		}
	}
	public enum EditHitTest { None, InEdit, MaskBox }
	/// <summary>
	/// Where a point falls in an editor.
	/// </summary>
	public class EditHitInfo {
		EditHitTest hitTest;
		/// <summary>
		/// Each read builds a new instance, so a caller that sets its hit test changes no other
		/// caller's copy.
		/// </summary>
		public static EditHitInfo Empty { get { return new EditHitInfo(); } }
		public EditHitTest HitTest { get { return hitTest; } }
		/// <summary>
		/// Both InEdit and MaskBox count as inside.
		/// </summary>
		public bool IsInEdit { get { return hitTest != EditHitTest.None; } }
		public void SetHitTest(EditHitTest hitTest) { this.hitTest = hitTest; }
	}
}
