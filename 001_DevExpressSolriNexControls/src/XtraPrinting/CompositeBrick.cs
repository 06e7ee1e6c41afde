using System.Collections;
using System.Drawing;
using DevExpress.SolriNex.Controls.XtraPrinting.Export;

namespace DevExpress.SolriNex.Controls.XtraPrinting {
	/// <summary>
	/// A brick made of inner bricks, each placed relative to its own top-left corner.
	/// </summary>
	public class CompositeBrick : BrickBase, IEnumerable {
		protected ArrayList innerBricks = new ArrayList();
		PointF innerOffset = PointF.Empty;
		protected PointF InnerOffset { get { return innerOffset; } set { innerOffset = value; } }
		internal ArrayList InnerBricks { get { return innerBricks; } }
		public BrickEnumerator GetEnumerator() {
			return new BrickEnumerator(this);
		}
		IEnumerator IEnumerable.GetEnumerator() {
			return GetEnumerator();
		}
		/// <summary>
		/// The rect of an inner brick when this one is drawn at rect.
		/// </summary>
		internal RectangleF GetInnerRect(BrickBase brick, RectangleF rect) {
			RectangleF r = brick.GetViewRectangle();
			r.Offset(rect.X + innerOffset.X, rect.Y + innerOffset.Y);
			return r;
		}
		public bool ContainsBrickOf(BrickModifier modifier) {
			BrickEnumerator en = GetEnumerator();
			while(en.MoveNext())
				if((en.Current.Modifier & modifier) > 0) return true;
			return false;
		}
		protected internal override void DrawInternal(IGraphics gr, RectangleF rect, RectangleF parentRect) {
			foreach(BrickBase brick in innerBricks)
				brick.DrawInternal(gr, GetInnerRect(brick, rect), rect);
		}
	}
	/// <summary>
	/// Bricks of a list shifted by an offset and cut at the brick's own rect.
	/// </summary>
	public class CompositeClipBrick : CompositeBrick {
		public CompositeClipBrick(RectangleF rect, BrickList innerBricks, float offsetX, float offsetY) {
			fRect = rect;
			this.innerBricks.AddRange(innerBricks);
			InnerOffset = new PointF(offsetX, offsetY);
		}
		protected internal override void DrawInternal(IGraphics gr, RectangleF rect, RectangleF parentRect) {
			GdiGraphics gdi = gr as GdiGraphics;
			if(gdi == null) {
				base.DrawInternal(gr, rect, parentRect);
				return;
			}
			Region clip = gdi.Graphics.Clip;
			gdi.Graphics.IntersectClip(rect);
			try {
				base.DrawInternal(gr, rect, parentRect);
			} finally {
				gdi.Graphics.Clip = clip;
			}
		}
	}
	/// <summary>
	/// Walks the bricks of a composite brick and of the composites inside it, with the bounds each
	/// has where the outer brick stands.
	/// </summary>
	public class BrickEnumerator : IEnumerator {
		ArrayList bricks = new ArrayList();
		ArrayList bounds = new ArrayList();
		int index = -1;
		public BrickEnumerator(CompositeBrick brick) {
			Add(brick, brick.Rect);
		}
		void Add(CompositeBrick composite, RectangleF rect) {
			foreach(BrickBase brick in composite.InnerBricks) {
				RectangleF r = composite.GetInnerRect(brick, rect);
				if(brick is CompositeBrick)
					Add((CompositeBrick)brick, r);
				else if(brick is Brick) {
					bricks.Add(brick);
					bounds.Add(r);
				}
			}
		}
		public bool MoveNext() {
			return ++index < bricks.Count;
		}
		public void Reset() {
			index = -1;
		}
		public Brick Current { get { return (Brick)bricks[index]; } }
		object IEnumerator.Current { get { return Current; } }
		public RectangleF GetCurrentBrickBounds() {
			return (RectangleF)bounds[index];
		}
	}
	/// <summary>
	/// Takes the place of detail in a document that has none, so its pages are kept.
	/// </summary>
	public class EmptyBrick : CustomBrick {
		public EmptyBrick() {
		}
	}
}
