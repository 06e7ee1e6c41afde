using System;
using System.Drawing;

namespace DevExpress.SolriNex.Controls.XtraPrinting {
	/// <summary>
	/// What a report area draws its bricks with. Rects are given in PageUnit and placed below what the
	/// area's part of the document already holds; each brick takes the current Modifier.
	/// </summary>
	public class BrickGraphics {
		static BrickStyle internalBrickStyle = new BrickStyle(BorderSide.All, 1f, Color.Black, Color.White, Color.Black,
			new Font("Tahoma", 8f), new BrickStringFormat(StringAlignment.Near, StringAlignment.Near));
		PrintingSystem ps;
		BrickModifier modifier = BrickModifier.None;
		GraphicsUnit pageUnit = GraphicsUnit.Pixel;
		Color pageBackColor = Color.White;
		public event EventHandler ModifierChanged;
		internal BrickGraphics(PrintingSystem ps) {
			this.ps = ps;
		}
		/// <summary>
		/// The style a visual brick starts with.
		/// </summary>
		public static BrickStyle InternalBrickStyle { get { return internalBrickStyle; } }
		public PrintingSystem PrintingSystem { get { return ps; } }
		public BrickModifier Modifier {
			get { return modifier; }
			set {
				modifier = value;
				if(ModifierChanged != null) ModifierChanged(this, EventArgs.Empty);
			}
		}
		public GraphicsUnit PageUnit {
			get { return pageUnit; }
			set { pageUnit = value; }
		}
		public float Dpi { get { return GraphicsDpi.UnitToDpi(pageUnit); } }
		public Color PageBackColor {
			get { return pageBackColor; }
			set { pageBackColor = value; }
		}
		/// <summary>
		/// Adds the brick at rect to the document; a caller's own IBrick is wrapped in a
		/// UserVisualBrick. Returns the brick added.
		/// </summary>
		public Brick DrawBrick(IBrick brick, RectangleF rect) {
			Brick res = brick as Brick;
			if(res == null) res = new UserVisualBrick(brick);
			res.SetModifier(modifier);
			res.Initialize(ps, rect);
			return AddBrick(res);
		}
		/// <summary>
		/// Adds a line from pt1 to pt2 of the given width, all in PageUnit.
		/// </summary>
		public LineBrick DrawLine(PointF pt1, PointF pt2, Color foreColor, float width) {
			LineBrick brick = new LineBrick(ps, ToDoc(pt1), ToDoc(pt2), GraphicsUnitConverter.Convert(width, Dpi, GraphicsDpi.Document));
			brick.SetModifier(modifier);
			brick.ForeColor = foreColor;
			AddBrick(brick);
			return brick;
		}
		PointF ToDoc(PointF pt) {
			return new PointF(GraphicsUnitConverter.Convert(pt.X, Dpi, GraphicsDpi.Document), GraphicsUnitConverter.Convert(pt.Y, Dpi, GraphicsDpi.Document));
		}
		Brick AddBrick(Brick brick) {
			brick.Offset(ps.Document.BaseOffset);
			ps.Document.AddBrick(brick);
			return brick;
		}
	}
}
