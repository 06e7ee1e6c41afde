using System;
using System.Collections;
using System.Drawing;

namespace DevExpress.SolriNex.Controls.XtraPrinting {
	/// <summary>
	/// Bricks of one part of a document, with the bounds they cover and the offset at which the
	/// next drawn brick is placed.
	/// </summary>
	public class BrickList : CollectionBase, IDisposable {
		RectangleF bounds;
		bool boundsValid;
		PointF baseOffset = PointF.Empty;
		public Brick this[int index] { get { return (Brick)List[index]; } }
		public int Add(Brick brick) {
			return List.Add(brick);
		}
		public void Remove(Brick brick) {
			if(List.Contains(brick)) List.Remove(brick);
		}
		public void Dispose() {
			foreach(Brick brick in this) brick.Dispose();
			Clear();
		}
		protected override void OnInsertComplete(int index, object value) {
			InvalidateBounds();
		}
		protected override void OnRemoveComplete(int index, object value) {
			InvalidateBounds();
		}
		protected override void OnClearComplete() {
			InvalidateBounds();
			baseOffset = PointF.Empty;
		}
		public void InvalidateBounds() {
			boundsValid = false;
		}
		public RectangleF Bounds {
			get {
				if(!boundsValid) {
					bounds = GetBounds();
					boundsValid = true;
				}
				return bounds;
			}
		}
		/// <summary>
		/// The union of the bricks' rects; empty for no bricks.
		/// </summary>
		protected virtual RectangleF GetBounds() {
			RectangleF res = RectangleF.Empty;
			for(int i = 0; i < Count; i++)
				res = i == 0 ? this[i].Rect : RectangleF.Union(res, this[i].Rect);
			return res;
		}
		public float Top { get { return Bounds.Top; } }
		public float Bottom { get { return Bounds.Bottom; } }
		public float Width { get { return Bounds.Width; } }
		public float Height { get { return Bounds.Height; } }
		public SizeF Size { get { return Bounds.Size; } }
		public PointF BaseOffset {
			get { return baseOffset; }
			set { baseOffset = value; }
		}
		/// <summary>
		/// The next area starts below what the list holds.
		/// </summary>
		public void UpdateBaseOffset() {
			baseOffset = new PointF(0, Count == 0 ? 0 : Bottom);
		}
		public PointF GetOffset() {
			return baseOffset;
		}
		public bool ContainsSpecificBrick(BrickModifier modifier) {
			foreach(Brick brick in this)
				if((brick.Modifier & modifier) > 0) return true;
			return false;
		}
	}
}
