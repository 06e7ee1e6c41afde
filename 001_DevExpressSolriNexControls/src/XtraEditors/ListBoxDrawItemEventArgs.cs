/*
 * Carries the paint context for one list box item to a custom draw handler and reports back
 * whether that handler drew the item itself. Handled starts false. Style is the only other field a
 * handler can replace.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.SolriNex.Controls.Utils;

namespace DevExpress.SolriNex.Controls.XtraEditors {
	public class ListBoxDrawItemEventArgs : EventArgs {
		private bool handled;
		private object item;
		private ViewStyle style;
		private Graphics graphics;
		private int index;
		private Rectangle bounds;
		private DrawItemState state;
		public ListBoxDrawItemEventArgs(Graphics g, ViewStyle style, Rectangle bounds, object item, int index, DrawItemState state) : base() {
			handled = false;
			this.item = item;
			this.style = style;
			this.graphics = g;
			this.index = index;
			this.bounds = bounds;
			this.state = state;
		}
		public Graphics Graphics{get{ return graphics;}}
		public bool Handled{get{return handled;}set{handled = value;}}
		public object Item{get{ return item;}}
		public int Index{get{ return index;}}
		public Rectangle Bounds{get{ return bounds;}}
		public DrawItemState State{get{ return state;}}
		public ViewStyle Style{
			get{ return style;}
			set{ 
				// Null is ignored, so the default drawing that reads e.Style.Font and brushes
				// always has a style to use.
				if (value != null) style = value;
			}
		}
	}
}
