using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml;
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
				DockPanel tools = new DockPanel(manager, DockStyle.Left, "Tools"), props = new DockPanel(manager, "Properties"), output = new DockPanel(manager, "Output");
				tools.AddTab(props);
				tools.AddTab(output);
				Sta.Pump(() => false, 200);
				TabContainerDockSite tabs = tools.TabContainer;
				Assert.Same(tabs, props.TabContainer);
				Assert.True(props.Visible);
				Assert.False(tools.Visible);
				Xdo("mousemove " + At(tabs, tabs.ClientRect.X + 10, tabs.ClientRect.Bottom + 8) + " click 1");
				Assert.True(Sta.Pump(() => tools.Visible && !props.Visible, 1000));
				Assert.Same(((IDockControl)tools).DockControl, manager.ActiveDockControl);
				// Three tabs share the narrow container: the last one is whole and clicks.
				Rectangle third = tabs.GetTabBounds()[2];
				Assert.True(third.Right <= tabs.ClientRect.Right);
				Xdo("mousemove " + At(tabs, third.X + third.Width / 2, third.Y + 8) + " click 1");
				Assert.True(Sta.Pump(() => output.Visible, 1000));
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
	
		[Fact]
		public void FloatingPanelOpensItsWindowAndDocksBack() {
			Run((form, manager, site) => {
				manager.SetFloatFormText += (s, e) => e.FloatFormText = "Floating " + e.FloatFormText;
				DockPanel log = new DockPanel(manager, DockStyle.Right, "Log");
				log.MakeFloating(new Point(300, 200));
				Sta.Pump(() => false, 200);
				FloatForm window = log.FloatForm;
				Assert.True(window.Visible);
				Assert.Equal(new Point(300, 200), window.Location);
				Assert.Equal("Floating Log", window.Text);
				Assert.Equal(DockingState.Floating, ((IDockControl)log).DockControl.DockState);
				log.DockTo(site, DockStyle.Right);
				Sta.Pump(() => false, 200);
				Assert.Null(log.FloatForm);
				Assert.False(window.Visible);
				Assert.Same(site, ((IDockControl)log).DockControl.ParentDockControl);
			});
		}

		[Fact]
		public void AutoHiddenPanelSlidesOutOnHoverAndBack() {
			Run((form, manager, site) => {
				DockPanel output = new DockPanel(manager, DockStyle.Bottom, "Output");
				string events = "";
				site.ShowControl += (s, e) => events += "show ";
				site.HideControl += (s, e) => events += "hide ";
				output.AutoHide = true;
				Sta.Pump(() => false, 200);
				Assert.False(output.Visible);
				Rectangle client = site.ClientRect;
				Assert.True(client.Bottom < site.Height);
				Xdo("windowfocus " + form.Handle);
				Xdo("mousemove " + At(site, 20, client.Bottom + 10));
				Assert.True(Sta.Pump(() => events == "show " && output.Visible && site.VisibleAutoHideDockPanel == output, 2000));
				Xdo("mousemove " + At(site, 400, 20));
				Sta.Pump(() => events == "show hide " && !output.Visible, 3000);
				Assert.Equal("show hide " + false, events + output.Visible);
				output.AutoHide = false;
				Assert.Equal(DockStyle.Bottom, ((IDockControl)output).DockControl.DockStyle);
				Assert.True(output.Visible);
			});
		}

		[Fact]
		public void CloseButtonHidesThePanelAndShowBringsItBack() {
			Run((form, manager, site) => {
				DockPanel tools = new DockPanel(manager, DockStyle.Left, "Tools");
				BaseDockControl b = ((IDockControl)tools).DockControl;
				Sta.Pump(() => false, 200);
				Xdo("mousemove " + At(b, b.Width - 10, 11) + " click 1");
				Assert.True(Sta.Pump(() => !tools.DockPanelVisible, 1000));
				BaseDockControl fill = ((IDockControl)manager.GetControlByName("dockPanel0")).DockControl;
				Assert.Equal(0, fill.Left);
				tools.Show();
				Assert.True(tools.Visible);
				Assert.Equal(b.Right, fill.Left);
				tools.Hide();
				Assert.False(tools.DockPanelVisible);
			});
		}

		[Fact]
		public void DraggingAnEdgeResizesAndACaptionDocksInAZone() {
			Run((form, manager, site) => {
				DockPanel tools = new DockPanel(manager, DockStyle.Left, "Tools"), log = new DockPanel(manager, DockStyle.Right, "Log");
				BaseDockControl t = ((IDockControl)tools).DockControl, l = ((IDockControl)log).DockControl;
				Sta.Pump(() => false, 200);
				int width = t.Width;
				Xdo("mousemove " + At(t, t.Width - 2, 200) + " mousedown 1 mousemove " + At(t, t.Width + 20, 200) + " mousemove " + At(t, t.Width + 50, 200) + " mouseup 1");
				Assert.True(Sta.Pump(() => t.Width == width + 52, 1000));
				Xdo("mousemove " + At(l, 20, 10) + " mousedown 1 mousemove " + At(site, 400, 300) + " mousemove " + At(site, 400, site.Height - 5));
				Xdo("mouseup 1");
				Assert.True(Sta.Pump(() => l.DockStyle == DockStyle.Bottom && l.ParentDockControl == site, 1000));
				Assert.Equal(site.ClientRect.Bottom, l.Bottom);
			});
		}
	
		[Fact]
		public void RestoredLayoutPutsThePanelsBackWhereTheyWere() {
			Run((form, manager, site) => {
				DockPanel tools = new DockPanel(manager, DockStyle.Left, "Tools"), props = new DockPanel(manager, "Properties");
				tools.AddTab(props);
				DockPanel output = new DockPanel(manager, DockStyle.Bottom, "Output"), log = new DockPanel(manager, DockStyle.Right, "Log");
				output.AutoHide = true;
				log.MakeFloating(new Point(300, 200));
				Sta.Pump(() => false, 200);
				MemoryStream saved = new MemoryStream();
				manager.SaveLayoutToStream(saved);
				props.DockTo(site, DockStyle.Right);
				output.AutoHide = false;
				log.DockTo(site, DockStyle.Top);
				Sta.Pump(() => false, 200);
				Assert.Null(tools.TabContainer);
				manager.RestoreLayoutFromStream(new MemoryStream(saved.ToArray()));
				Sta.Pump(() => false, 200);
				Assert.NotNull(tools.TabContainer);
				Assert.Same(tools.TabContainer, props.TabContainer);
				Assert.Equal(DockStyle.Left, tools.TabContainer.DockStyle);
				Assert.Same(((IDockControl)props).DockControl, tools.TabContainer.ActiveChild);
				Assert.True(output.AutoHide);
				Assert.Equal(AutoHidePosition.Bottom, site.GetPositionByControl(((IDockControl)output).DockControl));
				Assert.NotNull(log.FloatForm);
				Assert.True(log.FloatForm.Visible);
				Assert.Equal(new Point(300, 200), log.FloatForm.Location);
				Assert.Equal(((IDockControl)log).DockControl.FloatingSize, log.FloatForm.ClientSize);
				Assert.Same(((IDockControl)manager.GetControlByName("dockPanel0")).DockControl, site.GetChild(site.ChildCount - 1));
			});
		}
	
		[Fact]
		public void RestoredLayoutSkipsAnUnknownElementAndTakesAnUnwrittenZIndexAsDefault() {
			Run((form, manager, site) => {
				DockPanel tools = new DockPanel(manager, DockStyle.Left, "Tools");
				new DockPanel(manager, DockStyle.Right, "Log");
				Sta.Pump(() => false, 200);
				MemoryStream saved = new MemoryStream();
				manager.SaveLayoutToStream(saved);
				XmlDocument xml = new XmlDocument();
				xml.Load(new MemoryStream(saved.ToArray()));
				XmlNode z = xml.SelectSingleNode("//property[@name='ZIndex']");   // a site at z-index -1 has none
				z.ParentNode.RemoveChild(z);
				xml.SelectSingleNode("//property[property='Log']/property[@name='ElementType']").InnerText = "Unknown";
				saved = new MemoryStream();
				xml.Save(saved);
				tools.DockTo(site, DockStyle.Top);
				manager.RestoreLayoutFromStream(new MemoryStream(saved.ToArray()));
				Assert.Equal(DockStyle.Left, ((IDockControl)tools).DockControl.DockStyle);
			});
		}

		[Fact]
		public void AutoSizeSiteTakesTheSizeOfItsClientOrOfItsHideBar() {
			Run((form, manager, site) => {
				SDIDockSite side = new SDIDockSite(manager, DockStyle.Left);
				side.AutoSize = true;
				Assert.Equal(0, side.Width);
				DockPanel panel = new DockPanel(manager, "Auto");
				panel.DockTo(side, DockStyle.Fill);
				Sta.Pump(() => false, 200);
				Assert.Equal(((IDockControl)panel).DockControl.OriginalWidth, side.Width);
				Assert.Equal(side.Right, site.Left);
				panel.AutoHide = true;
				Sta.Pump(() => false, 200);
				Assert.Equal(DockConsts.DefaultAutoHideWidth, side.Width);
				Assert.Equal(side.Right, site.Left);
			});
		}

		[Fact]
		public void MdiSiteMovesWithItsHideBarToAnotherSide() {
			Sta.Run(() => {
				using(Form form = new Form { IsMdiContainer = true }) {
					DockManager manager = new DockManager();
					manager.Form = form;
					MDIDockSite side = new MDIDockSite(manager);
					DockPanel panel = new DockPanel(manager, "P");
					panel.DockTo(side, DockStyle.Fill);
					panel.AutoHide = true;
					side.Dock = DockStyle.Right;
					Assert.Equal(DockStyle.Right, side.Dock);
					Assert.Same(manager.HideBars[DockStyle.Right], side.HideBarControl);
					Assert.Equal(1, side.HideBarControl.HideBar.DockControlCount);
					Assert.True(panel.AutoHide);
				}
			});
		}

		[Fact]
		public void ControllerOptionsReachTheDockedContainers() {
			Run((form, manager, site) => {
				BarAndDockingController controller = new BarAndDockingController();
				manager.Controller = controller;
				int changed = 0;
				controller.Changed += (s, e) => changed++;
				DockPanel log = new DockPanel(manager, DockStyle.Right, "Log");
				log.AddVertItem(new DockPanel(manager, "Watch"));
				Sta.Pump(() => false, 200);
				BaseDockControl first = ((IDockControl)log).DockControl;
				Assert.True(first.Top > BaseDockControl.CaptionHeight);
				manager.DockingProperties.DockingOptions.SideContainerHasCaption = false;
				Assert.Equal(1, changed);
				Assert.Equal(0, first.Top);
				Assert.Same(BarAndDockingController.Default.PaintStyle, manager.DockingProperties.PaintStyle);
			});
		}

		[Fact]
		public void ShowAfterCloseBringsASplitPanelBackAtItsSize() {
			Run((form, manager, site) => {
				DockPanel log = new DockPanel(manager, DockStyle.Right, "Log"), watch = new DockPanel(manager, "Watch");
				log.AddVertItem(watch);
				Sta.Pump(() => false, 200);
				BaseDockControl a = ((IDockControl)log).DockControl;
				int height = a.Height;
				log.Close();
				log.Show();
				Sta.Pump(() => false, 200);
				Assert.Equal(height, a.Height);
			});
		}

		[Fact]
		public void FillPanelBesideTheSiteFillPanelFloats() {
			Run((form, manager, site) => {
				DockPanel filled = new DockPanel(manager, DockStyle.Fill, "Filled");
				Sta.Pump(() => false, 200);
				Assert.NotNull(filled.FloatForm);
				Assert.True(filled.FloatForm.Visible);
			});
		}

		[Fact]
		public void CaptionDroppedOnAnEmptyAutoSizeSiteDocksThere() {
			Run((form, manager, site) => {
				SDIDockSite side = new SDIDockSite(manager, DockStyle.Right);
				side.AutoSize = true;
				DockPanel tools = new DockPanel(manager, DockStyle.Left, "Tools");
				BaseDockControl t = ((IDockControl)tools).DockControl;
				Sta.Pump(() => false, 200);
				for(int i = 0; i < 2; i++) {   // the second time on the emptied site, which Mono keeps at its former screen place
					Xdo("mousemove " + At(t, 20, 10) + " mousedown 1 mousemove " + At(site, 400, 300) + " mousemove " + At(site, site.Width - 12, 300));
					Xdo("mouseup 1");
					Assert.True(Sta.Pump(() => t.ParentDockControl == side, 1000));
					Assert.Equal(t.OriginalWidth, side.Width);
					tools.DockTo(site, DockStyle.Bottom);
					site.AllowDockClients &= ~AllowDock.Right;
					Assert.True(Sta.Pump(() => side.Width == 0, 1000));
				}
			});
		}

		[Fact]
		public void RestoredLayoutKeepsTheSizesOfAFloatingSplit() {
			Run((form, manager, site) => {
				DockPanel log = new DockPanel(manager, DockStyle.Right, "Log"), watch = new DockPanel(manager, "Watch");
				log.AddVertItem(watch);
				log.SideContainer.MakeFloating(new Point(300, 200));
				Sta.Pump(() => false, 200);
				BaseDockControl a = ((IDockControl)log).DockControl, b = ((IDockControl)watch).DockControl;
				string sizes = a.Height + " " + b.Height;
				MemoryStream saved = new MemoryStream();
				manager.SaveLayoutToStream(saved);
				manager.RestoreLayoutFromStream(new MemoryStream(saved.ToArray()));
				Sta.Pump(() => false, 200);
				Assert.Equal(sizes, a.Height + " " + b.Height);
			});
		}

		[Fact]
		public void CaptionDragFloatsAPanelThatIsNotDockable() {
			Run((form, manager, site) => {
				DockPanel tools = new DockPanel(manager, DockStyle.Left, "Tools");
				BaseDockControl t = ((IDockControl)tools).DockControl;
				t.Dockable = false;
				Sta.Pump(() => false, 200);
				Xdo("mousemove " + At(t, 20, 10) + " mousedown 1 mousemove " + At(site, 400, 300) + " mousemove " + At(site, site.Width + 100, 300));
				Xdo("mouseup 1");
				Assert.True(Sta.Pump(() => tools.FloatForm != null && tools.FloatForm.Visible, 1000));
			});
		}
	}
}
