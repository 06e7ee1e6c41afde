using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.SolriNex.Controls.Utils;
using DevExpress.SolriNex.Controls.XtraBars.Docking.Serialization;

namespace DevExpress.SolriNex.Controls.XtraBars.Docking.Controls {
	public enum TabContainerTabsPosition { Bottom, Top }
	/// <summary>
	/// A dock control made for its children: it folds away when one child is left (that child
	/// takes its place) and goes when none is.
	/// </summary>
	public abstract class ContainerDockSite : BaseDockControl {
		BaseDockControl activeChild;
		int activeChildIndex = -1;
		protected ContainerDockSite(DockManager manager) : base(manager) { }
		[Browsable(false)]
		public BaseDockControl ActiveChild {
			get { return activeChild; }
			set {
				if(value != null && value.ParentDockControl != this) value = null;
				if(activeChild == value || !IsValidActiveChild(value)) return;
				activeChild = value;
				activeChildIndex = value == null ? -1 : value.DockIndex;
				OnActiveChildChanged();
			}
		}
		/// <summary>
		/// Set before the children exist (a layout being read), the index waits for them.
		/// </summary>
		[Browsable(false)]
		public int ActiveChildIndex {
			get { return activeChild != null ? activeChild.DockIndex : activeChildIndex; }
			set {
				activeChildIndex = value;
				if(GetChild(value) != null) ActiveChild = GetChild(value);
			}
		}
		public abstract DockStyle HeadDockStyle { get; }
		public abstract DockStyle TailDockStyle { get; }
		public bool CanContainerDockHost(DockStyle style) { return style == HeadDockStyle || style == TailDockStyle; }
		protected virtual void AddIntoDockContainer(BaseDockControl control, DockStyle style, int index) {
			control.AddIntoDock(this, style, index);
		}
		internal void AddIntoDockContainerCore(BaseDockControl control, DockStyle style, int index) { AddIntoDockContainer(control, style, index); }
		protected override void CreateLayout(BaseDockControl control, DockStyle style, int index) {
			if(CanContainerDockHost(style))
				AddIntoDockContainer(control, style, index);
			else
				PerformDefaultActionOnCreateContainerLayout(control, style, index);
		}
		protected virtual void PerformDefaultActionOnCreateContainerLayout(BaseDockControl control, DockStyle style, int index) {
			CreateSideContainerLayout(control, style, index);
		}
		protected virtual void OnActiveChildChanged() {
			UpdateText();
			Invalidate();
		}
		protected virtual bool IsValidActiveChild(BaseDockControl control) { return control == null || IsValidChild(control); }
		internal void AutoHideChildCore() { AutoHideChild(); }
		protected virtual void AutoHideChild() {
			if(ActiveChild != null) ActiveChild.AutoHide = true;
		}
		protected virtual void ValidateActiveChild(int supposedIndex) {
			if(IsValidChild(ActiveChild)) return;
			BaseDockControl c = GetValidChild(Math.Min(supposedIndex, ChildCount - 1));
			if(c == null) c = GetFirstValidChild();
			activeChild = null;
			ActiveChild = c;
		}
		protected internal override void ChildVisibilityChanged(BaseDockControl control) {
			base.ChildVisibilityChanged(control);
			bool visible = ValidChildCount > 0;
			if(visible != DockControlVisible) SetVisibility(visible);
		}
		/// <summary>
		/// One child left takes this container's place; none left removes it.
		/// </summary>
		protected override void DestroyLayout(BaseDockControl control) {
			if(activeChild == control) {
				activeChild = null;
				ValidateActiveChild(activeChildIndex);
			}
			if(IsLoading || IsDisposing) return;
			if(ChildCount == 1 && ParentDockControl != null) {
				BaseDockControl last = GetChild(0);
				bool visible = last.DockControlVisible;
				ReplaceInParent(last);
				if(!DockControlVisible && visible) last.SetVisibility(true);
				Dispose();
				return;
			}
			if(ChildCount == 0) {
				RemoveFromDock();
				Dispose();
				return;
			}
			ChildVisibilityChanged(control);
			base.DestroyLayout(control);
		}
		protected internal override bool HasBorder { get { return HasCaption; } }
		protected override AppearanceObject DefaultAppearance { get { return Appearances.SideContainer; } }
	}

