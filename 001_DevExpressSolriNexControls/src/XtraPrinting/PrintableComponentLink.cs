/*
 * Links an IPrintable component to the printing system, passing each report area the link builds
 * to the component's CreateArea by name. With no component set, document creation only clears the
 * printing system's content. The preview's Customize button is shown only when the component
 * reports a property editor. Clicking it opens that editor in a modal form, and Apply or OK
 * rebuilds the document.
 */
namespace DevExpress.SolriNex.Controls.XtraPrinting {
	using System.Windows.Forms;
	using System.ComponentModel;
	using Design;

	[ Editor("DevExpress.SolriNex.Controls.XtraPrinting.Design.PrintableLinkEditor, DevExpress.SolriNex.Controls.Design", typeof(System.ComponentModel.ComponentEditor)) ]
	public class PrintableComponentLink : Link {
		private IPrintable printable = null;
		private UserControl propertyEditor = null;

		public override System.Type PrintableObjectType { get { return typeof(IPrintable); } }

		[ DefaultValue(null), Category("Printing") ]
		public IPrintable Component {
			get { return printable; }
			set { printable = value; }
		}

		public PrintableComponentLink() : base() {}

		public PrintableComponentLink(PrintingSystem ps) : base(ps) {}
		public PrintableComponentLink(System.ComponentModel.IContainer container) : base(container) {}

		/// <summary>
		/// Data that is not IPrintable is ignored, and any earlier component stays in place.
		/// </summary>
		public override void SetDataObject(object data) {
			if(data is IPrintable)
				printable = data as IPrintable;
		}

		#region CreateDocument

		public override void CreateDocument() {
			// Stays false when there is no component, so the Customize button is hidden in that
			// case.
			bool hasPropertyEditor = false;
			if(printable != null) {
				base.CreateDocument();
				hasPropertyEditor = printable.HasPropertyEditor();
			}
			else ps.ClearContent();
			// Any exception from reaching the preview bar is swallowed, so document creation still
			// finishes.
			try {
				PreviewBar.ButtonCustomize.Visible = hasPropertyEditor;
			}
			catch {}
		}

		public override void AddSubreport(System.Drawing.PointF offset) {
			if(printable != null) base.AddSubreport(offset);
		}

		protected override void BeforeCreate() {
			base.BeforeCreate ();
			// Sets pixel units on the printing system's graphics before the component initializes.
			ps.Graph.PageUnit = System.Drawing.GraphicsUnit.Pixel;
			printable.Initialize(ps, this);
		}

		protected override void AfterCreate() {
			base.AfterCreate ();
			// Drops the cached editor, so the next Customize click asks the component for a fresh
			// control.
			propertyEditor = null;
		}

		/// <summary>
		/// Page header and footer emit the base output before the component's area, report header
		/// and footer emit it after, and detail areas never call base.
		/// </summary>
		protected override void CreatePageHeader(BrickGraphics graph) {
			base.CreatePageHeader(graph);
			printable.CreateArea("PageHeader", ps.Graph);
		}

		protected override void CreatePageFooter(BrickGraphics graph) {
			base.CreatePageFooter(graph);
			printable.CreateArea("PageFooter", ps.Graph);
		}

		protected override void CreateDetailHeader(BrickGraphics graph) {
			printable.CreateArea("DetailHeader", ps.Graph);
		}

		protected override void CreateDetailFooter(BrickGraphics graph) {
			printable.CreateArea("DetailFooter", ps.Graph);
		}

		protected override void CreateReportHeader(BrickGraphics graph) {
			printable.CreateArea("ReportHeader", ps.Graph);
			base.CreateReportHeader (graph);
		}

		protected override void CreateDetail(BrickGraphics graph) {
			printable.CreateArea("Detail", ps.Graph);
		}

		protected override void CreateReportFooter(BrickGraphics graph) {
			printable.CreateArea("ReportFooter", ps.Graph);
			base.CreateReportFooter (graph);
		}
		#endregion

		#region OnToolbarButtonClick
		protected internal override void OnToolbarButtonClick(ToolBarButton button) {
			if(PreviewForm != null && button.Equals(PreviewBar.ButtonCustomize) && printable != null) {
				// The editor control is fetched lazily and cached until AfterCreate or a Cancel
				// clears it.
				if(propertyEditor == null) propertyEditor = printable.PropertyEditorControl;
				if(propertyEditor != null) {
					ComponentEditorForm editorForm = new ComponentEditorForm(printable, propertyEditor);
					editorForm.ButtonClicked += new System.EventHandler(editorForm_ButtonClicked);
					editorForm.ShowDialog(PreviewForm);
					editorForm.Dispose();
					button.Pushed = false;
				}
			}
			base.OnToolbarButtonClick(button);
		}
        
		private void editorForm_ButtonClicked(object sender, System.EventArgs e) {
			if(sender is Button) {

				string buttonText = ((Button)sender).Text;
				if(buttonText.Equals("Apply") || buttonText.Equals("OK")) {
					// CreateDocument does not keep the current page, so the selected page index is
					// saved here and restored afterwards.
					int pageNum = PreviewForm.SelectedPageIndex;
					CreateDocument();
					PreviewForm.SelectedPageIndex = pageNum;
				}
				if(((Button)sender).DialogResult == DialogResult.Cancel)
					propertyEditor = null;
			}
		}
        #endregion
	}
}
