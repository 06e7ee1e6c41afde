/*
 * Tracks nested subreport areas in a flat list while bricks are laid out, so that detail header
 * and footer bricks can be found again for a vertical position. AddSubrep opens an area whose
 * Parent is the current one, and CloseCurrentSubrep steps back to that parent. ProcessBrick passes
 * each brick only to the current area, which grows its bounds. GetDetailHead and GetDetailFoot
 * later find the area covering a rectangle's top or bottom edge. The largest header and footer
 * heights are computed on first read and kept until Clear.
 */
using System;
using System.Collections;
using System.Drawing;
using DevExpress.SolriNex.Controls.XtraPrinting;

namespace DevExpress.SolriNex.Controls.XtraPrinting.Native {
	public class SubrepList : ArrayList {
		/// <summary>
		/// One subreport region: its bounding rectangle, its detail header and footer bricks, and
		/// the offset it was opened with.
		/// </summary>
		class SubrepArea {
			RectangleF rect = RectangleF.Empty;
			SubrepArea parent;
			BrickList headBricks = new BrickList();
			BrickList footBricks = new BrickList();
			PointF offset = PointF.Empty;

			public PointF Offset { get { return offset; } }
			public BrickList HeadBricks { get { return headBricks; } }
			public BrickList FootBricks { get { return footBricks; } }
			public float HeadHeight { get { return headBricks.Height; } }
			public float HeadTop { get { return headBricks.Top; } }
			public float FootHeight { get { return footBricks.Height; } }
			public float FootBottom { get { return footBricks.Bottom; } }
			public RectangleF Rect { 
				get { return rect; }
				set { rect = value; }
			}
			public SubrepArea Parent {
				get { return parent; }
				set { parent = value; }
			}
			public bool ContainsFootBricks { get { return footBricks.Count > 0; } }
			public bool ContainsHeadBricks { get { return headBricks.Count > 0; } }

			public SubrepArea(PointF offset) {
				this.offset = offset;
			}
			/// <summary>
			/// Detail header and footer bricks are stored and also widen Rect through Add; every
			/// other brick only widens Rect.
			/// </summary>
			public void ProcessBrick(Brick brick) {
				if(Brick.IsDetailHFBrick(brick))
					Add(brick);
				else
					UnionRect(brick.Rect);
			}
			private void UnionRect(RectangleF r) {
				// An empty rect is replaced rather than unioned, since a union with an empty
				// rectangle at the origin would stretch the bounds to (0,0).
				rect = rect.IsEmpty? r: RectangleF.Union(rect, r);
			}
			public bool Contains(float y) {
				// Half-open range: a y equal to Bottom belongs to whatever lies below, not to this
				// area.
				return y >= rect.Top && y < rect.Bottom;
			}
			public void Clear() {
				headBricks.Clear();
				footBricks.Clear();
			}
			private int Add(Brick brick) {
				UnionRect(brick.Rect);
				switch(brick.Modifier) {
					case BrickModifier.DetailHeader:
						return headBricks.Add(brick);
					case BrickModifier.DetailFooter:
						return footBricks.Add(brick);
				}
				// Reached for a modifier that is neither detail header nor footer; that brick then
				// only counts toward Rect.
				return -1;
			}
			public void ClearVertOffset() {
				// The Y offset is zeroed only after the area has received a brick; an area with no
				// bricks keeps its Y offset.
				if(!rect.IsEmpty)
					offset.Y = 0;
			}
		}

		/// <summary>
		/// -1 means not yet computed. A computed value starts from 0, so it is never negative and
		/// stays cached until Clear.
		/// </summary>
		float maxHeadHeight = -1;
		float maxFootHeight = -1;
		SubrepArea current;

		public PointF CurrentOffset { get { return current == null? PointF.Empty: current.Offset; } }
		public float MaxHeadHeight {
			get {
				return maxHeadHeight < 0 ? maxHeadHeight = GetMaxHeadHeight(): maxHeadHeight;
			}
		}
		public float MaxFootHeight {
			get {
				return maxFootHeight < 0 ? maxFootHeight = GetMaxFootHeight(): maxFootHeight;
			}
		}

		public void ProcessBrick(Brick brick) {
			if(current != null)
				current.ProcessBrick(brick);
		}
		
		public override void Clear() {
			foreach(SubrepArea area in this) {
				area.Clear();
			}
			base.Clear ();
			current = null;
			maxHeadHeight = -1;
			maxFootHeight = -1;
		}
		public void ClearCurrentOffset() {
			if(current != null)
				current.ClearVertOffset();
		}
		/// <summary>
		/// The first area gets a null parent. Each later area records the area that was current
		/// when it was opened.
		/// </summary>
		public void AddSubrep(PointF offset) {
			SubrepArea area = new SubrepArea(offset);
			Add(area);
			area.Parent = current;
			current = area;
		}
		public void CloseCurrentSubrep() {
			// The outermost area is never closed, so once an area exists current becomes null
			// again only on Clear.
			if(current != null && current.Parent != null)
				current = current.Parent;
		}
		public BrickList GetDetailHead(RectangleF r) {
			SubrepArea area = GetSubrepArea(r.Top);
			// Headers are returned only when they start above r.Top, meaning r lies below the
			// header of its area; otherwise null.
			return area != null && area.ContainsHeadBricks && area.HeadTop < r.Top? area.HeadBricks: null;
		}
		public BrickList GetDetailFoot(RectangleF r) {
			SubrepArea area = GetSubrepArea(r.Bottom);
			// Footers are returned only when they end below r.Bottom, meaning r lies above the
			// footer of its area; otherwise null.
			return area != null && area.ContainsFootBricks && area.FootBottom > r.Bottom? area.FootBricks: null;
		}
		/// <summary>
		/// All areas are scanned and the last match is kept, so an inner area added after its outer
		/// one wins. For example, with outer 0–500 and inner 100–200, y = 150 gives the inner area.
		/// </summary>
		private SubrepArea GetSubrepArea(float y) {
			SubrepArea result = null;
			foreach(SubrepArea area in this) {
				if(area.Contains(y))
					result = area;
			}
			return result;
		}
		protected float GetMaxFootHeight() {
			// The result is 0 when the list is empty or no area has footer bricks.
			float height = 0;
			foreach(SubrepArea area in this) {
				height = Math.Max(area.FootHeight, height);
			}
			return height;
		}
		protected float GetMaxHeadHeight() {
			float height = 0;
			foreach(SubrepArea area in this) {
				height = Math.Max(area.HeadHeight, height);
			}
			return height;
		}
	}
}
