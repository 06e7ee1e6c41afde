/*
 * Drives the calculator editor's popup with simulated key presses and button clicks, and checks
 * how the shown text relates to the committed Value. A nested subclass exposes the protected
 * editor key handlers. A static helper clicks a popup button chosen by its type, so one test can
 * mix typed input and clicks against the same popup. Each test first sets the invariant culture so
 * that decimal text such as "50." and parsed values compare the same on any machine.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using DevExpress.SolriNex.Controls.XtraEditors;
using DevExpress.SolriNex.Controls.XtraEditors.Controls;
using DevExpress.SolriNex.Controls.XtraEditors.Popup;
using Xunit;

namespace Tests.Editors {
	public class CalcEditTests {
		/// <summary>
		/// Type sends one key press per character in order, so "2/3" becomes three separate
		/// presses.
		/// </summary>
		class KeyCalcEdit : CalcEdit {
			public void Key(Keys k) { OnEditorKeyDown(new KeyEventArgs(k)); }
			public void Type(string s) { foreach(char c in s) OnEditorKeyPress(new KeyPressEventArgs(c)); }
		}
		/// <summary>
		/// Searches only the popup's direct child controls for the first button of that type; First
		/// throws if none matches.
		/// </summary>
		static void Click(PopupCalcEditForm popup, CalcButtonType type) {
			popup.Controls.OfType<CalculatorButton>().First(b => b.ButtonType == type).PerformClick();
		}

		[Fact]
		public void KeysAndClicksComputeAndEnterOrEscapeDecideTheValue() {
			Sta.Run(() => {
				Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
				KeyCalcEdit calc = new KeyCalcEdit();
				using(Form form = Window.Show(calc)) {
					calc.Value = 12.5m;
					calc.Key(Keys.F4);
					Assert.True(calc.IsPopupOpen);
					PopupCalcEditForm popup = Window.Popup<PopupCalcEditForm>();
					calc.Type("*");
					Click(popup, CalcButtonType.D4);
					Click(popup, CalcButtonType.Equal);
					// 12.5 * 4 = 50 appears in the text while Value stays 12.5, because only Enter
					// commits the popup result.
					Assert.Equal("50.", calc.Text);
					Assert.Equal(12.5m, calc.Value);
					calc.Key(Keys.Enter);
					Assert.False(calc.IsPopupOpen);
					Assert.Equal(50m, calc.Value);

					// With Precision 2, the sum 2/3 = 0.666... is committed as 0.67. The Escape
					// pass before it shows that an uncommitted result is dropped and Value stays
					// 50.
					calc.Properties.Precision = 2;
					calc.ShowPopup();
					calc.Type("2/3");
					calc.Key(Keys.Escape);
					Assert.Equal(50m, calc.Value);
					calc.ShowPopup();
					calc.Type("2/3");
					calc.Key(Keys.Enter);
					Assert.Equal(0.67m, calc.Value);
				}
			});
		}

		[Fact]
		public void ErrorsHoldUntilClearAndTheMemoryKeepsAValue() {
			Sta.Run(() => {
				Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
				KeyCalcEdit calc = new KeyCalcEdit();
				using(Form form = Window.Show(calc)) {
					calc.ShowPopup();
					PopupCalcEditForm popup = Window.Popup<PopupCalcEditForm>();
					// Dividing by zero sets the Error status, and a digit typed afterwards must
					// not leave it; only Clear does.
					calc.Type("5/0=");
					Assert.Equal(CalcStatus.Error, popup.Status);
					calc.Type("7");
					Assert.Equal(CalcStatus.Error, popup.Status);
					Click(popup, CalcButtonType.Clear);
					calc.Type("9");
					// Trace: sqrt 9 = 3 is stored in memory, "1" is typed and removed by Back, MR
					// recalls 3, reciprocal gives 0.333333, and sign gives -0.333333, which
					// ClosePopup commits.
					Click(popup, CalcButtonType.Sqrt);
					Click(popup, CalcButtonType.MS);
					calc.Type("1");
					calc.Key(Keys.Back);
					Click(popup, CalcButtonType.MR);
					Click(popup, CalcButtonType.Reciprocal);
					Click(popup, CalcButtonType.Sign);
					calc.ClosePopup();
					Assert.Equal(-0.333333m, calc.Value);
				}
			});
		}

		[Fact]
		public void AClickOutsideClosesThePopupAndKeepsItsValue() {
			Sta.Run(() => {
				Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
				KeyCalcEdit calc = new KeyCalcEdit();
				using(Form form = Window.Show(calc)) {
					form.ClientSize = new Size(300, 300);
					calc.ShowPopup();
					calc.Type("7");
					// Form points are converted to screen coordinates because the external tool
					// clicks at absolute screen positions; 250,250 lies near the far corner of the
					// 300x300 client area.
					Point outside = form.PointToScreen(new Point(250, 250));
					// A real pointer click goes through the window system rather than a
					// synthesized event; WaitForExit makes sure the click has been issued before
					// the wait for the popup to close.
					Process.Start("xdotool", string.Format("mousemove {0} {1} click 1", outside.X, outside.Y)).WaitForExit();
					Assert.True(Sta.Pump(() => !calc.IsPopupOpen, 3000));
					Assert.Equal(7m, calc.Value);
				}
			});
		}
	}
}
