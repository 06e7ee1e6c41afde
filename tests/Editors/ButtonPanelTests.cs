/*
 * Drives SimpleButton and PanelControl in code: the MouseButton subclass calls the protected mouse
 * and key handlers directly, and the panel is drawn to a bitmap whose pixels are checked. A click
 * needs both press and release over the button, or a Space key press; the panel paints its border
 * colour at the edge and the gradient inside it.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using DevExpress.SolriNex.Controls.XtraEditors;
using DevExpress.SolriNex.Controls.XtraEditors.Controls;
using Xunit;

namespace Tests.Editors {
	public class ButtonPanelTests {
		class MouseButton : SimpleButton {
			public void Down(int x, int y) { OnMouseDown(new MouseEventArgs(MouseButtons.Left, 1, x, y, 0)); }
			public void Up(int x, int y) { OnMouseUp(new MouseEventArgs(MouseButtons.Left, 1, x, y, 0)); }
			public void Key(Keys k) { OnKeyDown(new KeyEventArgs(k)); OnKeyUp(new KeyEventArgs(k)); }
		}

		[Fact]
		public void ClickNeedsTheReleaseOverTheButton() {
			Sta.Run(() => {
				using(MouseButton b = new MouseButton()) {
					b.SetBounds(0, 0, 80, 24);
					int clicks = 0;
					b.Click += (s, e) => clicks ++;
					b.Down(10, 10);
					b.Up(10, 10);
					Assert.Equal(1, clicks);
					b.Down(10, 10);
					// x = 200 lies outside the 80-pixel-wide bounds, so this release gives no
					// click.
					b.Up(200, 10);
					Assert.Equal(1, clicks);
					b.Key(Keys.Space);
					Assert.Equal(2, clicks);
				}
			});
		}

		[Fact]
		public void PanelPaintsItsGradientInsideTheBorderColour() {
			Sta.Run(() => {
				using(PanelControl p = new PanelControl()) {
					p.SetBounds(0, 0, 60, 40);
					p.Appearance.BackColor = Color.White;
					p.Appearance.BackColor2 = Color.Black;
					p.Appearance.GradientMode = LinearGradientMode.Horizontal;
					p.Appearance.BorderColor = Color.Red;
					p.BorderStyle = BorderStyles.HotFlat;
					using(Bitmap shot = new Bitmap(60, 40)) {
						p.DrawToBitmap(shot, new Rectangle(0, 0, 60, 40));
						Assert.Equal(Color.Red.ToArgb(), shot.GetPixel(0, 20).ToArgb());
						Assert.True(shot.GetPixel(3, 20).GetBrightness() > 0.8f);
						// The horizontal gradient runs from white near the left to black near the
						// right, inside the red border at x = 0.
						Assert.True(shot.GetPixel(56, 20).GetBrightness() < 0.2f);
					}
				}
			});
		}
	}
}
