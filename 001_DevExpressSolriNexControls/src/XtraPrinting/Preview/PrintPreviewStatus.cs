/*
 * A status bar that mirrors a PrintControl's current page number, total page count and zoom.
 * Assigning PrintControl subscribes to the control's document, selected-page and zoom events and
 * refreshes all three panels. After that, each event rewrites only its own panel. Panels are found
 * by ID on every update, and when an ID is missing a hidden dummy panel takes the text. Each
 * update keeps the panel's label before the first colon and replaces the value after it.
 */
namespace DevExpress.SolriNex.Controls.XtraPrinting.Preview {
	using System.Diagnostics.CodeAnalysis;
	using System;
	using System.Drawing.Printing;
	using System.Windows.Forms;
	using System.ComponentModel;
	using DevExpress.SolriNex.Controls.XtraPrinting;
	using DevExpress.SolriNex.Controls.XtraPrinting.Control;
	using DevExpress.SolriNex.Controls.XtraPrinting.Localization;

	[Designer("DevExpress.SolriNex.Controls.XtraPrinting.Design.PreviewStatusDesigner, DevExpress.SolriNex.Controls.Design")]
	public class PrintPreviewStatus : StatusBar {
		const string panelID_CurrentPageNo = "CurrentPageNo";
		const string panelID_TotalPageNo = "TotalPageNo";
		const string panelID_ZoomFactor = "ZoomFactor";
		PrintControl printControl = null;

		[Category("Printing")]
		[DefaultValue(null)]
		public PrintControl PrintControl {
			get { return printControl; }
			set {
				// Handlers are detached from the previous control first, so it stops updating this
				// status bar. Reassigning the same control therefore never subscribes twice.
				if(printControl != null) {
					printControl.DocumentChanged -= new EventHandler(pc_DocumentChanged);
					printControl.SelectedPageChanged -= new PageEventHandler(pc_SelectedPageChanged) ;
					printControl.ZoomChanged -= new EventHandler(pc_ZoomChanged);
				}
				printControl = value;
				if(printControl != null) {
					printControl.DocumentChanged += new EventHandler(pc_DocumentChanged);
					printControl.SelectedPageChanged += new PageEventHandler(pc_SelectedPageChanged) ;
					printControl.ZoomChanged += new EventHandler(pc_ZoomChanged);
					// Brings all three panels in line with the newly attached control now, instead
					// of waiting for its next change event.
					UpdatePreviewStatusPanels();
				}
			}
		}

