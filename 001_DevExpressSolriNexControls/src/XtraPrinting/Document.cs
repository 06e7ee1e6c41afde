/*
 * Holds the pages of a printing system's document and declares the brick-layout operations that
 * concrete documents implement. The page accessors read fPages, which the constructor leaves null,
 * so a subclass must set it before they are used. A change of page settings runs through
 * OnPageSettingsChanged to OnContentChanged and then to the printing system's OnDocumentChanged.
 * PageList keeps the pages in order, and PageEventArgs carries one page to PageEventHandler
 * subscribers.
 */
using System;
using System.Collections;
using System.Drawing;

namespace DevExpress.SolriNex.Controls.XtraPrinting {
	/// <summary>
	/// The bricks a link created and the pages they are laid out in.
	/// </summary>
	public abstract class Document {
		protected PrintingSystem ps;
		protected PageList fPages;
		/// <summary>
		/// The PDF export uses this name as the file's title.
		/// </summary>
		string name = "Document";
		protected Document(PrintingSystem ps) {
			this.ps = ps;
		}
		public int PageCount { get { return fPages.Count; } }
		/// <summary>
		/// On an empty list, FirstPage and LastPage return null instead of throwing.
		/// </summary>
		public Page FirstPage { get { return PageCount > 0 ? fPages[0] : null; } }
		public Page LastPage { get { return PageCount > 0 ? fPages[PageCount - 1] : null; } }
		public PageList Pages { get { return fPages; } }
		public string Name {
			get { return name; }
			set { name = value; }
		}
		public virtual bool IsLocked { get { return false; } }
		public abstract PointF BaseOffset { get; set; }
		public abstract void UpdateBaseOffset();
		protected internal abstract float MinPageWidth { get; }
		protected internal abstract float MinPageHeight { get; }
		protected internal abstract RectangleF PageFootBounds { get; }
		protected internal abstract RectangleF PageHeadBounds { get; }
		protected internal abstract BrickList Bricks { get; }
		protected internal abstract void AddBrick(Brick brick);
		protected internal abstract void Begin();
		protected internal abstract void End();
		protected internal abstract void ClearContent();
		protected internal abstract void InsertPageBreak(float pos);
		protected internal abstract void ShowFromNewPage(Brick brick);
		internal void ApplyPageSettings() {
			OnPageSettingsChanged();
		}
		/// <summary>
		/// An override that skips the base call keeps OnContentChanged, and so the printing system,
		/// from hearing of the change.
		/// </summary>
		protected virtual void OnPageSettingsChanged() {
			OnContentChanged();
		}
		protected void OnContentChanged() {
			ps.OnDocumentChanged();
		}
	}
	public class PageList : CollectionBase {
		public Page this[int index] { get { return (Page)List[index]; } }
		public int Add(Page page) {
			return List.Add(page);
		}
		public void Remove(Page page) {
			List.Remove(page);
		}
		public int IndexOf(Page page) {
			return List.IndexOf(page);
		}
	}
	public class PageEventArgs : EventArgs {
		Page page;
		public PageEventArgs(Page page) {
			this.page = page;
		}
		public Page Page { get { return page; } }
	}
	public delegate void PageEventHandler(object sender, PageEventArgs e);
}