	/// <summary>
	/// Panels on top of each other with a tab each; the active one is shown.
	/// </summary>
	public class TabContainerDockSite : ContainerDockSite {
		public const int TabHeight = 22;
		bool tabsScroll = true;
		TabContainerTabsPosition tabsPosition = TabContainerTabsPosition.Bottom;
		public TabContainerDockSite() : this(null) { }
		public TabContainerDockSite(DockManager manager) : base(manager) { }
		[DefaultValue(true)]
		public bool TabsScroll { get { return tabsScroll; } set { tabsScroll = value; } }
		[DefaultValue(TabContainerTabsPosition.Bottom)]
		public TabContainerTabsPosition TabsPosition { get { return tabsPosition; } set { tabsPosition = value; UpdateLayout(); } }
		public override DockStyle HeadDockStyle { get { return DockStyle.Fill; } }
		public override DockStyle TailDockStyle { get { return DockStyle.Fill; } }
		public override int DockTypeID { get { return DockType.Container; } }
		public override bool CanDock { get { return true; } }
		public override bool CanAutoHide { get { return IsLoading || AutoHideHostSite != null && (AutoHideControl == null || AutoHideControl == this); } }
		public override bool CanMaximize { get { return !AutoHide && SideContainer != null && SideContainer.ValidChildCount > 1; } }
		protected internal override bool HasCaption { get { return ShowCaption && (FloatDockSite == null || AutoHide); } }
		protected internal override bool CanActive { get { return true; } }
		public override void Close() {
			if(ActiveChild != null) ActiveChild.Close();
		}
		protected override void OnChildAdded(BaseDockControl control) {
			control.SetDockStyle(DockStyle.Fill);
			if(ActiveChild == null && !control.IsLoading) ActiveChild = control;
			base.OnChildAdded(control);
		}
		protected override void OnActiveChildChanged() {
			RealignChildrenBounds();
			base.OnActiveChildChanged();
			FireChanged();
		}
		protected internal override void UpdateText() {
			Text = ActiveChild == null ? string.Empty : ActiveChild.Text;
			base.UpdateText();
		}
		protected override Rectangle GetClientBounds() {
			Rectangle r = base.GetClientBounds();
			if(ValidChildCount < 2) return r;
			r.Height = Math.Max(0, r.Height - TabHeight);
			if(TabsPosition == TabContainerTabsPosition.Top) r.Y += TabHeight;
			return r;
		}
		/// <summary>
		/// All children share the client rectangle; only the active one is shown.
		/// </summary>
		protected internal override void RealignChildrenBounds() {
			if(IsLoading) return;
			if(ActiveChild != null && !IsValidChild(ActiveChild)) ValidateActiveChild(ActiveChildIndex);
			Rectangle r = ClientRect;
			for(int i = 0; i < ChildCount; i++) {
				BaseDockControl c = GetValidChild(i);
				if(c == null) continue;
				c.SetControlBounds(r);
				c.Visible = c == ActiveChild;
			}
		}
		/// <summary>
		/// The tabs of the valid children along the bottom (or top), as wide as their texts, narrowed
		/// to share the client.
		/// </summary>
		protected internal Rectangle[] GetTabBounds() {
			Rectangle[] tabs = new Rectangle[ChildCount];
			if(ValidChildCount < 2) return tabs;
			Rectangle client = ClientRect;
			int y = TabsPosition == TabContainerTabsPosition.Top ? client.Y - TabHeight : client.Bottom;
			int x = client.X;
			using(Graphics g = CreateGraphics()) {
				for(int i = 0; i < ChildCount; i++) {
					BaseDockControl c = GetValidChild(i);
					if(c == null) continue;
					int width = (int)g.MeasureString(c.GetTabText(), Font).Width + 12;
					width = Math.Min(width, client.Width / ValidChildCount);
					tabs[i] = new Rectangle(x, y, width, TabHeight);
					x += width;
				}
			}
			return tabs;
		}
		protected override void GetHitTestCore(DockHitTest ht) {
			Rectangle[] tabs = GetTabBounds();
			for(int i = 0; i < tabs.Length; i++)
				if(tabs[i].Contains(ht.HitPoint)) {
					ht.HitType = HitTestType.Tab;
					ht.ObjectIndex = i;
					ht.ObjectBounds = tabs[i];
				}
		}
		protected internal override bool MouseDownCore(DockHitTest ht) {
			if(ht.HitType == HitTestType.Tab) {
				ActiveChild = GetChild(ht.ObjectIndex);
				ActiveChild.DoActivate();
				return true;
			}
			return base.MouseDownCore(ht);
		}
		protected override void NCPaint(PaintEventArgs e) {
			base.NCPaint(e);
			Rectangle[] tabs = GetTabBounds();
			for(int i = 0; i < tabs.Length; i++)
				if(!tabs[i].IsEmpty) Painter.WindowPainter.DrawTab(e.Graphics, tabs[i], GetChild(i).GetTabText(), GetChild(i) == ActiveChild, Font);
		}
		protected internal override DockElementInfo CreateElementInfo(DockSerializationInfo info) {
			return new TabContainerElementInfo(info, this);
		}
	}

	/// <summary>
	/// A dock control at the top of a dock tree: a dock site on the form or a floating window's site.
	/// </summary>
	public abstract class HostSite : BaseDockControl {
		protected HostSite(DockManager manager) : base(manager) {
			CheckRegistered();
		}
	}

