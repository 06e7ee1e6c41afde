/*
 * Lays the children of a side container one after another along a single axis, with horizontal and
 * vertical subclasses supplying that axis through the abstract accessors. Each child keeps an
 * original size, which persists between layouts, and a current size, which is its actual extent.
 * AdjustChildrenBounds chooses a layout from the state. If an active child is set, the other
 * children shrink to their minimum sizes and the active child fills the gap. Otherwise several
 * children share the free space in proportion, and a lone child fills the whole area.
 * DoChildResize moves the boundary between two neighbours, and a shared counter keeps layouts from
 * re-entering while children are being moved.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

using DevExpress.SolriNex.Controls.Utils;
using DevExpress.SolriNex.Controls.Utils.Drawing;
using DevExpress.SolriNex.Controls.XtraBars;
using DevExpress.SolriNex.Controls.XtraBars.Docking;
using DevExpress.SolriNex.Controls.XtraBars.Docking.Zones;
using DevExpress.SolriNex.Controls.XtraBars.Docking.Serialization;

namespace DevExpress.SolriNex.Controls.XtraBars.Docking.Controls
{
	public abstract class SideContainerDockSite : ContainerDockSite
	{
		/// <summary>
		/// BeginCoord and EndCoord bound the client area along the axis, and GetDimension picks
		/// that axis's value from a width/height pair. Sizes are current extents and original sizes
		/// are the stored extents the proportional layout works from.
		/// </summary>
		protected abstract int BeginCoord { get; }
		protected abstract int EndCoord { get; }
		protected abstract int GetPosition(int index);
		protected abstract void SetPosition(int index, int value);
		protected abstract int GetSize(int index);
		protected abstract void SetSize(int index, int value);
		protected abstract int GetOriginalSize(int index);
		protected abstract void SetOriginalSize(int index, int value);
		protected abstract int GetContainerSize();
		protected abstract int GetMinSize(int index);
		protected abstract int GetDimension(int width, int height);
		protected abstract Rectangle GetChildBounds(int index, int position, int size);
		protected abstract BaseResizeZone CreateSideContainerResizeZone(BaseDockControl control);

		/// <summary>
		/// Nonzero while a layout or splitter resize runs; AdjustChildrenBounds and SetChildBounds
		/// do nothing while it is raised.
		/// </summary>
		int lockAdjustBounds;

		protected SideContainerDockSite(DockManager manager) : base(manager) 
		{
			lockAdjustBounds =0;
		}

		protected internal override void UpdateLayout()
		{
			base.UpdateLayout();
		}

		protected override void AddIntoDockContainer(BaseDockControl control, DockStyle style, int index)
		{
			base.AddIntoDockContainer(control, style, index);
			// Passing the added control keeps it out of the even share of free space in the
			// proportional layout, so it keeps its own original size there.
			AdjustChildrenBounds(control);
		}

		protected override void PerformDefaultActionOnCreateContainerLayout(BaseDockControl control, DockStyle style, int index)
		{
			// Fill docking onto a side container groups the controls in a tab container; every
			// other style uses the base layout.
			if (style == DockStyle.Fill) 
				CreateTabContainerLayout(control, style, index);
			else
				base.PerformDefaultActionOnCreateContainerLayout(control, style, index);
		}

		protected override void OnActiveChildChanged()
		{
			base.OnActiveChildChanged();
			// The active child decides which child fills the space, so all children are laid out
			// again.
			RealignChildrenBounds();
		}

		protected internal override void ChildVisibilityChanged(BaseDockControl control)
		{
			base.ChildVisibilityChanged(control);
			// A valid child triggers a new layout; an active child that is no longer valid is
			// replaced by its container or by none.
			if (IsValidChild(control))
				AdjustChildrenBounds(control);
			else if (control == ActiveChild)
				ValidateActiveChild(control.DockIndex);
			ViewChanged();
		}

		protected override bool IsValidActiveChild(BaseDockControl control)
		{
			// Null counts as valid: having no active child selects the proportional layout.
			return IsValidChild(control) || control == null;
		}

		protected override void AutoHideChild()
		{
			if (ActiveChild != null)
			{
				base.AutoHideChild();
			}
			else
			{
				// With no active child, the first valid child is auto-hidden instead of the whole
				// site.
				if (GetFirstValidChild() != null)
					GetFirstValidChild().AutoHide = true;
			}
		}

		public override void Close()
		{
			// When the options forbid closing the site itself, only the active child closes, or
			// the first valid child if none is active.
			if (DockingOptions.SideContainerCanClose)
				base.Close();
			else
			{
				if (ActiveChild != null)
					ActiveChild.Close();
				else
				{
					if (GetFirstValidChild() != null)
						GetFirstValidChild().Close();
				}
			}
		}

		/// <summary>
		/// Hands deltaSize to valid children in order, skipping those already at or below their
		/// minimum size. A negative delta that would push a child below its minimum clamps that
		/// child and carries the rest on. Example: delta -30, child A original 100 min 80 becomes
		/// 80, leaving -10; child B original 50 min 20 becomes 40. Whatever no child can take is
		/// left unapplied.
		/// </summary>
		protected void NormalizeChildrenBounds(int deltaSize)
		{
			for (int i = 0; i < ChildCount; i++)	
			{
				if (IsValidChild(GetChild(i)))
				{
					if (deltaSize == 0)
						return;
					if (GetOriginalSize(i) > GetMinSize(i))
					{
						if (GetOriginalSize(i) + deltaSize < GetMinSize(i))
						{
							deltaSize += GetOriginalSize(i) - GetMinSize(i);
							SetOriginalSize(i, GetMinSize(i));
						}
						else
						{
							SetOriginalSize(i, GetOriginalSize(i) + deltaSize);
							deltaSize = 0;
						}
					}
				}
			}
		}

		protected internal override void RealignChildrenBounds()
		{
			AdjustChildrenBounds(null);
		}

		/// <summary>
		/// First computes one rectangle per valid child into an array, then assigns them in child
		/// order under SuspendLayout. The counter makes any layout re-entered through
		/// SetControlBounds return at once, and nothing happens while loading.
		/// </summary>
		protected internal virtual void AdjustChildrenBounds(BaseDockControl excludeControl)
		{
			if(lockAdjustBounds != 0 || IsLoading)
				return;
			BeginAdjustBounds();
			try
			{
				Rectangle[] childrenBounds = new Rectangle[ValidChildCount];
				if(ActiveChild != null)
					AdjustChildrenBoundsWithActiveChild(childrenBounds);
				else if(ValidChildCount > 1)
					AdjustChildrenBoundsProportional(childrenBounds, excludeControl);
				else if(ValidChildCount > 0)
					AdjustSingleChildBounds(childrenBounds);
				// Walks the array in step with the valid children, matching the order the layout
				// helpers filled it in.
				int boundsIndex = 0;
				SuspendLayout();
				try
				{
					for (int i = 0; i < ChildCount; i++)	
					{
						if(IsValidChild(GetChild(i)))
						{							
							GetChild(i).SetControlBounds(childrenBounds[boundsIndex++]);												
						}
					}
				}
				finally { ResumeLayout(); }
			}
			finally { EndAdjustBounds(); }
		}

		/// <summary>
		/// Children before the active one stack from BeginCoord at their minimum size, and those
		/// after it stack backward from EndCoord. The active child takes the gap between them.
		/// Example: client 0..300, three children with minimum 20, active index 1: child 0 gets
		/// 0..20, child 2 gets 280..300, and the active child gets 20..280.
		/// </summary>
		protected virtual void AdjustChildrenBoundsWithActiveChild(Rectangle[] childrenBounds)
		{
			int index = 0;
			// Head bounds
			int p = BeginCoord;
			int i, s;
			for (i = 0; i < ActiveChildIndex; i++)	
			{								
				if(IsValidChild(GetChild(i)))
				{
					GetChild(i).SetDockStyle(HeadDockStyle);
					s = GetMinSize(i);
					childrenBounds[index++] = GetChildBounds(i, p, s);					
					p += s;
				}
			}
			// Tail bounds
			int bound = EndCoord;
			// Tail slots fill from the array's end backward, so afterwards index points at the one
			// remaining slot, the active child's.
			index = childrenBounds.Length - 1;
			for (int i2 = ChildCount - 1; i2 > ActiveChildIndex; i2--)	
			{
				if(IsValidChild(GetChild(i2)))
				{
					int h = GetMinSize(i2); 
					bound -= h;
					GetChild(i2).SetDockStyle(TailDockStyle);
					childrenBounds[index--] = GetChildBounds(i2, bound, h);
				}
			}
			// ActiveChild bounds
			if(IsValidChild(ActiveChild) && p < bound)
			{
				ActiveChild.SetDockStyle(DockStyle.Fill);
				childrenBounds[index] = GetChildBounds(ActiveChildIndex, p, bound - p);
			}
		}

		/// <summary>
		/// Spreads the gap between the container size and the summed original sizes evenly, clamps
		/// each child to its minimum, and lets NormalizeChildrenBounds absorb the rounding or
		/// clamping remainder. It then stacks the children from BeginCoord. Example: container 300,
		/// originals 100 and 120: the gap of 80 gives 40 each, so the sizes become 140 and 160.
		/// </summary>
		protected virtual void AdjustChildrenBoundsProportional(Rectangle[] childrenBounds, BaseDockControl excludeControl)
		{
			int index=0;
			// The excluded control gets no share, so the divisor drops by one when one is given.
			int add = GetDifferentSize() / (ValidChildCount - (excludeControl == null ? 0 : 1));
			int i;
			for (i = 0; i < ChildCount; i++)	
				if(GetChild(i) != excludeControl && IsValidChild(GetChild(i)))
				{
					SetOriginalSize(i, GetOriginalSize(i) + add);
					if(GetOriginalSize(i) < GetMinSize(i))
						SetOriginalSize(i, GetMinSize(i));
				}
			// The difference is measured again after clamping and integer division, so the
			// original sizes sum to the container size where minimum sizes allow.
			NormalizeChildrenBounds(GetDifferentSize());
			index=0;
			int p = BeginCoord;
			for (int i2 = 0; i2 < ChildCount; i2++)					
				if(IsValidChild(GetChild(i2)))
				{
					GetChild(i2).SetDockStyle(HeadDockStyle);
					childrenBounds[index++] = GetChildBounds(i2, p, GetOriginalSize(i2));
					p += GetOriginalSize(i2);
				}
		}

		/// <summary>
		/// The lone valid child fills the client area, and its original size is reset to the full
		/// client extent along the axis.
		/// </summary>
		protected virtual void AdjustSingleChildBounds(Rectangle[] childrenBounds)
		{
			BaseDockControl childControl = GetFirstValidChild();
			childControl.SetDockStyle(DockStyle.Fill);
			SetOriginalSize(childControl.DockIndex, GetDimension(ClientRect.Width, ClientRect.Height));
			childrenBounds[0] = GetChildBounds(childControl.DockIndex, BeginCoord, GetOriginalSize(childControl.DockIndex));
		}

		/// <summary>
		/// Moves the boundary between a control and the next valid child: one gains deltaSize and
		/// the other loses it, and a child pushed below its minimum takes the shortfall back from
		/// the other. Example: sizes 100/100, minimum 30, delta +90 gives 190/10, then clamps to
		/// 170/30. Expects a next valid child to exist, as CanChildResize checks.
		/// </summary>
		protected internal void DoChildResize(BaseDockControl control, int deltaSize)
		{
			int index1 = control.DockIndex;
			int index2 = GetNextValidChildIndex(index1);
			if(index1 > -1)
			{
				BeginAdjustBounds();
				try
				{
					if(ActiveChild != null)
					{
						// Freezing every current size as the original size keeps the layout
						// unchanged when the method leaves active-child mode.
						for (int i = 0; i < ChildCount; i++)					
							SetOriginalSize(i, GetSize(i));					
						ActiveChild = null;
					}
					SetOriginalSize(index1, GetOriginalSize(index1) + deltaSize);
					SetOriginalSize(index2, GetOriginalSize(index2) - deltaSize);
					if(GetOriginalSize(index1) < GetMinSize(index1))
					{
						deltaSize = GetMinSize(index1) - GetOriginalSize(index1);
						SetOriginalSize(index1, GetOriginalSize(index1) + deltaSize);
						SetOriginalSize(index2, GetOriginalSize(index2) - deltaSize);
					}
					if(GetOriginalSize(index2) < GetMinSize(index2))
					{
						deltaSize = GetMinSize(index2) - GetOriginalSize(index2);
						SetOriginalSize(index2, GetOriginalSize(index2) + deltaSize);
						SetOriginalSize(index1, GetOriginalSize(index1) - deltaSize);
					}
					// The first child keeps its position along the axis; the second starts at the
					// first's new Right or Bottom edge.
					Point p = GetChild(index1).Bounds.Location;
					Rectangle r = GetChildBounds(index1, GetDimension(p.X,p.Y), GetOriginalSize(index1));
					GetChild(index1).SetControlBounds(r);
					GetChild(index2).SetControlBounds(GetChildBounds(index2, GetDimension(r.Right,r.Bottom), GetOriginalSize(index2)));				
				}
				finally { EndAdjustBounds(); }
			}
		}

		protected internal void SetChildBounds(BaseDockControl control, int width, int height)
		{
			if(!IsValidChild(control))
				return;
			// Applies only in proportional mode outside a layout. The requested extent becomes the
			// original size, and the new layout spreads the resulting gap over all valid children,
			// this one included.
			if(ActiveChild == null && lockAdjustBounds == 0)
			{
				SetOriginalSize(control.DockIndex, GetDimension(width, height));
				RealignChildrenBounds();
			}
		}

		/// <summary>
		/// Keeps a valid active child. Otherwise the active child's container becomes active if it
		/// is a valid child, and failing that there is no active child.
		/// </summary>
		protected override void ValidateActiveChild(int supposedIndex)
		{
			if(IsValidChild(ActiveChild))
				return;
			if(ActiveChild != null && IsValidChild(ActiveChild.DockContainer))
			{
				ActiveChild = ActiveChild.DockContainer;
				return;
			}
			ActiveChild = null;
		}

		/// <summary>
		/// Positive when the container has room beyond the valid children's original sizes,
		/// negative when they overflow; for example, container 300 with originals 100 and 150 gives
		/// 50.
		/// </summary>
		protected int GetDifferentSize()
		{
			int size = 0;
			for (int i = 0; i < ChildCount; i++)
				if(IsValidChild(GetChild(i)))
					size += GetOriginalSize(i);
			return GetContainerSize() - size;
		}

		/// <summary>
		/// Both children must stay strictly above their minimum sizes, with a next valid child
		/// present. Example: minimum 30, sizes 100/100 and delta 70 would leave the second at
		/// exactly 30, so the answer is false. The check uses original sizes in proportional mode
		/// and current sizes when an active child is set.
		/// </summary>
		protected internal bool CanChildResize(BaseDockControl control, int deltaSize)
		{
			int index1 = control.DockIndex;
			int index2 = GetNextValidChildIndex(index1);

			if (ActiveChild == null)
				return (index2 > -1) && 
						((GetMinSize(index1) < GetOriginalSize(index1) + deltaSize) &&
						(GetMinSize(index2) < GetOriginalSize(index2) - deltaSize));
			return (index2 > -1) && 
						((GetMinSize(index1) < GetSize(index1) + deltaSize) &&
						(GetMinSize(index2) < GetSize(index2) - deltaSize));
		}

		/// <summary>
		/// Chooses the horizontal or vertical side container that supplies a control's resize zone;
		/// the subclasses may return themselves.
		/// </summary>
		protected virtual HorzContainerDockSite GetResizeHorzSideContainer(BaseDockControl control)
		{
			return HorzSideContainer;
		}

		protected virtual VertContainerDockSite GetResizeVertSideContainer(BaseDockControl control)
		{
			return VertSideContainer;
		}

		/// <summary>
		/// Each zone is inserted at position 0 ahead of the base's zones, so the vertical one,
		/// inserted last, ends up first.
		/// </summary>
		protected override void UpdateControlResizeZones(BaseDockControl control)
		{
			base.UpdateControlResizeZones(control);
			HorzContainerDockSite horzSideContainer = GetResizeHorzSideContainer(control);
			if(HorzContainerZone.ValidateResizeZone(horzSideContainer, control))
				control.ResizeZones.Insert(0, horzSideContainer.CreateSideContainerResizeZone(control.HorzSideContainerItem));
			VertContainerDockSite vertSideContainer = GetResizeVertSideContainer(control);
			if(VertContainerZone.ValidateResizeZone(vertSideContainer, control))
				control.ResizeZones.Insert(0, vertSideContainer.CreateSideContainerResizeZone(control.VertSideContainerItem));
		}

		/// <summary>
		/// Only children of this site that are not last by DockIndex qualify, since the last has no
		/// following neighbour.
		/// </summary>
		protected internal virtual bool IsValidSideContainerResizeItem(BaseDockControl control)
		{
			if(control.ParentDockControl != this)
				return false;
			return control.DockIndex < ChildCount - 1; 
		}

		protected internal override void AddIntoDock(BaseDockControl control, DockStyle style, int index)
		{
			// When the target accepts side container items, children move into it one at a time,
			// starting from the last, and this emptied site is then disposed.
			if(control.CanAcceptSideContainerItems(this) && ChildCount > 0)
			{
				while(ChildCount > 0)
				{
					BaseDockControl child = GetChild(ChildCount - 1);
					child.RemoveFromDock();
					child.AddIntoDock(control, style, index);
					// Lays out the target again, excluding the moved child so it keeps its own
					// original size.
					if(DockControlTypeID.IsSideContainerDockSite(control.DockTypeID))
						(control as SideContainerDockSite).AdjustChildrenBounds(child);					
				}
				Dispose();
			}
			else
				base.AddIntoDock(control, style, index);
		}

		protected internal override void UpdateText()
		{
			string res = string.Empty;
			// Joins the trimmed texts of valid children with the caption separator; an empty child
			// text trims trailing separator characters from the result.
			for (int i = 0; i < ChildCount; i++)	
			{
				if(IsValidChild(GetChild(i)))
				{
					string s = GetChild(i).Text.Trim();
					res += s;
					if(GetNextValidChild(i) != null)
						res += DockStrings.SideContainerCaptionSeparator;
					if(s == string.Empty)
						res = res.TrimEnd(DockStrings.SideContainerCaptionSeparator.ToCharArray());
				}
			}
			Text = res;
			base.UpdateText();
		}

		public override bool CanMaximize
		{
			// Maximizing needs this site not auto-hidden and a SideContainer holding more than one
			// valid child.
			get { return !AutoHide && SideContainer != null && SideContainer.ValidChildCount > 1; }
		}

		public override bool CanAutoHide
		{
			// Always true while loading; otherwise needs an auto-hide host and AutoHideControl to
			// be null or this site.
			get { return IsLoading || (AutoHideHostSite != null && (AutoHideControl == null || AutoHideControl == this)); }
		}

		protected internal override bool CanActive
		{
			get { return true; }
		}

		protected override AppearanceObject DefaultAppearance
		{
			get { return Appearances.SideContainer; }
		}

		protected override bool CanAutoHideItself
		{
			get { return DockingOptions.SideContainerCanAutoHide; }
		}

		protected internal override bool HasCaption
		{
			get 
			{ 
				// A caption shows only if the options allow it, ShowCaption is set, there is no
				// FloatDockSite and more than one valid child is present.
				if(!DockingOptions.SideContainerHasCaption)
					return false;
				return ShowCaption && FloatDockSite == null && ValidChildCount > 1; 
			}
		}

		/// <summary>
		/// Calls are paired in try/finally, so an exception during layout cannot leave the counter
		/// raised and layout blocked.
		/// </summary>
		private void BeginAdjustBounds()
		{
			lockAdjustBounds++;
		}
		private void EndAdjustBounds()
		{
			lockAdjustBounds--;
		}
	}

	/// <summary>
	/// Places children left to right: positions are X values, sizes are widths, and each child gets
	/// the client area's full height.
	/// </summary>
	public class HorzContainerDockSite : SideContainerDockSite
	{
		public HorzContainerDockSite() : this(null) {
		}

		public HorzContainerDockSite(DockManager manager) : base(manager)
		{
		}
		protected override void UpdateControlOriginalSize(BaseDockControl control)
		{
			// The base handles the site itself and left/right docking; filling a float site
			// instead takes the child's original height from the float site.
			if(control == this || DockStyle == System.Windows.Forms.DockStyle.Left || DockStyle == System.Windows.Forms.DockStyle.Right)
				base.UpdateControlOriginalSize(control);
			else if(DockStyle == System.Windows.Forms.DockStyle.Fill && FloatDockSite != null) 
				control.SetOriginalHeight(FloatDockSite.Height);
		}		

		protected override HorzContainerDockSite GetResizeHorzSideContainer(BaseDockControl control)
		{
			// Offers itself as the resize container for every child except the last.
			if(control.ParentDockControl == this && control.DockIndex < ChildCount - 1)
				return this;
			return base.GetResizeHorzSideContainer(control);
		}

		protected override int BeginCoord { get { return ClientRect.Left; } }
		protected override int EndCoord { get { return ClientRect.Right; } }
		protected override int GetPosition(int index) { return GetChild(index).Left; }
		protected override void SetPosition(int index, int value) { GetChild(index).Left = value; }
		protected override int GetSize(int index) { return GetChild(index).Width; }
		protected override void SetSize(int index, int value) { GetChild(index).Size = new Size(value, ClientRect.Height); }
		protected override Rectangle GetChildBounds(int index, int position, int size)
			{ return new Rectangle(position, ClientRect.Top, size, ClientRect.Height); }

		protected override BaseResizeZone CreateSideContainerResizeZone(BaseDockControl control)
			{ return new HorzContainerZone(control, ResizeZoneWidth); }
																			
		protected override int GetOriginalSize(int index) { return GetChild(index).OriginalWidth; }
		protected override void SetOriginalSize(int index, int value) 
		{
			BaseDockControl childControl = GetChild(index);
			childControl.SetOriginalWidth(value);
			// A child of plain container type passes the same width on to each of its own
			// children.
			if(childControl.DockTypeID == DockType.Container)
			{
				for(int i = 0; i < childControl.ChildCount; i++)
					childControl.GetChild(i).SetOriginalWidth(value);
			}
		}
		protected override int GetContainerSize()
		{
			// Uses the client width once a handle exists and that width is positive, and falls
			// back to Width otherwise.
			if(IsHandleCreated)
			{
				if(ClientRect.Width > 0)
					return ClientRect.Width;
			}
			return Width;
		}
		protected override int GetMinSize(int index) { return GetChild(index).MinimizedWidth; }
		protected override int GetDimension(int width, int height) { return width; }

		public override DockStyle HeadDockStyle 
		{ 
			get { return DockStyle.Left; } 
		}

		public override DockStyle TailDockStyle 
		{ 
			get { return DockStyle.Right; }  
		}
		public override int DockTypeID
		{
			get { return DockType.HorzContainer; }  
		}
		protected internal override DockElementInfo CreateElementInfo(DockSerializationInfo info)
		{
			return new HorzContainerElementInfo(info, this); 
		}
	}

	/// <summary>
	/// Places children top to bottom: positions are Y values, sizes are heights, and each child
	/// gets the client area's full width.
	/// </summary>
	public class VertContainerDockSite : SideContainerDockSite
	{
		public VertContainerDockSite() : this(null) {
		}

		public VertContainerDockSite(DockManager manager) : base(manager) 
		{
		}
		protected override void UpdateControlOriginalSize(BaseDockControl control)
		{
			// The base handles the site itself and top/bottom docking; filling a float site
			// instead takes the child's original width from the float site.
			if(control == this || DockStyle == System.Windows.Forms.DockStyle.Top || DockStyle == System.Windows.Forms.DockStyle.Bottom)
				base.UpdateControlOriginalSize(control);
			else if(DockStyle == System.Windows.Forms.DockStyle.Fill && FloatDockSite != null) 
				control.SetOriginalWidth(FloatDockSite.Width);
		}		

		protected override VertContainerDockSite GetResizeVertSideContainer(BaseDockControl control)
		{
			// Returns itself whenever GetValidChild finds a child at the control's DockIndex;
			// unlike the horizontal site, there is no last-child test.
			if(control.ParentDockControl == this && GetValidChild(control.DockIndex) != null)
				return this;
			return base.GetResizeVertSideContainer(control);
		}

		protected override int BeginCoord { get { return ClientRect.Top; } }
		protected override int EndCoord { get { return ClientRect.Bottom; } }
		protected override int GetPosition(int index) { return GetChild(index).Top; }
		protected override void SetPosition(int index, int value) { GetChild(index).Top = value; }
		protected override int GetSize(int index) { return GetChild(index).Height; }
		protected override void SetSize(int index, int value) { GetChild(index).Size = new Size(ClientRect.Width, value); }
		protected override Rectangle GetChildBounds(int index, int position, int size)
			{ return new Rectangle(ClientRect.Left, position, ClientRect.Width, size); }

		protected override BaseResizeZone CreateSideContainerResizeZone(BaseDockControl control)
			{ return new VertContainerZone(control, ResizeZoneWidth); }

		protected override int GetOriginalSize(int index) { return GetChild(index).OriginalHeight; }
		protected override void SetOriginalSize(int index, int value) 
		{
			BaseDockControl childControl = GetChild(index);
			childControl.SetOriginalHeight(value);
			// A child of plain container type passes the same height on to each of its own
			// children.
			if(childControl.DockTypeID == DockType.Container)
			{
				for(int i = 0; i < childControl.ChildCount; i++)
					childControl.GetChild(i).SetOriginalHeight(value);
			}
		}
		protected override int GetContainerSize()
			{ 
			// Uses the client height once a handle exists and that height is positive, and falls
			// back to Height otherwise.
			if(IsHandleCreated)
			{
				if(ClientRect.Height > 0)
					return ClientRect.Height;
			}
			return Height;
		}
			
		protected override int GetMinSize(int index) { return GetChild(index).MinimizedHeight; }
		protected override int GetDimension(int width, int height) { return height; }

		public override DockStyle HeadDockStyle 
		{ 
			get { return DockStyle.Top; } 
		}

		public override DockStyle TailDockStyle 
		{
			get { return DockStyle.Bottom; }  
		}
		public override int DockTypeID
		{
			get { return DockType.VertContainer; }  
		}
		protected internal override DockElementInfo CreateElementInfo(DockSerializationInfo info)
		{
			return new VertContainerElementInfo(info, this); 
		}
	}

}
