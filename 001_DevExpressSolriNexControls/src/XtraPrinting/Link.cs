using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.SolriNex.Controls.XtraPrinting {
	/// <summary>
	/// What a link prints: it is handed the printing system, then asked for each report area.
	/// </summary>
	public interface IPrintable {
		bool HasPropertyEditor();
		UserControl PropertyEditorControl { get; }
		void Initialize(PrintingSystem ps, Link link);
		void CreateArea(string areaName, BrickGraphics graph);
	}
	/// <summary>
	/// Builds a document in its printing system from the report areas, in their order: page header,
	/// report header, detail header, detail, detail footer, report footer, page footer. Each area is
	/// drawn with the graphics' Modifier set to it; subclasses draw by overriding the Create methods.
	/// </summary>
	[ToolboxItem(true)]
	public class Link : Component {
		protected PrintingSystem ps;
		public Link() {
		}
		public Link(PrintingSystem ps) {
			this.ps = ps;
		}
		public Link(IContainer container) {
			container.Add(this);
		}
		public PrintingSystem PrintingSystem {
			get { return ps; }
			set { ps = value; }
		}
		public virtual Type PrintableObjectType { get { return typeof(object); } }
		public virtual void SetDataObject(object data) {
		}
		public virtual void CreateDocument() {
			ps.ActiveLink = this;
			BeforeCreate();
			ps.Document.Begin();
			try {
				CreateAreas(ps.Graph, true);
			} finally {
				ps.Document.End();
			}
			AfterCreate();
		}
		/// <summary>
		/// Adds this link's detail areas to the document being built, offset (in the graphics'
		/// units) from where its content ends.
		/// </summary>
		public virtual void AddSubreport(PointF offset) {
			if(ps == null || ps.Document.IsLocked) return;
			BrickGraphics graph = ps.Graph;
			BrickModifier modifier = graph.Modifier;
			PointF baseOffset = ps.Document.BaseOffset;
			float dx = GraphicsUnitConverter.Convert(offset.X, graph.Dpi, GraphicsDpi.Document);
			float dy = GraphicsUnitConverter.Convert(offset.Y, graph.Dpi, GraphicsDpi.Document);
			try {
				CreateAreas(graph, false, dx, dy);
			} finally {
				graph.Modifier = modifier;
				ps.Document.BaseOffset = baseOffset;
			}
		}
		void CreateAreas(BrickGraphics graph, bool withMarginals) {
			CreateAreas(graph, withMarginals, 0, 0);
		}
		void CreateAreas(BrickGraphics graph, bool withMarginals, float dx, float dy) {
			if(withMarginals) CreateArea(graph, BrickModifier.MarginalHeader, 0, 0);
			CreateArea(graph, BrickModifier.ReportHeader, dx, dy);
			CreateArea(graph, BrickModifier.DetailHeader, dx, dy);
			CreateArea(graph, BrickModifier.Detail, dx, dy);
			CreateArea(graph, BrickModifier.DetailFooter, dx, dy);
			CreateArea(graph, BrickModifier.ReportFooter, dx, dy);
			if(withMarginals) CreateArea(graph, BrickModifier.MarginalFooter, 0, 0);
		}
		void CreateArea(BrickGraphics graph, BrickModifier modifier, float dx, float dy) {
			graph.Modifier = modifier;
			PointF offset = ps.Document.BaseOffset;
			ps.Document.BaseOffset = new PointF(offset.X + dx, offset.Y + dy);
			switch(modifier) {
				case BrickModifier.MarginalHeader: CreatePageHeader(graph); break;
				case BrickModifier.ReportHeader: CreateReportHeader(graph); break;
				case BrickModifier.DetailHeader: CreateDetailHeader(graph); break;
				case BrickModifier.Detail: CreateDetail(graph); break;
				case BrickModifier.DetailFooter: CreateDetailFooter(graph); break;
				case BrickModifier.ReportFooter: CreateReportFooter(graph); break;
				case BrickModifier.MarginalFooter: CreatePageFooter(graph); break;
			}
		}
		protected virtual void BeforeCreate() {
		}
		protected virtual void AfterCreate() {
		}
		protected virtual void CreatePageHeader(BrickGraphics graph) {
		}
		protected virtual void CreatePageFooter(BrickGraphics graph) {
		}
		protected virtual void CreateDetailHeader(BrickGraphics graph) {
		}
		protected virtual void CreateDetailFooter(BrickGraphics graph) {
		}
		protected virtual void CreateReportHeader(BrickGraphics graph) {
		}
		protected virtual void CreateDetail(BrickGraphics graph) {
		}
		protected virtual void CreateReportFooter(BrickGraphics graph) {
		}
	}
}
