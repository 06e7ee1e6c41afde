/*
 * Rows form a tree in which each BaseRow owns a VGridRows of its children, and that collection's
 * parent is the row. VGridRows.Add records the collection in the row, and the row then finds its
 * parent, level and grid through it. Grid is found by walking up the parent collections to the top
 * collection, which holds the control. A row that was never added has a null Rows, so its Grid is
 * null and its Level is 0.
 */
using System;
using System.Collections;
using System.Drawing;
using DevExpress.SolriNex.Controls.XtraVerticalGrid.ViewInfo;

namespace DevExpress.SolriNex.Controls.XtraVerticalGrid.Rows {
	/// <summary>
	/// One grid row: its caption, header style and child rows. Rows holds the collection the row
	/// is in, whose parent is the parent row (null at the top).
	/// </summary>
	public class BaseRow {
		VGridRows rows, childRows;
		RowProperties properties;
		ViewStyleEx rowHeaderStyle;
		bool visible, expanded;
		public BaseRow(string caption) {
			properties = new RowProperties(caption);
			// Child collections get no grid of their own, so their Grid is taken through this row.
			childRows = new VGridRows(null, this);
			rowHeaderStyle = new ViewStyleEx("RowHeader");
			visible = expanded = true;
		}
		public VGridRows Rows { get { return rows; } }
		internal void SetRows(VGridRows rows) { this.rows = rows; }
		public VGridRows ChildRows { get { return childRows; } }
		public RowProperties Properties { get { return properties; } }
		public ViewStyleEx RowHeaderStyle { get { return rowHeaderStyle; } set { rowHeaderStyle = value; } }
		public VGridControl Grid { get { return rows == null ? null : rows.Grid; } }
		/// <summary>
		/// A row in the top collection, where parent is null, has level 0, its child has level 1
		/// and its grandchild has level 2.
		/// </summary>
		public int Level { get { return rows == null || rows.parent == null ? 0 : rows.parent.Level + 1; } }
		public bool HasChildren { get { return ChildRows.Count > 0; } }
		public bool Visible { get { return visible; } set { visible = value; } }
		public bool Expanded { get { return expanded; } set { expanded = value; } }
	}
	public class CategoryRow : BaseRow {
		public CategoryRow(string caption) : base(caption) {
			// The default "RowHeader" style is replaced by a new "Category" style. ViewCalcHelper
			// gives this style to the indents under a category.
			RowHeaderStyle = new ViewStyleEx("Category");
			RowHeaderStyle.BackColor = SystemColors.Control;
		}
	}
	public class RowProperties {
		string caption;
		public RowProperties(string caption) { this.caption = caption; }
		public string Caption { get { return caption; } set { caption = value; } }
	}
	/// <summary>
	/// The rows of the grid or the child rows of one row.
	/// </summary>
	public class VGridRows : CollectionBase {
		VGridControl grid;
		public BaseRow parent;
		public VGridRows(VGridControl grid, BaseRow parent) {
			this.grid = grid;
			this.parent = parent;
		}
		/// <summary>
		/// Only the top collection holds the grid. A child collection asks its parent row, which
		/// asks its own collection, and so on up to the top.
		/// </summary>
		public VGridControl Grid { get { return grid != null ? grid : (parent == null ? null : parent.Grid); } }
		public BaseRow this[int index] { get { return (BaseRow)List[index]; } }
		public BaseRow Add(BaseRow row) {
			// SetRows is called before listing the row, so that Grid and Level work for the row
			// once it is in the list.
			row.SetRows(this);
			List.Add(row);
			return row;
		}
		/// <summary>
		/// Counts only this collection's own visible rows, not the rows in their child collections.
		/// </summary>
		public int VisibleRowsCount {
			get {
				int count = 0;
				foreach(BaseRow row in List)
					if(row.Visible) count++;
				return count;
			}
		}
	}
}
