/*
 * Defines the base printable element: a rectangle in document units plus an optional URL, hint,
 * ID, value and printed flag, which live in a BrickData object created only when one of them is
 * first set. Initialize binds the brick to a PrintingSystem and converts its rectangle to document
 * DPI, and from then on the Rect setter has no effect. DrawInternal sends drawing to Draw for GDI+
 * or to DrawPdf for PDF. Subclasses override these and the HTML, XLS, RTF and text export hooks,
 * which return null or an empty table here. Access to properties by name goes through Accessor.
 */
using System;
using System.Text;
using System.Drawing;
using System.Collections;
using DevExpress.SolriNex.Controls.XtraPrinting.Native;
using DevExpress.SolriNex.Controls.XtraPrinting.Export;
using System.Drawing.Design;

namespace DevExpress.SolriNex.Controls.XtraPrinting {
	public class Brick : BrickBase, IBrick, IAccessible, IDisposable {
		/// <summary>
		/// True when the modifier has any of the detail header, detail or detail footer flags; a
		/// brick flagged only as ReportTitle gives false.
		/// </summary>
		public static bool IsDetailHFBrick(Brick brick) {
			return (brick.Modifier & (BrickModifier.DetailHeader | BrickModifier.Detail | BrickModifier.DetailFooter)) > 0;
		}
		/// <summary>
		/// Stays null until a setter runs, and while it is null the getters return defaults: "" for
		/// text, null for Value and true for Printed.
		/// </summary>
		BrickData data = null;
		BrickData Data {
			get {
				if(data == null)
					data = new BrickData();
				return data;
			}
		}
		public string Url {
			get { return data == null ? "" : data.Url; }
			set {
				// The Data getter supplies a non-null object to change, and the field then takes
				// whatever BrickData ChangeUrl returns.
				data = BrickData.ChangeUrl(Data, value);
			}
		}
		public string Hint {
			get { return data == null ? "" : data.Hint; }
			set {
				data = BrickData.ChangeHint(Data, value);
			}
		}
		public string ID {
			get { return data == null ? "" : data.ID; }
			set {
				data = BrickData.ChangeID(Data, value);
			}
		}
		public object Value {
			get { return data == null ? null : data.Value; }
			set {
				data = BrickData.ChangeValue(Data, value);
			}
		}
		public override bool Printed {
			get {
				return data == null ? true : data.Printed;
			}
			set {
				data = BrickData.ChangePrinted(Data, value);
			}
		}
		public override RectangleF Rect {
			get { return fRect; }
			set {
				// Once Initialize has set ps the rectangle is fixed and assignments are dropped
				// without error; only Offset can still move it.
				if(!IsInitialized)
					fRect = value;
			}
		}
		protected bool IsInitialized {
			get { return ps != null; }
		}
		protected PrintingSystem ps;
		public Brick() { }
		#region IDisposable Members
		public virtual void Dispose() {
		}
		#endregion
		internal void Offset(PointF pos) {
			fRect.Offset(pos);
		}
		internal void Initialize(PrintingSystem ps, RectangleF rect) {
			// The rectangle is converted from ps.Graph.Dpi to document DPI before ps is stored.
			// OnSetPrintingSystem runs last, so overrides already see ps and an initialized
			// rectangle.
			this.fRect = GraphicsUnitConverter.Convert(rect, ps.Graph.Dpi, GraphicsDpi.Document);
			this.ps = ps;
			OnSetPrintingSystem();
		}
		protected internal override void DrawInternal(IGraphics gr, RectangleF rect, RectangleF parentRect) {
			// Any graphics type other than GdiGraphics or PdfGraphics draws nothing here.
			if(gr is GdiGraphics)
				Draw(((GdiGraphics)gr).Graphics, rect);
			else if(gr is Export.Pdf.PdfGraphics)
				DrawPdf((Export.Pdf.PdfGraphics)gr, rect);
		}
		protected internal override void DrawWarningRect(IGraphics gr, RectangleF r, string message) {
			base.DrawWarningRect(gr, r, message);
			// Replaces any existing hint with the localized custom-draw warning, followed by the
			// message.
			Hint = string.Format("{0} {1}", DevExpress.SolriNex.Controls.XtraPrinting.Localization.PreviewLocalizer.GetString(DevExpress.SolriNex.Controls.XtraPrinting.Localization.PreviewStringId.Msg_CustomDrawWarning), message);
		}
		public virtual void Draw(Graphics gr, RectangleF rect) { }
		protected virtual void DrawPdf(Export.Pdf.PdfGraphics gr, RectangleF rect) { }
		Hashtable IBrick.GetProperties() {
			Hashtable properties = new Hashtable();
			Accessor.GetProperties(this, properties);
			return properties;
		}
		protected internal virtual System.Web.UI.Control GetHtmlControl(Export.Web.IScriptContainer scriptContainer, Rectangle bounds) {
			return null;
		}
		protected internal virtual BrickViewData[] GetXlsData(Rectangle rect, Export.XLS.XlsExportOptions xlsExportOptions) {
			return null;
		}
		protected internal virtual BrickViewData[] GetRtfData(Rectangle rect) {
			return null;
		}
		void IBrick.SetProperties(Hashtable properties) {
			Accessor.SetProperties(this, properties);
		}
		void IBrick.SetProperties(object[,] properties) {
			Accessor.SetProperties(this, properties);
		}
		object IAccessible.GetProperty(string name) {
			return Accessor.GetProperty(this, name);
		}
		void IAccessible.SetProperty(string name, object value) {
			Accessor.SetProperty(this, name, value);
		}
		object IAccessible.InvokeMethod(string name, object[] args) {
			return Accessor.InvokeMethod(this, name, args);
		}
		/// <summary>
		/// Static, so every brick shares one style table and one painter.
		/// </summary>
		internal static StyleHashtable Styles = new StyleHashtable();
		internal static BrickPaint BrickPaint = new BrickPaint();
		protected virtual void OnSetPrintingSystem() { }
		protected internal virtual TextLayoutTable GetTextView() {
			return new TextLayoutTable();
		}
	}
}
