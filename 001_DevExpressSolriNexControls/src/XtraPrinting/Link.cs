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
		static readonly BrickModifier[] reportAreas = { BrickModifier.ReportHeader, BrickModifier.DetailHeader, BrickModifier.Detail,
			BrickModifier.DetailFooter, BrickModifier.ReportFooter };
		static readonly BrickModifier[] documentAreas = { BrickModifier.MarginalHeader, BrickModifier.ReportHeader, BrickModifier.DetailHeader,
			BrickModifier.Detail, BrickModifier.DetailFooter, BrickModifier.ReportFooter, BrickModifier.MarginalFooter };
		public virtual void CreateDocument() {
			ps.ActiveLink = this;
			BeforeCreate();
			ps.Document.Begin();
			try {
				foreach(BrickModifier area in documentAreas) {
					ps.Graph.Modifier = area;
					CreateArea(ps.Graph, area);
				}
			} finally {
				ps.Document.End();
			}
			AfterCreate();
		}
		/// <summary>
		/// Adds this link's report areas to the document being built, one below the other from offset
		/// (in the graphics' units) to the area that calls it; that area then goes on where it was.
		/// </summary>
		public virtual void AddSubreport(PointF offset) {
			if(ps == null || ps.Document.IsLocked) return;
			BrickGraphics graph = ps.Graph;
			BrickModifier modifier = graph.Modifier;
			PointF baseOffset = ps.Document.BaseOffset;
			PointF origin = new PointF(baseOffset.X + GraphicsUnitConverter.Convert(offset.X, graph.Dpi, GraphicsDpi.Document),
				baseOffset.Y + GraphicsUnitConverter.Convert(offset.Y, graph.Dpi, GraphicsDpi.Document));
			try {
				foreach(BrickModifier area in reportAreas) {
					graph.Modifier = area;
					ps.Document.BaseOffset = origin;
					BrickList bricks = ps.Document.Bricks;
					int first = bricks.Count;
					CreateArea(graph, area);
					for(int i = first; i < bricks.Count; i++)
						origin.Y = Math.Max(origin.Y, bricks[i].Rect.Bottom);
				}
			} finally {
				graph.Modifier = modifier;
				ps.Document.BaseOffset = baseOffset;
			}
		}
		/// <summary>
		/// Draws one area, the graphics' Modifier set to it: its bricks start below what its part of
		/// the document holds, unless the base offset is set after the modifier.
		/// </summary>
		void CreateArea(BrickGraphics graph, BrickModifier area) {
			switch(area) {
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
