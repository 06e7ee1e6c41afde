using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using DevExpress.SolriNex.Controls.XtraBars;
using DevExpress.SolriNex.Controls.XtraBars.Docking;
using DevExpress.SolriNex.Controls.XtraBars.Docking.Controls;
using Tests.Editors;
using Xunit;

namespace Tests.Docking {
	/// <summary>
	/// Each job of the dock manager in a shown form; the mouse is the display's (xdotool).
	/// </summary>
	public class DockingTests {
		static void Xdo(string args) {
			Process.Start(new ProcessStartInfo("xdotool", args) { UseShellExecute = false }).WaitForExit();
			Sta.Pump(() => false, 150);
		}
		static string At(Control c, int x, int y) {
			Point p = c.PointToScreen(new Point(x, y));
			return p.X + " " + p.Y;
		}
		/// <summary>
		/// A shown form with a text box, a manager and a fill dock site.
		/// </summary>
		static void Run(Action<Form, DockManager, SDIDockSite> test) {
			Sta.Run(() => {
				using(Form form = new Form()) {
					form.StartPosition = FormStartPosition.Manual;
					form.Location = new Point(10, 10);
					form.ClientSize = new Size(800, 600);
					form.Controls.Add(new TextBox { Name = "doc", Multiline = true, Dock = DockStyle.Fill });
					DockManager manager = new DockManager();
					manager.Form = form;
					SDIDockSite site = new SDIDockSite(manager, DockStyle.Fill);
					form.Show();
					Sta.Pump(() => false, 300);
					test(form, manager, site);
				}
			});
		}

		[Fact]
		public void SiteWrapsTheFormControlsInACaptionlessPanel() {
			Run((form, manager, site) => {
				Control doc = form.Controls.Find("doc", true)[0];
				DockPanel panel = (DockPanel)doc.Parent;
				Assert.Equal("dockPanel0", panel.Name);
				Assert.False(panel.ShowCaption);
				Assert.Same(site, ((IDockControl)panel).DockControl.ParentDockControl);
				Assert.Same(panel, manager.GetControlByName("dockPanel0"));
				Assert.Equal(site.ClientRectangle.Size, ((IDockControl)panel).DockControl.Size);
			});
		}

		[Fact]
		public void PanelsDockToTheEdgesAroundTheFill() {
			Run((form, manager, site) => {
				DockPanel left = new DockPanel(manager, DockStyle.Left, "Left"), top = new DockPanel(manager, DockStyle.Top, "Top");
				Sta.Pump(() => false, 100);
				BaseDockControl l = ((IDockControl)left).DockControl, t = ((IDockControl)top).DockControl;
				BaseDockControl fill = ((IDockControl)manager.GetControlByName("dockPanel0")).DockControl;
				Assert.Equal(new Rectangle(0, 0, site.Width, t.OriginalHeight), t.Bounds);
				Assert.Equal(new Rectangle(0, t.Bottom, l.OriginalWidth, site.Height - t.Bottom), l.Bounds);
				Assert.Equal(new Rectangle(l.Right, t.Bottom, site.Width - l.Right, site.Height - t.Bottom), fill.Bounds);
				Assert.Equal(HitTestType.Caption, left.GetHitTest(new Point(10, 8)).HitType);
				Assert.Equal(HitTestType.Client, left.GetHitTest(new Point(10, 60)).HitType);
			});
		}

		[Fact]
		public void ClickOnATabShowsItsPanel() {
			Run((form, manager, site) => {
				DockPanel tools = new DockPanel(manager, DockStyle.Left, "Tools"), props = new DockPanel(manager, "Properties");
				tools.AddTab(props);
				Sta.Pump(() => false, 200);
				TabContainerDockSite tabs = tools.TabContainer;
				Assert.Same(tabs, props.TabContainer);
				Assert.True(props.Visible);
				Assert.False(tools.Visible);
				Xdo("mousemove " + At(tabs, tabs.ClientRect.X + 10, tabs.ClientRect.Bottom + 8) + " click 1");
				Assert.True(Sta.Pump(() => tools.Visible && !props.Visible, 1000));
				Assert.Same(((IDockControl)tools).DockControl, manager.ActiveDockControl);
			});
		}

		[Fact]
		public void SplitPanelsShareTheContainerAndResizeInProportion() {
			Run((form, manager, site) => {
				DockPanel log = new DockPanel(manager, DockStyle.Right, "Log"), watch = new DockPanel(manager, "Watch");
				log.AddVertItem(watch);
				Sta.Pump(() => false, 200);
				SideContainerDockSite container = log.SideContainer;
				Assert.IsType<VertContainerDockSite>(container);
				Assert.Equal("Log, Watch", container.Text);
				BaseDockControl a = ((IDockControl)log).DockControl, b = ((IDockControl)watch).DockControl;
				Assert.Equal(container.ClientRect.Bottom, b.Bottom);
				Assert.Equal(a.Bottom, b.Top);
				int total = a.Height + b.Height;
				double share = (double)a.Height / total;
				form.ClientSize = new Size(800, 400);
				Sta.Pump(() => false, 200);
				Assert.Equal(container.ClientRect.Height, a.Height + b.Height);
				Assert.InRange((double)a.Height / (a.Height + b.Height), share - 0.05, share + 0.05);
			});
		}
	}
}
