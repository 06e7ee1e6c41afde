using System;
using System.ComponentModel;
using System.Drawing;
using DevExpress.SolriNex.Controls.XtraPrinting.Native;

namespace DevExpress.SolriNex.Controls.XtraPrinting {
	/// <summary>
	/// Holds a document of bricks laid out in pages, the graphics that areas draw their bricks with,
	/// and the page settings.
	/// </summary>
	[ToolboxItem(true)]
	public class PrintingSystem : Component {
		static Page drawingPage;
		static bool isPrinting;
		BrickGraphics graph;
		Document document;
		XtraPageSettings pageSettings;
		Link activeLink;
		GdiHashtable gdi = new GdiHashtable();
		public event EventHandler DocumentChanged;
		public event PageEventHandler BeforePagePaint;
		public event PageEventHandler AfterPagePaint;
		public PrintingSystem() {
			graph = new BrickGraphics(this);
			pageSettings = new XtraPageSettings(this);
			document = new PSDocument(this);
		}
		public PrintingSystem(IContainer container) : this() {
			container.Add(this);
		}
		/// <summary>
		/// The page being drawn, while it is drawn.
		/// </summary>
		public static Page DrawingPage {
			get { return drawingPage; }
			set { drawingPage = value; }
		}
		public static bool IsPrinting {
			get { return isPrinting; }
			set { isPrinting = value; }
		}
		/// <summary>
		/// Drawing is in document units (1/300 inch), as the bricks keep their rects.
		/// </summary>
		public static void PrepareGraphics(Graphics gr) {
			gr.PageUnit = GraphicsUnit.Document;
		}
		[Browsable(false)]
		public BrickGraphics Graph { get { return graph; } }
		[Browsable(false)]
		public Document Document { get { return document; } }
		public XtraPageSettings PageSettings { get { return pageSettings; } }
		[Browsable(false)]
		public Link ActiveLink {
			get { return activeLink; }
			set { activeLink = value; }
		}
		internal GdiHashtable Gdi { get { return gdi; } }
		/// <summary>
		/// Page content is drawn once the document is complete.
		/// </summary>
		[Browsable(false)]
		public bool CanDrawContent { get { return document.IsLocked; } }
		public void ClearContent() {
			document.ClearContent();
		}
		internal void OnBeforePagePaint(PageEventArgs e) {
			if(BeforePagePaint != null) BeforePagePaint(this, e);
		}
		internal void OnAfterPagePaint(PageEventArgs e) {
			if(AfterPagePaint != null) AfterPagePaint(this, e);
		}
		internal void OnDocumentChanged() {
			if(DocumentChanged != null) DocumentChanged(this, EventArgs.Empty);
		}
		protected override void Dispose(bool disposing) {
			if(disposing) {
				document.ClearContent();
				gdi.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
