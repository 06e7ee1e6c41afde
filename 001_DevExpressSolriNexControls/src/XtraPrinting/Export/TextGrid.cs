using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Text;

namespace DevExpress.SolriNex.Controls.XtraPrinting.Export {
	/// <summary>
	/// The text of a document laid out in rows and columns for the text, CSV, XLS and RTF exports:
	/// each brick's text view (GetTextView) goes to the row of its top edge and the column of its
	/// left edge, bricks at the same height (within a pixel) share a row, a view of several rows
	/// takes as many lines, and the pages follow one another.
	/// </summary>
	internal class TextGrid {
		class Item {
			public int Page;
			public float Top, Left;
			public TextLayoutTable View;
		}
		ArrayList lines = new ArrayList();
		ArrayList linePages = new ArrayList();
		int columnCount;
		/// <summary>
		/// Each line is a string array of ColumnCount cells; a cell with no text is null.
		/// </summary>
		public IList Lines { get { return lines; } }
		public int ColumnCount { get { return columnCount; } }
		public int GetPageOfLine(int line) { return (int)linePages[line]; }

		public TextGrid(Document document) {
			ArrayList items = new ArrayList();
			for(int i = 0; i < document.PageCount; i++) {
				BrickEnumerator en = document.Pages[i].GetEnumerator();
				while(en.MoveNext()) {
					if(en.Current == null) continue;
					TextLayoutTable view = en.Current.GetTextView();
					if(view == null || view.RowCount == 0) continue;
					RectangleF bounds = en.GetCurrentBrickBounds();
					Item item = new Item();
					item.Page = i;
					item.Top = bounds.Top;
					item.Left = bounds.Left;
					item.View = view;
					items.Add(item);
				}
			}
			float tolerance = GraphicsUnitConverter.PixelToDoc(1f);
			float[] lefts = GetEdges(items, tolerance);
			foreach(Item item in items)
				for(int r = 0; r < item.View.RowCount; r++)
					columnCount = Math.Max(columnCount, IndexOf(lefts, item.Left, tolerance) + item.View[r].Length);
			items.Sort(new ItemComparer());
			int start = 0;
			while(start < items.Count) {
				Item first = (Item)items[start];
				int end = start, height = 0;
				for(; end < items.Count && ((Item)items[end]).Page == first.Page && ((Item)items[end]).Top - first.Top < tolerance; end++)
					height = Math.Max(height, ((Item)items[end]).View.RowCount);
				for(int r = 0; r < height; r++) {
					string[] line = new string[columnCount];
					for(int i = start; i < end; i++) {
						Item item = (Item)items[i];
						if(r >= item.View.RowCount) continue;
						string[] cells = item.View[r];
						int column = IndexOf(lefts, item.Left, tolerance);
						// A view's leading empty cells (a tree node's level) indent it from the columns to its left.
						for(int c = 0; c < cells.Length - 1 && cells[c] == string.Empty && column > 0; c++) column--;
						for(int c = 0; c < cells.Length; c++)
							line[column + c] = line[column + c] == null ? cells[c] : line[column + c] + " " + cells[c];
					}
					lines.Add(line);
					linePages.Add(first.Page);
				}
				start = end;
			}
		}
		class ItemComparer : IComparer {
			int IComparer.Compare(object x, object y) {
				Item a = (Item)x, b = (Item)y;
				if(a.Page != b.Page) return a.Page.CompareTo(b.Page);
				if(a.Top != b.Top) return a.Top.CompareTo(b.Top);
				return a.Left.CompareTo(b.Left);
			}
		}
		/// <summary>
		/// The distinct left edges, in order, edges closer than the tolerance counted as one.
		/// </summary>
		static float[] GetEdges(ArrayList items, float tolerance) {
			ArrayList values = new ArrayList();
			foreach(Item item in items) values.Add(item.Left);
			values.Sort();
			ArrayList edges = new ArrayList();
			foreach(float value in values)
				if(edges.Count == 0 || value - (float)edges[edges.Count - 1] >= tolerance) edges.Add(value);
			return (float[])edges.ToArray(typeof(float));
		}
		static int IndexOf(float[] edges, float value, float tolerance) {
			for(int i = edges.Length - 1; i >= 0; i--)
				if(value - edges[i] > -tolerance) return i;
			return 0;
		}
		/// <summary>
		/// Writes each line with its cells joined by the separator, empty cells at the end of a line
		/// dropped; with quote, a cell that holds the separator, a quote or a line break is quoted
		/// as CSV does.
		/// </summary>
		public void WriteText(string fileName, string separator, bool quote) {
			using(StreamWriter writer = new StreamWriter(fileName, false, Encoding.UTF8)) {
				foreach(string[] line in lines) {
					int count = line.Length;
					while(count > 0 && line[count - 1] == null) count--;
					for(int c = 0; c < count; c++) {
						if(c > 0) writer.Write(separator);
						string cell = line[c] == null ? string.Empty : line[c];
						if(quote && (cell.IndexOf(separator) >= 0 || cell.IndexOfAny(new char[] { '"', '\r', '\n' }) >= 0))
							cell = "\"" + cell.Replace("\"", "\"\"") + "\"";
						writer.Write(cell);
					}
					writer.WriteLine();
				}
			}
		}
	}
}
