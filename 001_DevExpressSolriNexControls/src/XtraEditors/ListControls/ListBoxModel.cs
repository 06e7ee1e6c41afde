using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.SolriNex.Controls.XtraEditors.ViewInfo;

namespace DevExpress.SolriNex.Controls.XtraEditors.ListControls {
	/// <summary>
	/// The rows of a list box: ItemHeight each from TopIndex down, beside a vertical scroll bar
	/// that shows when they do not all fit.
	/// </summary>
	public class ListBoxModel {
		BaseListBoxControl owner;
		VScrollBar scrollBar;
		public ListBoxModel(BaseListBoxControl owner) {
			this.owner = owner;
			scrollBar = new VScrollBar();
			scrollBar.Visible = false;
			scrollBar.SmallChange = 1;
			scrollBar.ValueChanged += new EventHandler(OnScroll);
			owner.Controls.Add(scrollBar);
		}
		public int TopIndex { get { return owner.TopIndex; } }
		public int SelectedIndex { get { return owner.SelectedIndex; } }
		public bool IsRightToLeft { get { return owner.RightToLeft == RightToLeft.Yes; } }
		public int VisibleCount(Rectangle content) { return Math.Max(1, content.Height / Math.Max(1, owner.ItemHeight)); }
		bool NeedScrollBar(Rectangle client) { return owner.ItemCount * owner.ItemHeight > client.Height; }
		public Rectangle GetContentRect(Rectangle client) {
			if(NeedScrollBar(client)) client.Width -= SystemInformation.VerticalScrollBarWidth;
			if(IsRightToLeft && NeedScrollBar(client)) client.X += SystemInformation.VerticalScrollBarWidth;
			return client;
		}
		public void CalcScrollBarVisibility(Rectangle client) {
			bool visible = NeedScrollBar(client);
			if(visible) {
				int width = SystemInformation.VerticalScrollBarWidth;
				scrollBar.Bounds = new Rectangle(IsRightToLeft ? client.X : client.Right - width, client.Y, width, client.Height);
				scrollBar.Maximum = Math.Max(0, owner.ItemCount - 1);
				scrollBar.LargeChange = VisibleCount(client);
				if(scrollBar.Value != owner.TopIndex) scrollBar.Value = Math.Min(owner.TopIndex, scrollBar.Maximum);
			}
			if(scrollBar.Visible != visible) scrollBar.Visible = visible;
		}
		void OnScroll(object sender, EventArgs e) {
			if(scrollBar.Visible) owner.TopIndex = scrollBar.Value;
		}
		/// <summary>
		/// The row under prev (the first row when prev is empty); empty when it starts below the
		/// content.
		/// </summary>
		public Rectangle GetItemRect(BaseListBoxViewInfo viewInfo, Rectangle prev, int index) {
			Rectangle content = viewInfo.ContentRect;
			Rectangle r = new Rectangle(content.X, prev.IsEmpty ? content.Y : prev.Bottom, content.Width, owner.ItemHeight);
			if(r.Y >= content.Bottom) return Rectangle.Empty;
			return r;
		}
	}
	/// <summary>
	/// The indexes of the selected items, in the order they were selected.
	/// </summary>
	public class SelectedIndexCollection : CollectionBase {
		public int this[int index] { get { return (int)List[index]; } }
		public bool Contains(int index) { return List.Contains(index); }
		internal void Add(int index) { if(!Contains(index)) List.Add(index); }
		internal void Remove(int index) { List.Remove(index); }
	}
}
