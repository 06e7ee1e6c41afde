/*
 * Holds Image objects in a list, with typed add, insert, remove and an indexer over the inner
 * list.
 */
namespace DevExpress.SolriNex.Controls.XtraPrinting {
	using System.Drawing;
	using System.ComponentModel;

	[ ListBindable(BindableSupport.No) ]
	public class ImageCollection : System.Collections.CollectionBase {
		public ImageCollection() {}
		/// <summary>
		/// Adds the array without type checks, so a non-Image element only fails later, when the
		/// indexer casts it.
		/// </summary>
		public void AddRange(object[] items) {
			this.InnerList.AddRange(items);
		}
		public int Add(Image val) {
			return this.InnerList.Add(val);
		}
		public void Insert(int index, Image val) {
			this.InnerList.Insert(index, val);
		}
		public virtual void Remove(Image val) {
			this.InnerList.Remove(val);
		}
		public Image this[int index] {
			get { return (Image)this.InnerList[index]; }
			set { this.InnerList[index] = value; }
		}
	}
}
