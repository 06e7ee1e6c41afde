/*
 * Draws pieces of a printed tree list. TreePainter turns a list of RowIndentItem values into
 * connector lines, one cell per value, moving right each time, and it also draws expand/collapse
 * buttons. TL_TextBrick fills a cell, writes its text, then adds horizontal and/or vertical border
 * lines chosen by print flags. DrawIndents keeps the Graphics in a field for its private helpers
 * and clears it when done, so those helpers work only during that call.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Collections;
using DevExpress.SolriNex.Controls.Utils;
using DevExpress.SolriNex.Controls.XtraPrinting;

namespace DevExpress.SolriNex.Controls.XtraTreeList.Printing {
	internal class TreePainter {
		Graphics g;
		internal ViewStyle ButtonStyle;
		internal TreePainter() {
			this.g = null;
			this.ButtonStyle = null;
		}

		/// <summary>
		/// indentItem is a struct passed by value, so moving X here never changes the caller's
		/// rectangle. Example: width 16, X starting at 0, three items are drawn at X 0, 16 and 32.
		/// </summary>
		internal void DrawIndents(Graphics g, ArrayList indents, RectangleF indentItem, Brush brush) {
			this.g = g;
			foreach(RowIndentItem indent in indents) {
				switch(indent) {
					case RowIndentItem.FirstRoot:
						DrawFirstRootIndentItem(indentItem, brush);
						break;
					case RowIndentItem.Root:
						DrawRootIndentItem(indentItem, brush);
						break;
					case RowIndentItem.LastRoot:
						DrawLastRootIndentItem(indentItem, brush);
						break;
					case RowIndentItem.Parent:
						DrawParentIndentItem(indentItem, brush);
						break;
					case RowIndentItem.Single:
						DrawSingleIndentItem(indentItem, brush);
						break;
					case RowIndentItem.NextChild:
						DrawNextChildIndentItem(indentItem, brush);
						break;
					case RowIndentItem.LastChild:
						DrawLastChildIndentItem(indentItem, brush);
						break;
					case	RowIndentItem.None: break;
				}
				// The step happens for None too, so an empty slot still takes up one cell.
				indentItem.X += indentItem.Width;
			}
			this.g = null;
		}
		/// <summary>
		/// Every helper puts the vertical line at Left + (Width-1)/2; width 9 gives 4. This item
		/// draws a stub from there to the right edge and a line from the middle down to the bottom.
		/// </summary>
		private void DrawFirstRootIndentItem(RectangleF indentItem, Brush foreBrush) {
			g.FillRectangle(foreBrush, new RectangleF(indentItem.Left + (indentItem.Width-1)/2,
				indentItem.Top + (indentItem.Height-1)/2, indentItem.Width/2, 1));
			g.FillRectangle(foreBrush, new RectangleF(indentItem.Left + (indentItem.Width-1)/2,
				indentItem.Top + (indentItem.Height-1)/2, 1, indentItem.Height/2 + 1));
		}
		private void DrawRootIndentItem(RectangleF indentItem, Brush foreBrush) {
			g.FillRectangle(foreBrush, new RectangleF(indentItem.Left + (indentItem.Width -1) / 2,
				indentItem.Top, 1, indentItem.Height));
		}
		private void DrawLastRootIndentItem(RectangleF indentItem, Brush foreBrush) {
			g.FillRectangle(foreBrush, new RectangleF(indentItem.Left + (indentItem.Width-1)/2,
				indentItem.Top + (indentItem.Height-1)/2, indentItem.Width/2, 1f));
		}
		/// <summary>
		/// A full-width horizontal line plus a line from the middle downward, which joins the node
		/// to its first child below.
		/// </summary>
		private void DrawParentIndentItem(RectangleF indentItem, Brush foreBrush) {
			DrawSingleIndentItem(indentItem, foreBrush);
			g.FillRectangle(foreBrush, new RectangleF(indentItem.Left + (indentItem.Width-1)/2,
				indentItem.Top + (indentItem.Height-1)/2, 1f, indentItem.Height/2 + 1));
		}
		private void DrawSingleIndentItem(RectangleF indentItem, Brush foreBrush) {
			g.FillRectangle(foreBrush, new RectangleF(indentItem.Left, 
				indentItem.Top + (indentItem.Height-1)/2f, indentItem.Width, 1f));
		}
		/// <summary>
		/// A full-height vertical line with a stub to the right, for a child that has siblings
		/// after it.
		/// </summary>
		private void DrawNextChildIndentItem(RectangleF indentItem, Brush foreBrush) {
			DrawRootIndentItem(indentItem, foreBrush);
			g.FillRectangle(foreBrush, new RectangleF(indentItem.Left + (indentItem.Width-1)/2,
				indentItem.Top + (indentItem.Height-1)/2, indentItem.Width/2, 1));
		}
		/// <summary>
		/// An L shape, a line from the top to the middle and then a stub to the right, so nothing
		/// runs below the last child.
		/// </summary>
		private void DrawLastChildIndentItem(RectangleF indentItem, Brush foreBrush) {
			g.FillRectangle(foreBrush, new RectangleF(indentItem.Left + (indentItem.Width-1)/2,
				indentItem.Top, 1, indentItem.Height/2));
			g.FillRectangle(foreBrush, new RectangleF(indentItem.Left + (indentItem.Width-1)/2,
				indentItem.Top + (indentItem.Height-1)/2, indentItem.Width/2, 1));
		}

		/// <summary>
		/// ButtonStyle must be set before this is called. One and two pixels are converted to the
		/// page unit, so stroke and margin keep the same size in any unit.
		/// </summary>
		internal void DrawButton(Graphics gr, bool buttonExpanded, RectangleF rf) {
			if(gr == null) return;
			float lineWidth = GraphicsUnitConverter.Convert(1, GraphicsUnit.Pixel, gr.PageUnit);
			float offset = GraphicsUnitConverter.Convert(2, GraphicsUnit.Pixel, gr.PageUnit);
			gr.FillRectangle(ButtonStyle.BackBrush, rf);
			gr.DrawRectangle(ButtonStyle.ForePen, rf.Left, rf.Top, rf.Width, rf.Height);
			gr.FillRectangle(ButtonStyle.ForeBrush, new RectangleF(rf.Left + offset,
				rf.Top + (rf.Height - lineWidth)/2, rf.Width-2*offset, lineWidth));
			// The minus bar is always drawn. The vertical bar is added only when the node is
			// collapsed, turning it into a plus.
			if(!buttonExpanded)
				gr.FillRectangle(ButtonStyle.ForeBrush, new RectangleF(rf.Left + (rf.Width - lineWidth)/2,
					rf.Top + offset, lineWidth, rf.Height-2*offset));

		}

	}

	internal class TL_TextBrick : DummyBrick {
		protected ViewStyle style;
		protected bool drawHorz, drawVert;
		protected string text;
		protected Pen linePen;
		internal TL_TextBrick(ViewStyle style, PrintOptionsFlags flags, string text, Pen linePen) {
			this.style = style;
			this.drawHorz = ((flags & PrintOptionsFlags.PrintHorzLines) != 0);
			this.drawVert = ((flags & PrintOptionsFlags.PrintVertLines) != 0);
			this.text = text;
			this.linePen = linePen;
		}
		/// <summary>
		/// Text is drawn first so the border lines land on top of the filled background.
		/// </summary>
		protected override void DrawBrick(Graphics g, Rectangle r) {
			DrawText(g, r);
			DrawBorder(g, r);
		}
		/// <summary>
		/// The fill covers all of r, but the text is inset 2 horizontally and 1 vertically so it
		/// stays clear of the border lines.
		/// </summary>
		protected virtual void DrawText(Graphics g, Rectangle r) {
			g.FillRectangle(this.style.BackBrush, r);
			g.DrawString(text, this.style.Font, this.style.ForeBrush, 
				Rectangle.Inflate(r, -2, -1), this.style.StrFormat);
		}
		protected virtual void DrawBorder(Graphics g, Rectangle r) {
			if(drawHorz) {
				g.DrawLine(this.linePen, r.Location, new Point(r.Right, r.Top));
				g.DrawLine(this.linePen, new Point(r.Left, r.Bottom), new Point(r.Right, r.Bottom));
			}
			if(drawVert) {
				g.DrawLine(this.linePen, r.Location, new Point(r.Left, r.Bottom));
				g.DrawLine(this.linePen, new Point(r.Right, r.Top), new Point(r.Right, r.Bottom));
			}
		}	
	}
	/// <summary>
	/// Always sets both line flags, so all four edges are drawn.
	/// </summary>
	internal class BorderTextBrick : TL_TextBrick {
		internal BorderTextBrick(ViewStyle style, string text, Pen linePen) : 
			base(style, PrintOptionsFlags.PrintHorzLines | PrintOptionsFlags.PrintVertLines, 
			text, linePen) {}
	}
}