	/// <summary>
	/// Holds children as a dock site does, inside the tree.
	/// </summary>
	public class LayoutDockSite : BaseDockControl {
		public LayoutDockSite() : base(null) { }
		public override int DockTypeID { get { return DockType.LayoutSite; } }
		protected override string DesignLabel { get { return DockStrings.LayoutSiteDesignLabel; } }
		protected internal override DockElementInfo CreateElementInfo(DockSerializationInfo info) {
			return new LayoutSiteElementInfo(info, this);
		}
	}

	/// <summary>
	/// The site of a floating window: it fills its FloatForm, draws the caption of what it holds
	/// (the window has no frame of its own), and goes with its window when its last child leaves.
	/// </summary>
	public class FloatDockSite : HostSite {
		FloatForm floatForm;
		public FloatDockSite(Form owner, DockManager manager) : base(manager) {
			floatForm = new FloatForm(this);
			floatForm.Owner = owner;
			Dock = DockStyle.Fill;
			floatForm.Controls.Add(this);
		}
		[Browsable(false)]
		public new FloatForm FloatForm { get { return floatForm; } }
		public Point FloatFormLocation { get { return floatForm.Location; } set { floatForm.Location = value; } }
		public Size FloatFormClientSize {
			set {
				floatForm.ClientSize = value;
				SetOriginalSize(value);
			}
		}
		/// <summary>
		/// Before its owner is on the screen, the window waits for it, so it opens above it.
		/// </summary>
		public void ShowFloatForm() {
			UpdateText();
			Form owner = floatForm.Owner;
			if(owner != null && !owner.Visible) {
				owner.Shown += new EventHandler(OnOwnerShown);
				return;
			}
			if(!floatForm.Visible) floatForm.Show();
		}
		void OnOwnerShown(object sender, EventArgs e) {
			((Form)sender).Shown -= new EventHandler(OnOwnerShown);
			if(!IsDisposed && ValidChildCount > 0) floatForm.Show();
		}
		public void HideFloatForm() { floatForm.Hide(); }
		public override int DockTypeID { get { return DockType.FloatSite; } }
		protected internal override bool HasCaption { get { return ShowCaption; } }
		protected internal override bool HasBorder { get { return true; } }
		protected override string DesignLabel { get { return DockStrings.FloatSiteDesignLabel; } }
		protected override void CreateLayout(BaseDockControl control, DockStyle style, int index) {
			control.AddIntoDock(this, DockStyle.Fill, index);
		}
		public override void Close() {
			for(int i = 0; i < ChildCount; i++) GetChild(i).Close();
		}
		protected override void OnCaptionButtonClick(CaptionButtonArgs button) {
			if(button == CloseButton) Close();
		}
		/// <summary>
		/// The window's text is the text of what it holds; the manager's SetFloatFormText
		/// handlers may change it.
		/// </summary>
		protected internal override void UpdateText() {
			BaseDockControl c = GetFirstValidChild();
			Text = c == null ? string.Empty : c.Text;
			floatForm.FloatFormText = Text;
			if(Manager != null) {
				SetFloatFormTextEventArgs e = new SetFloatFormTextEventArgs(this);
				Manager.RaiseSetFloatFormText(e);
				floatForm.FloatFormText = e.FloatFormText;
			}
			Invalidate();
		}
		protected internal override void ChildVisibilityChanged(BaseDockControl control) {
			if(ValidChildCount == 0) HideFloatForm();
		}
		protected override void DestroyLayout(BaseDockControl control) {
			if(ChildCount > 0 || IsDisposing || IsLoading) {
				base.DestroyLayout(control);
				return;
			}
			// The site may be handling the mouse release that emptied it: it goes after that.
			HideFloatForm();
			if(IsHandleCreated) BeginInvoke(new MethodInvoker(Dispose));
			else Dispose();
		}
		protected override void DisposingCore() {
			base.DisposingCore();
			floatForm.Controls.Remove(this);
			floatForm.Dispose();
		}
		protected internal override DockElementInfo CreateElementInfo(DockSerializationInfo info) {
			return new FloatSiteElementInfo(info, this);
		}
	}

	/// <summary>
	/// The window of a floating dock site, without a frame: the site draws the caption.
	/// </summary>
	[ToolboxItem(false)]
	public class FloatForm : Form {
		FloatDockSite site;
		public FloatForm(FloatDockSite site) {
			this.site = site;
			FormBorderStyle = FormBorderStyle.None;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.Manual;
		}
		public FloatDockSite FloatDockSite { get { return site; } }
		public string FloatFormText { get { return Text; } set { Text = value; } }
	}

	/// <summary>
	/// The slide-out window of an auto-hidden control, in its host site.
	/// </summary>
	[ToolboxItem(false)]
	public class DockSiteAutoHideContainer : Control {
		public DockSiteAutoHideContainer() {
			SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
		}
	}
}
