using System;
using System.Collections;
using System.Drawing;

namespace DevExpress.SolriNex.Controls.XtraBars.Helpers.Docking {
	/// <summary>
	/// One row of a dock control: the objects side by side along the form's edge, and the row's rectangle in the
	/// dock control.
	/// </summary>
	public class DockRow {
		ArrayList objects = new ArrayList();
		Rectangle rowRect = Rectangle.Empty;
		public int ObjectCount { get { return objects.Count; } }
		public object this[int index] { get { return objects[index]; } }
		public int IndexOf(object obj) { return objects.IndexOf(obj); }
		public void Insert(int index, object obj) { objects.Insert(index, obj); }
		public void Remove(object obj) { objects.Remove(obj); }
		public void Replace(object oldObject, object newObject) {
			int index = IndexOf(oldObject);
			if(index != -1) objects[index] = newObject;
		}
		public Rectangle RowRect { get { return rowRect; } set { rowRect = value; } }
	}
}