		/// <summary>
		/// Callers need a non-null printControl. With no printing system the count is 0.
		/// </summary>
		private int PageCount {
			get {
				PrintingSystem system = printControl.PrintingSystem;
				if(system == null) return 0;
				return system.Document.PageCount;	
			}
		}
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods")]
		private Page SelectedPage { 
			get { 
				if(printControl == null) return null; 
				return printControl.SelectedPage; 
			} 
		}
		/// <summary>
		/// A one-based page number, or 0 when no page is selected. For example, a page with Index 0
		/// shows as 1.
		/// </summary>
		private int SelectedPageNumber { 
			get { 
				Page selectedPage = SelectedPage;
				if(selectedPage == null) return 0;
				return selectedPage.Index + 1; 
			} 
		}
		/// <summary>
		/// The foreach casts every item in Panels to PrintPreviewStatusPanel, so a plain
		/// StatusBarPanel in the collection throws InvalidCastException. The first panel with a
		/// matching ID wins. With no match, dummyPanel is returned, so the update lands on a panel
		/// that is never shown.
		/// </summary>
		private PrintPreviewStatusPanel GetPanelByID(string panelID) {
			foreach(PrintPreviewStatusPanel panel in Panels) {
				if(panel.ID == panelID) return panel;
			}
			return dummyPanel;
		}
		public PrintPreviewStatusPanel PanelCurrentPageNo { 
			get { return GetPanelByID(panelID_CurrentPageNo); }
		}
		public PrintPreviewStatusPanel PanelTotalPageNo { 
			get { return GetPanelByID(panelID_TotalPageNo); }
		}
		public PrintPreviewStatusPanel PanelZoomFactor { 
			get { return GetPanelByID(panelID_ZoomFactor); }
		}
		[Obsolete("You should use the PrintPreviewStatusPanel with 'CurrentPageNo' index")]
		private StatusBarPanel statusPanelCurrent = new StatusBarPanel();
		[Obsolete("You should use the PrintPreviewBarButton with 'TotalPageNo' index")]
		private StatusBarPanel statusPanelTotal = new StatusBarPanel();
		[Obsolete("You should use the PrintPreviewBarButton with 'ZoomFactor' index")]
		private StatusBarPanel statusPanelZoom = new StatusBarPanel();
		private PrintPreviewStatusPanel dummyPanel = new PrintPreviewStatusPanel();
		public PrintPreviewStatus() {
			InitializeComponent();
			// printControl is still null here, so this call changes nothing until a control is
			// attached.
			UpdatePreviewStatusPanels();
		}
		protected override void Dispose(bool disposing) {
			// Unhooks from the print control so its events no longer hold a reference to this
			// status bar.
			if(disposing && printControl != null) {
				printControl.DocumentChanged -= new EventHandler(pc_DocumentChanged);
				printControl.SelectedPageChanged -= new PageEventHandler(pc_SelectedPageChanged) ;
				printControl.ZoomChanged -= new EventHandler(pc_ZoomChanged);
				printControl = null;
			}
			base.Dispose(disposing);
		}
		//	COMPONENT INITIALIZER
		private void InitializeComponent() {
			this.ShowPanels = true;
		}
		//	DATA FILL FUNCTIONS
		public void FillPanelsCollection() {
			// Adds new current-page, total-page and zoom panels in that display order. Each call
			// adds another set, and lookups by ID then find the first of each. Text comes from
			// localized labels after AddRange, and later updates keep the part of each label
			// before ':'.
			PrintPreviewStatusPanel totalPanel = new PrintPreviewStatusPanel(panelID_TotalPageNo);
			totalPanel.AutoSize = StatusBarPanelAutoSize.Contents;
			totalPanel.Width = 146;
			PrintPreviewStatusPanel pagePanel = new PrintPreviewStatusPanel(panelID_CurrentPageNo);
			pagePanel.AutoSize = StatusBarPanelAutoSize.Contents;
			pagePanel.Width = 146;
			PrintPreviewStatusPanel zoomPanel = new PrintPreviewStatusPanel(panelID_ZoomFactor);
			zoomPanel.AutoSize = StatusBarPanelAutoSize.Contents;
			zoomPanel.Width = 146;
			Panels.AddRange(new StatusBarPanel[]{ pagePanel, totalPanel, zoomPanel });
			totalPanel.Text = PreviewLocalizer.GetString(PreviewStringId.SB_TotalPageNo);
			pagePanel.Text = PreviewLocalizer.GetString(PreviewStringId.SB_CurrentPageNo);
			zoomPanel.Text = PreviewLocalizer.GetString(PreviewStringId.SB_ZoomFactor);
		}
		private void SetPanelText(StatusBarPanel panel, string text) {
			if(panel != null) {
				// Splits at ':' and keeps the first part as the label. For example, "Total Page
				// No: 0" with "12" becomes "Total Page No: 12". A text without ':' is kept whole
				// as the label. Split returns at least one element, so the length check passes for
				// any non-null text.
				string[] parts = panel.Text.Split(':');
				if(parts.Length > 0)
					panel.Text = parts[0] + ": " + text;
			}
		}
		private void ShowScaleFactor(float scale) {
			// Left-aligned, width 3, no decimals: 0.5 gives "50 %" and 1.5 gives "150%".
			string scaleStr = string.Format("{0,-3:f0}%",scale * 100);
			SetPanelText(PanelZoomFactor, scaleStr);
		}
		private void ShowZoomFactor() {
			// The int cast truncates, so a zoom of 1.257 shows as 125%.
			int intScale = (int) ( printControl.Zoom * 100);
			string scaleStr = string.Format("{0}%",intScale);
			SetPanelText(PanelZoomFactor, scaleStr);
		}
		private void ShowTotalPage(int pageCount) {
			SetPanelText(PanelTotalPageNo, System.Convert.ToString(pageCount));
		}
		private void ShowCurrPageNo(int pageNo) {
			// A page number of 0 or below means no selection and shows the localized "none" text.
			string pageNoStr = pageNo > 0 ? System.Convert.ToString(pageNo) : PreviewLocalizer.GetString(PreviewStringId.SB_PageNone);
			SetPanelText(PanelCurrentPageNo, pageNoStr);
		}
		//	EVENTS
		private void pc_ZoomChanged(object sender, EventArgs e) {
			ShowZoomFactor();
		}
		private void pc_SelectedPageChanged(object sender, PageEventArgs e) {
			ShowCurrPageNo(SelectedPageNumber);
		}
		private void pc_DocumentChanged(object sender, EventArgs e) {
			ShowTotalPage(PageCount);
		}
		private void UpdatePreviewStatusPanels() {
			// Does nothing without a print control. Otherwise it rewrites zoom, current page and
			// total pages.
			if(printControl != null) {
				ShowZoomFactor();
				ShowCurrPageNo(SelectedPageNumber);
				ShowTotalPage(PageCount);	
			}
		}
	}
}
