using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.SolriNex.Controls.Utils.Paint;

namespace DevExpress.SolriNex.Controls.Utils.Drawing {
	[Flags]
	public enum ObjectState { Normal = 0, Hot = 1, Pressed = 2, Disabled = 4, Selected = 8 }
	/// <summary>
	/// The Graphics a paint pass draws on, with the paint helper.
	/// </summary>
	public class GraphicsCache : IDisposable {
		Graphics graphics;
		public GraphicsCache(Graphics g) {
			this.graphics = g;
		}
		public GraphicsCache(PaintEventArgs e) : this(e.Graphics) { }
		public Graphics Graphics { get { return graphics; } }
		public XPaint Paint { get { return XPaint.Graphics; } }
		public virtual void Dispose() {
			graphics = null;
		}
	}
	/// <summary>
	/// Lends a Graphics for measuring. AddGraphics(null) makes one of its own; calls nest, and the
	/// last ReleaseGraphics frees what was made here.
	/// </summary>
	public class GraphicsInfo {
		Graphics graphics;
		GraphicsCache cache;
		Bitmap bitmap;
		int count;
		public Graphics AddGraphics(Graphics g) {
			if(count ++ == 0) {
				if(g == null) {
					bitmap = new Bitmap(1, 1);
					g = Graphics.FromImage(bitmap);
				}
				graphics = g;
				cache = new GraphicsCache(g);
			}
			return graphics;
		}
		public void ReleaseGraphics() {
			if(count == 0 || -- count > 0) return;
			cache.Dispose();
			if(bitmap != null) {
				graphics.Dispose();
				bitmap.Dispose();
				bitmap = null;
			}
			graphics = null;
			cache = null;
		}
		public Graphics Graphics { get { return graphics; } }
		public GraphicsCache Cache { get { return cache; } }
	}
	public class GraphicsInfoArgs {
		GraphicsCache cache;
		Rectangle bounds;
		public GraphicsInfoArgs() : this(null, Rectangle.Empty) { }
		public GraphicsInfoArgs(GraphicsCache cache, Rectangle bounds) {
			this.cache = cache;
			this.bounds = bounds;
		}
		public GraphicsCache Cache { get { return cache; } set { cache = value; } }
		public Graphics Graphics { get { return cache == null ? null : cache.Graphics; } }
		public Rectangle Bounds { get { return bounds; } set { bounds = value; } }
	}
	public class ObjectInfoArgs : GraphicsInfoArgs {
		ObjectState state;
		public ObjectInfoArgs() { }
		public ObjectInfoArgs(GraphicsCache cache, Rectangle bounds, ObjectState state) : base(cache, bounds) {
			this.state = state;
		}
		public ObjectState State { get { return state; } set { state = value; } }
	}
	/// <summary>
	/// Draws one kind of element from its ObjectInfoArgs.
	/// </summary>
	public class ObjectPainter {
		public virtual Rectangle CalcObjectBounds(ObjectInfoArgs e) { return e.Bounds; }
		public virtual Rectangle CalcObjectMinBounds(ObjectInfoArgs e) { return Rectangle.Empty; }
		public virtual void DrawObject(ObjectInfoArgs e) { }
	}
	/// <summary>
	/// Measures a height for a given width (in-place editors).
	/// </summary>
	public interface IHeightAdaptable {
		int CalcHeight(GraphicsCache cache, int width);
	}
}
