using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.SolriNex.Controls.XtraBars;
using DevExpress.SolriNex.Controls.XtraBars.Controls;
using DevExpress.SolriNex.Controls.XtraBars.Objects;
using DevExpress.SolriNex.Controls.XtraBars.ViewInfo;
using Tests.Editors;
using Xunit;

namespace Tests.Bars {
	/// <summary>
	/// Dock windows of a bar manager on a shown form; the mouse goes to the controls' own handlers.
	/// </summary>
	public class DockWindowTests {
		static void Run(Action<Form, BarManager> test) {
			Sta.Run(() => {
				using(Form form = new Form()) {
					form.ClientSize = new Size(800, 600);
					using(BarManager manager = new BarManager(form)) {
						form.Show();
						Application.DoEvents();
						test(form, manager);
					}
				}
			});
		}
		static BarDockWindow Window(BarManager manager, string text, BarDockStyle dock) {
			BarDockWindow window = new BarDockWindow();
			window.Text = text;
			window.DockStyle = dock;
			window.Manager = manager;
			Application.DoEvents();
			return window;
		}
		static void Mouse(Control control, string handler, Point p) {
			typeof(Control).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance)
				.Invoke(control, new object[] { new MouseEventArgs(MouseButtons.Left, 1, p.X, p.Y, 0) });
		}
		static void Click(Control control, Point p) {
			Mouse(control, "OnMouseDown", p);
			Mouse(control, "OnMouseUp", p);
		}
		static Point Center(Rectangle r) { return new Point(r.X + r.Width / 2, r.Y + r.Height / 2); }

		[Fact]
		public void DockedWindowSitsInARowUnderItsTitleBarAndCloseHidesIt() {
			Run((form, manager) => {
				BarDockWindow left = Window(manager, "Left", BarDockStyle.Left);
				BarDockWindow bottom = Window(manager, "Bottom", BarDockStyle.Bottom);
				BarDockControl dock = manager.DockControls[BarDockStyle.Left];
				DockedDockWindowControl control = Assert.IsType<DockedDockWindowControl>(left.Parent);
				Assert.Same(dock, control.Parent);
				Assert.Equal(0, dock.GetDockableDockRow(left));
				Assert.Equal(200, dock.Width);
				Assert.Same(manager.DockControls[BarDockStyle.Bottom], bottom.Parent.Parent);
				Assert.Equal(200, bottom.Parent.Parent.Height);
				Assert.Equal("Left", control.TitleBar.Caption);
				Assert.True(left.Top >= control.TitleBar.ElementRectangle.Bottom);
				Assert.True(control.ClientRectangle.Contains(left.Bounds));
				Assert.Equal(BarItemBorderStyle.SingleLine, control.Borders[1].Border);
				Click(control, Center(control.TitleBar.ViewInfo.CloseItemRect));
				Application.DoEvents();
				Assert.False(left.Visible);
				Assert.Null(left.Parent);
				Assert.True(control.IsDisposed);
				Assert.Equal(0, dock.Width);
				left.Visible = true;
				Assert.IsType<DockedDockWindowControl>(left.Parent);
			});
		}

		[Fact]
		public void WindowsOfOnePlaceShowTabsAndATabClickSwitches() {
			Run((form, manager) => {
				BarDockWindow a = Window(manager, "A", BarDockStyle.Left), b = Window(manager, "B", BarDockStyle.Left);
				DockedDockWindowControl control = Assert.IsType<DockedDockWindowControl>(a.Parent);
				Assert.Null(b.Parent);
				Assert.Equal(new object[] { a, b }, control.TabBar.TabPages.ToArray());
				Assert.True(control.TabBar.ElementRectangle.Height > 0);
				Click(control, Center(control.TabBar.ViewInfo.TabRects[1]));
				Assert.Same(b, control.DockWindow);
				Assert.Same(control, b.Parent);
				Assert.Null(a.Parent);
				Assert.Equal("B", control.TitleBar.Caption);
				Assert.Same(b, manager.DockControls[BarDockStyle.Left].RowByDockable(b)[0]);
			});
		}

		[Fact]
		public void SizingEdgeStoresDockedSizeAndTitleBarDragFloatsAndDocksAgain() {
			Run((form, manager) => {
				BarDockWindow window = Window(manager, "W", BarDockStyle.Left);
				BarDockControl dock = manager.DockControls[BarDockStyle.Left];
				DockedDockWindowControl control = (DockedDockWindowControl)window.Parent;
				Rectangle sizer = control.ViewInfo.SizingRectV;
				Point p = new Point(sizer.X + 1, 100);
				Mouse(control, "OnMouseDown", p);
				p.X += 60;
				Mouse(control, "OnMouseMove", p);
				Mouse(control, "OnMouseUp", p);
				Assert.Equal(new Size(260, 200), window.DockedSize);
				Assert.Equal(260, dock.Width);
				p = new Point(20, control.TitleBar.ElementRectangle.Y + 5);
				Mouse(control, "OnMouseDown", p);
				Mouse(control, "OnMouseMove", new Point(p.X + 5, p.Y));
				Assert.Same(control, window.Parent);
				Mouse(control, "OnMouseMove", new Point(p.X + 6, p.Y));
				FloatingDockWindowControlForm floatForm = window.FloatForm;
				Assert.NotNull(floatForm);
				Assert.Same(floatForm, window.Parent);
				Assert.Equal(BarDockStyle.None, window.DockStyle);
				Assert.Equal(0, dock.Width);
				Point edge = floatForm.PointToClient(form.PointToScreen(new Point(form.ClientSize.Width - 5, 300)));
				Mouse(floatForm, "OnMouseUp", edge);
				Assert.Equal(BarDockStyle.Right, window.DockStyle);
				Assert.Null(window.FloatForm);
				Assert.True(floatForm.IsDisposed);
				Assert.Same(manager.DockControls[BarDockStyle.Right], window.Parent.Parent);
			});
		}

