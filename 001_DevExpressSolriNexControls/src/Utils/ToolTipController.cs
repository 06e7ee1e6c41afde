/*
 * Shows delayed hints for registered controls. AddClientControl hooks a control's mouse events.
 * Entering the control makes it the active one and starts the delay timer, and each move restarts
 * the timer until a hint shows. The tick shows the control's ToolTip text just below the cursor.
 * Leaving or pressing on the control hides the hint and forgets the active control.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.SolriNex.Controls.XtraEditors;
using DevExpress.SolriNex.Controls.XtraEditors.ToolTipControl;

namespace DevExpress.SolriNex.Controls.Utils {
	/// <summary>
	/// GetIcon maps each value to the SystemIcons icon of the same name; None gives no icon.
	/// </summary>
	public enum ToolTipIconType { None, Application, Asterisk, Error, Exclamation, Hand, Information, Question, Warning }
	/// <summary>
	/// Shows the ToolTip of the controls that name it, InitialDelay after the mouse comes to
	/// rest on one, until it leaves or presses. UseWindowStyle draws the system tooltip colours;
	/// otherwise Style gives the colours, gradient, border and text layout.
	/// </summary>
	[ToolboxItem(true)]
	public class ToolTipController : Component {
		ViewStyle style;
		bool useWindowStyle;
		Timer timer;
		BaseControl activeControl;
		ToolTipWindow window;
		public ToolTipController() {
			style = new ViewStyle("ToolTipStyle");
			style.BackColor = SystemColors.Info;
			style.ForeColor = SystemColors.InfoText;
			style.StyleOptions = ViewStyle.DefaultStyleOptions;
			useWindowStyle = true;
			timer = new Timer();
			// 500 ms matches the DefaultValue of InitialDelay, so the designer leaves an unchanged
			// delay out.
			timer.Interval = 500;
			timer.Tick += new EventHandler(OnTimerTick);
		}
		public ToolTipController(IContainer container) : this() {
			container.Add(this);
		}
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ViewStyle Style { get { return style; } }
		[DefaultValue(true)]
		public bool UseWindowStyle { get { return useWindowStyle; } set { useWindowStyle = value; } }
		/// <summary>
		/// Values below 1 are raised to 1 ms because a Windows Forms timer rejects a non-positive
		/// interval; 0 becomes 1.
		/// </summary>
		[DefaultValue(500)]
		public int InitialDelay { get { return timer.Interval; } set { timer.Interval = Math.Max(1, value); } }
		/// <summary>
		/// The tooltip window while it shows, else null.
		/// </summary>
		[Browsable(false)]
		public Form ActiveWindow { get { return window != null && window.Visible ? window : null; } }
		protected internal void AddClientControl(BaseControl control) {
			control.MouseEnter += new EventHandler(OnClientMouseEnter);
			control.MouseMove += new MouseEventHandler(OnClientMouseMove);
			control.MouseLeave += new EventHandler(OnClientHide);
			control.MouseDown += new MouseEventHandler(OnClientMouseDown);
		}
		/// <summary>
		/// Removing handlers through new delegates works because delegates to the same method and
		/// instance compare equal. A removed active control also loses its pending or shown hint.
		/// </summary>
		protected internal void RemoveClientControl(BaseControl control) {
			control.MouseEnter -= new EventHandler(OnClientMouseEnter);
			control.MouseMove -= new MouseEventHandler(OnClientMouseMove);
			control.MouseLeave -= new EventHandler(OnClientHide);
			control.MouseDown -= new MouseEventHandler(OnClientMouseDown);
			if(activeControl == control) HideHint();
		}
		void OnClientMouseEnter(object sender, EventArgs e) {
			activeControl = (BaseControl)sender;
			// Stop before Start restarts the countdown; Start alone leaves a running timer where
			// it was.
			timer.Stop();
			timer.Start();
		}
		void OnClientMouseMove(object sender, MouseEventArgs e) {
			// Moves over another control are ignored. Once a hint is up, moving no longer restarts
			// the timer, so the hint stays until the mouse leaves or presses.
			if(activeControl != sender || ActiveWindow != null) return;
			timer.Stop();
			timer.Start();
		}
		void OnClientHide(object sender, EventArgs e) { HideHint(); }
		void OnClientMouseDown(object sender, MouseEventArgs e) { HideHint(); }
		void OnTimerTick(object sender, EventArgs e) {
			// Stopped first so each rest shows at most one hint; a disposed control or an empty
			// ToolTip shows nothing.
			timer.Stop();
			if(activeControl == null || activeControl.IsDisposed || activeControl.ToolTip.Length == 0) return;
			ShowHint(activeControl.ToolTip, activeControl.ToolTipIconType, Cursor.Position);
		}
		public void ShowHint(string text, ToolTipIconType iconType, Point screenPoint) {
			// The window is created on first use and again after disposal. The hint is placed 20
			// pixels below the given point, and null is passed for the style when UseWindowStyle
			// is on.
			if(window == null || window.IsDisposed) window = new ToolTipWindow();
			window.ShowHint(text, GetIcon(iconType), UseWindowStyle ? null : Style, new Point(screenPoint.X, screenPoint.Y + 20));
		}
		public void HideHint() {
			timer.Stop();
			// Clearing the active control keeps a later tick from showing anything. The window is
			// only hidden, so ShowHint can reuse it.
			activeControl = null;
			if(window != null && !window.IsDisposed) window.Hide();
		}
		protected virtual Icon GetIcon(ToolTipIconType iconType) {
			switch(iconType) {
				case ToolTipIconType.Application: return SystemIcons.Application;
				case ToolTipIconType.Asterisk: return SystemIcons.Asterisk;
				case ToolTipIconType.Error: return SystemIcons.Error;
				case ToolTipIconType.Exclamation: return SystemIcons.Exclamation;
				case ToolTipIconType.Hand: return SystemIcons.Hand;
				case ToolTipIconType.Information: return SystemIcons.Information;
				case ToolTipIconType.Question: return SystemIcons.Question;
				case ToolTipIconType.Warning: return SystemIcons.Warning;
			}
			return null;
		}
		protected override void Dispose(bool disposing) {
			if(disposing) {
				timer.Dispose();
				if(window != null) window.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
