/*
 * Draws a LookUpEdit's filtered rows under a one-row header and lets keys, the wheel and the mouse
 * choose one. selectedRow and topRow index the rows of Properties.Filter, not data records.
 * SelectedRecord maps the chosen row to a record through the filter, and ResultValue reads that
 * record's ValueMember for the owner to take on close. ShowPopupForm sets selectedRow from the
 * editor's value, and OnFilterChanged resets both indexes. Painting and hit tests share RowsRect,
 * which is the content below the header.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.SolriNex.Controls.Utils;
using DevExpress.SolriNex.Controls.XtraEditors.Controls;
using DevExpress.SolriNex.Controls.XtraEditors.Repository;

namespace DevExpress.SolriNex.Controls.XtraEditors.Popup {
	/// <summary>
	/// The rows of a LookUpEdit under a header of column captions, DropDownRows of them at a time,
	/// through the item's Filter. It opens on the editor's row; the mouse tracks the row under it
	/// and a click chooses it; Up, Down, PageUp and PageDown move the chosen row and Enter takes it.
	/// </summary>
	[ToolboxItem(false)]
	public class PopupLookUpEditForm : PopupBaseSizeableForm {
		int selectedRow, topRow;
		public PopupLookUpEditForm(LookUpEdit ownerEdit) : base(ownerEdit) {
			selectedRow = -1;
		}
		public new LookUpEdit OwnerEdit { get { return base.OwnerEdit as LookUpEdit; } }
		public new RepositoryItemLookUpEdit Properties { get { return OwnerEdit.Properties; } }
		/// <summary>
		/// The record of the chosen row; -1 without one.
		/// </summary>
		public int SelectedRecord { get { return selectedRow < 0 || selectedRow >= RowCount ? -1 : Properties.Filter.GetRecordIndex(selectedRow); } }
		/// <summary>
		/// With no chosen row this returns the editor's current EditValue, so closing without
		/// picking a row leaves the value as it was.
		/// </summary>
		public override object ResultValue {
			get { return SelectedRecord < 0 ? OwnerEdit.EditValue : Properties.DataAdapter.GetValueAtIndex(Properties.ValueMember, SelectedRecord); }
		}
		int RowCount { get { return Properties.Filter.RowCount; } }
		int RowHeight { get { return Font.Height + 4; } }
		/// <summary>
		/// The visible columns; the DisplayMember alone when none is given.
		/// </summary>
		public LookUpColumnInfo[] GetColumns() {
			ArrayList list = new ArrayList();
			foreach(LookUpColumnInfo column in Properties.Columns)
				if(column.Visible) list.Add(column);
			if(list.Count == 0) list.Add(new LookUpColumnInfo(Properties.DisplayMember, 100));
			return (LookUpColumnInfo[])list.ToArray(typeof(LookUpColumnInfo));
		}
		protected override Size MinContentSize {
			get {
				int width = 0;
				foreach(LookUpColumnInfo column in GetColumns()) width += column.Width;
				// The height holds one row more than the data rows, for the header. Example:
				// DropDownRows 7, three items and a font height of 13 give RowHeight 17 and a
				// height of 17 × (3 + 1) = 68. With no items, one empty row is still reserved. The
				// count comes from the adapter's ItemCount, not the filtered RowCount.
				return new Size(width, RowHeight * (Math.Min(Properties.DropDownRows, Math.Max(1, Properties.DataAdapter.ItemCount)) + 1));
			}
		}
		public override void ShowPopupForm() {
			int record = Properties.DataAdapter.FindValueIndex(Properties.ValueMember, OwnerEdit.EditValue);
			selectedRow = -1;
			// The loop does not stop at a match, so the last filter row holding the record wins.
			// selectedRow stays -1 when no filter row maps to that record.
			for(int i = 0; i < RowCount; i ++)
				if(Properties.Filter.GetRecordIndex(i) == record) selectedRow = i;
			topRow = 0;
			base.ShowPopupForm();
			MakeVisible();
		}
		/// <summary>
		/// A new filter chooses its first row.
		/// </summary>
		public void OnFilterChanged() {
			selectedRow = RowCount > 0 ? 0 : -1;
			topRow = 0;
			Invalidate();
		}
		Rectangle RowsRect {
			get {
				Rectangle r = ViewInfo.ContentRect;
				return new Rectangle(r.X, r.Y + RowHeight, r.Width, Math.Max(0, r.Height - RowHeight));
			}
		}
		int VisibleRows { get { return Math.Max(1, RowsRect.Height / RowHeight); } }
		void MakeVisible() {
			if(selectedRow < 0) return;
			if(selectedRow < topRow) topRow = selectedRow;
			// Example: topRow 0, VisibleRows 8 and selectedRow 10 set topRow to 10 − 8 + 1 = 3,
			// which makes the chosen row the last one shown.
			if(selectedRow >= topRow + VisibleRows) topRow = selectedRow - VisibleRows + 1;
		}
		/// <summary>
		/// The row under the point; -1 on none.
		/// </summary>
		public int GetRowAt(Point p) {
			if(!RowsRect.Contains(p)) return -1;
			// Example: RowsRect.Y 20, RowHeight 17, topRow 5 and p.Y 60 give (60 − 20) / 17 = 2,
			// so the row is 7. Points in the blank space below the last row return -1.
			int row = topRow + (p.Y - RowsRect.Y) / RowHeight;
			return row < RowCount ? row : -1;
		}
		public Rectangle GetRowBounds(int row) {
			return new Rectangle(RowsRect.X, RowsRect.Y + (row - topRow) * RowHeight, RowsRect.Width, RowHeight);
		}
		public override void ProcessKeyDown(KeyEventArgs e) {
			int row = selectedRow;
			switch(e.KeyCode) {
				case Keys.Up: row --; break;
				case Keys.Down: row ++; break;
				case Keys.PageUp: row -= VisibleRows; break;
				case Keys.PageDown: row += VisibleRows; break;
				default: return;
			}
			// The result is clamped to the first and last row. PageDown from row 2, with 8 visible
			// rows and 6 rows in all, lands on 5. With no rows the clamp gives 0, which
			// SelectedRecord still reports as -1 because it checks against RowCount.
			selectedRow = Math.Max(0, Math.Min(RowCount - 1, row));
			MakeVisible();
			Invalidate();
			e.Handled = true;
		}
		protected override void OnMouseMove(MouseEventArgs e) {
			base.OnMouseMove(e);
			int row = GetRowAt(e.Location);
			// While the mouse is captured with a button down, hovering does not move the choice.
			if(row < 0 || row == selectedRow || Capture && e.Button != MouseButtons.None) return;
			selectedRow = row;
			Invalidate();
		}
		protected override void OnMouseWheel(MouseEventArgs e) {
			base.OnMouseWheel(e);
			// Each wheel event scrolls one row by the sign of the delta, whatever its size; a
			// negative delta scrolls down. topRow stays between 0 and RowCount − VisibleRows. When
			// fewer rows exist than fit, that upper bound is negative and Max keeps topRow at 0.
			topRow = Math.Max(0, Math.Min(RowCount - VisibleRows, topRow - Math.Sign(e.Delta)));
			Invalidate();
		}
		protected override void OnMouseUp(MouseEventArgs e) {
			base.OnMouseUp(e);
			int row = GetRowAt(e.Location);
			if(e.Button != MouseButtons.Left || row < 0) return;
			selectedRow = row;
			// This is a Normal close, so the owner takes ResultValue from the row just set.
			OwnerEdit.ClosePopup();
		}
		protected override void OnPaint(PaintEventArgs e) {
			base.OnPaint(e);
			Graphics g = e.Graphics;
			LookUpColumnInfo[] columns = GetColumns();
			ViewStyle style = Properties.Style;
			Rectangle content = ViewInfo.ContentRect;
			g.FillRectangle(SystemBrushes.Control, content.X, content.Y, content.Width, RowHeight);
			using(Brush back = new SolidBrush(style.BackColor)) g.FillRectangle(back, RowsRect);
			for(int row = topRow; row < RowCount && row < topRow + VisibleRows; row ++) {
				Rectangle r = GetRowBounds(row);
				if(row == selectedRow) g.FillRectangle(SystemBrushes.Highlight, r);
				DrawCells(g, columns, r, row == selectedRow ? SystemColors.HighlightText : style.ForeColor, Properties.Filter.GetRecordIndex(row));
			}
			DrawCells(g, columns, new Rectangle(content.X, content.Y, content.Width, RowHeight), SystemColors.ControlText, -1);
		}
		/// <summary>
		/// The captions for record -1, else the record's cells.
		/// </summary>
		void DrawCells(Graphics g, LookUpColumnInfo[] columns, Rectangle r, Color fore, int record) {
			int x = r.X;
			using(Brush brush = new SolidBrush(fore))
				for(int i = 0; i < columns.Length; i ++) {
					// The last column takes whatever width is left up to the right edge, which can
					// be wider or narrower than its own Width.
					int width = i == columns.Length - 1 ? r.Right - x : columns[i].Width;
					string text = record < 0 ? (columns[i].Caption.Length > 0 ? columns[i].Caption : columns[i].FieldName) : Properties.DataAdapter.GetCellString(columns[i], record);
					StringFormat sf = new StringFormat(StringFormatFlags.NoWrap);
					sf.LineAlignment = StringAlignment.Center;
					sf.Alignment = columns[i].Alignment == HorzAlignment.Far ? StringAlignment.Far : columns[i].Alignment == HorzAlignment.Center ? StringAlignment.Center : StringAlignment.Near;
					sf.Trimming = StringTrimming.EllipsisCharacter;
					g.DrawString(text, Font, brush, new Rectangle(x + 2, r.Y, width - 4, r.Height), sf);
					x += width;
				}
		}
	}
}