		[Fact]
		public void TitleBarDragFloatsThePlaceWithItsTabsAtTheBottom() {
			Run((form, manager) => {
				BarDockWindow a = Window(manager, "A", BarDockStyle.Left), b = Window(manager, "B", BarDockStyle.Left);
				DockedDockWindowControl control = (DockedDockWindowControl)a.Parent;
				Point p = new Point(20, control.TitleBar.ElementRectangle.Y + 5);
				Mouse(control, "OnMouseDown", p);
				Mouse(control, "OnMouseMove", new Point(p.X + 10, p.Y));
				FloatingDockWindowControlForm floatForm = a.FloatForm;
				Assert.Same(floatForm, b.FloatForm);
				Mouse(floatForm, "OnMouseUp", floatForm.PointToClient(form.PointToScreen(new Point(400, 300))));
				Assert.Equal(0, manager.DockControls[BarDockStyle.Left].Width);
				Assert.Equal(new object[] { a, b }, floatForm.TabBar.TabPages.ToArray());
				Rectangle strip = floatForm.TabBar.ElementRectangle;
				Assert.True(strip.Height > 0);
				Assert.Equal(floatForm.ViewInfo.ControlRect.Bottom, strip.Y);
				Click(floatForm, Center(floatForm.TabBar.ViewInfo.TabRects[1]));
				Assert.Same(b, floatForm.DockWindow);
				Assert.Same(floatForm, b.Parent);
				Assert.Null(a.Parent);
				Click(floatForm, Center(floatForm.TitleBar.ViewInfo.CloseItemRect));
				Assert.False(b.Visible);
				Assert.Same(a, floatForm.DockWindow);
				Assert.Equal(new object[] { a }, floatForm.TabBar.TabPages.ToArray());
				Assert.Equal(a.DockedSize, floatForm.ViewInfo.ControlRect.Size);
				Assert.Equal(floatForm.ClientSize.Height - 5, floatForm.ViewInfo.ControlRect.Bottom);
			});
		}

		[Fact]
		public void Office2000ViewInfosGiveTheirTitleBarBorderAndIndent() {
			Run((form, manager) => {
				BarDockWindow window = Window(manager, "W", BarDockStyle.Bottom);
				DockedDockWindowControl control = (DockedDockWindowControl)window.Parent;
				Assert.IsType<DockedDockWindowControlOffice2000ViewInfo>(control.ViewInfo);
				Assert.IsType<DockWindowTitleBarOffice2000El>(control.TitleBar);
				window.DockStyle = BarDockStyle.None;
				FloatingDockWindowControlForm floatForm = window.FloatForm;
				Assert.IsType<FloatingDockWindowControlFormOffice2000ViewInfo>(floatForm.ViewInfo);
				Rectangle title = floatForm.TitleBar.ElementRectangle;
				Assert.IsType<DockWindowTitleBarOffice2000El>(floatForm.TitleBar);
				Assert.Equal(new Point(3, 3), title.Location);
				Assert.Equal(floatForm.ClientSize.Width - 6, title.Width);
				Rectangle content = new Rectangle(3 + 2, title.Bottom + 2, window.DockedSize.Width, window.DockedSize.Height);
				Assert.Equal(content, floatForm.ViewInfo.ControlRect);
				Assert.Equal(content, window.Bounds);
				Assert.Equal(floatForm.ClientSize.Height, content.Bottom + 2 + 3);
			});
		}

		[Fact]
		public void PlaceKeepsItsSizedWidthWhicheverTabIsShown() {
			Run((form, manager) => {
				BarDockWindow a = Window(manager, "A", BarDockStyle.Left), b = Window(manager, "B", BarDockStyle.Left);
				DockedDockWindowControl control = (DockedDockWindowControl)a.Parent;
				Point p = new Point(control.ViewInfo.SizingRectV.X + 1, 100);
				Mouse(control, "OnMouseDown", p);
				p.X += 60;
				Mouse(control, "OnMouseMove", p);
				Mouse(control, "OnMouseUp", p);
				Click(control, Center(control.TabBar.ViewInfo.TabRects[1]));
				form.ClientSize = new Size(700, 500);
				Assert.Equal(260, manager.DockControls[BarDockStyle.Left].Width);
			});
		}
	}
}
