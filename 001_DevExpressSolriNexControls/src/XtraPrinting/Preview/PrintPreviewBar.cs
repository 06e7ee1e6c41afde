/*
 * Runs a Windows Forms toolbar that drives a PrintControl preview: it maps button clicks to print,
 * zoom, page navigation, page-view, background, export and mail actions on the control and its
 * PrintingSystem. Buttons are PrintPreviewBarButton instances found by a string ID, and a static
 * table built on first click turns each ID into a command number. Enabled states follow the
 * document's page count and the selected page through the control's DocumentChanged and
 * SelectedPageChanged events. Export first asks for a file through a SaveFileDialog held in a
 * field, and SendEmail later reads that same field to attach the saved file to a Simple MAPI
 * message. InitializeComponent adds no buttons, so FillButtons must run before the Button*
 * properties return anything but a placeholder.
 */
using System;
using System.Data;
using System.IO;
using System.Runtime.InteropServices;
using System.Drawing;
using System.Drawing.Imaging;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Globalization;
using System.Reflection;
using System.Text;
using DevExpress.SolriNex.Controls.Utils.Controls;
using DevExpress.SolriNex.Controls.XtraPrinting.Control;
using DevExpress.SolriNex.Controls.XtraPrinting.Native;
using DevExpress.SolriNex.Controls.XtraPrinting.Localization;

namespace DevExpress.SolriNex.Controls.XtraPrinting.Preview {

	#region PrintPreviewBar

	/// <summary>
	/// The designer and type converter are named as strings, so they are loaded from the design
	/// assembly only at design time.
	/// </summary>
	[DesignerAttribute("DevExpress.SolriNex.Controls.XtraPrinting.Design.PrintPreviewBarDesigner, DevExpress.SolriNex.Controls.Design")]
	[TypeConverterAttribute("DevExpress.SolriNex.Controls.XtraPrinting.Design.PreviewBarConverter, DevExpress.SolriNex.Controls.Design")]
	public class PrintPreviewBar : ToolBar {
		/// <summary>
		/// Each PrintPreviewBarButton carries one of these IDs; GetButtonByID and the
		/// buttonCommands table both look buttons up by it, and with two buttons sharing an ID the
		/// first one in Buttons wins.
		/// </summary>
		private const string btnID_HandTool = "HandTool";
		private const string btnID_Customize = "Customize";
		private const string btnID_Print = "Print";
		private const string btnID_PrintDirect = "PrintDirect";
		private const string btnID_PageSetup = "PageSetup";
		private const string btnID_PageHFDialog = "PageHeaderFooter";
		private const string btnID_Magnifier = "Magnifier";
		private const string btnID_ZoomIn = "ZoomIn";
		private const string btnID_ZoomOut = "ZoomOut";
		private const string btnID_Zoom = "Zoom";
		private const string btnID_ShowFirstPage = "ShowFirstPage";
		private const string btnID_ShowPrevPage = "ShowPreviousPage";
		private const string btnID_ShowNextPage = "ShowNextPage";
		private const string btnID_ShowLastPage = "ShowLastPage";
		private const string btnID_MultiplePageDialog = "MultiplePageDialog";
		private const string btnID_Background = "Background";
		private const string btnID_saveFileDialog = "SaveFileDialog";
		private const string btnID_SendFileDialog = "SendFileDialog";
		private const string btnID_ClosePreview = "ClosePreview";
		/// <summary>
		/// Static, so one table serves every bar; HandleButtonClick fills it on the first click,
		/// mapping a button ID to the case number of its switch.
		/// </summary>
		private static System.Collections.Hashtable buttonCommands;

		#region ExportMenu images
		/// <summary>
		/// Compared against saveDialog.FilterIndex in SaveToDocument's switch, so each value must
		/// equal the position of its entry in that method's filter string.
		/// </summary>
		private const int idxPdf = 1;
		private const int idxTxt = 2;
		private const int idxCsv = 3;
		private const int idxMht = 4; 
		private const int idxXls = 5;
		private const int idxRtf = 6;
		private const int idxHtml = 7;
		#endregion
		#region BaseExportMenu images index
		/// <summary>
		/// Same scheme for the image filter in SaveToGraphicDocument; GetImageFormat turns the
		/// chosen position back into an ImageFormat, so the values overlap the ones above but apply
		/// to a different filter.
		/// </summary>
		private const int idxBmp = 1;
		private const int idxGif = 2;
		private const int idxJpeg = 3;
		private const int idxPng = 4;
		private const int idxExif = 5;
		private const int idxEmf = 6;
		private const int idxWmf = 7;
		#endregion 
		/// <summary>
		/// The eight entries of contextZoomMenu; their texts, such as "150%", are parsed by
		/// ZoomFromString both to set the zoom and to tick the current one.
		/// </summary>
		private MenuItem menuItem1;
		private MenuItem menuItem2;
		private MenuItem menuItem3;
		private MenuItem menuItem4;
		private MenuItem menuItem5;
		private MenuItem menuItem6;
		private MenuItem menuItem7;
		private MenuItem menuItem8;
		#region automatically generated
		private System.ComponentModel.IContainer components;
		private ImageList imageList;
		/// <summary>
		/// Returned by GetButtonByID when no button carries the ID, so the Button* properties never
		/// return null and changes made through them before FillButtons land on this button only.
		/// </summary>
		private ToolBarButton dummyButton = new ToolBarButton();
		/// <summary>
		/// FillButtons declares locals with these same names, which shadow the fields, so the
		/// buttons placed on the bar are those locals and are reached through the Button*
		/// properties.
		/// </summary>
		[Obsolete("You should use the 'ButtonShowNextPage' property")]
		private ToolBarButton btnNextPage = new ToolBarButton();
		[Obsolete("You should use the 'ButtonZoom' property")]
		private ToolBarButton btnZoom = new ToolBarButton();
		[Obsolete("You should use the 'ButtonMultiplePage' property")]
		private ToolBarButton btnMultiplePage = new ToolBarButton();
		[Obsolete("You should use the 'ButtonZoomIn' property")]
		private ToolBarButton btnZoomIn = new ToolBarButton();
		[Obsolete("You should use the 'ButtonZoomOut' property")]
		private ToolBarButton btnZoomOut = new ToolBarButton();
		[Obsolete("You should use the 'ButtonShowLastPage' property")]
		private ToolBarButton btnLastPage = new ToolBarButton();
		[Obsolete("You should use the 'ButtonShowPrevPage' property")]
		private ToolBarButton btnPrevPage = new ToolBarButton();
		[Obsolete("You should use the 'ButtonShowFirstPage' property")]
		private ToolBarButton btnFirstPage = new ToolBarButton();
		[Obsolete("You should use the 'ButtonPrint' property")]
		private ToolBarButton btnPrint = new ToolBarButton();
		[Obsolete("You should use the 'ButtonPageSetup' property")]
		private ToolBarButton btnPageSetup = new ToolBarButton();
		[Obsolete("You should use the 'ButtonMagnifier' property")]
		private ToolBarButton btnMagnifier = new ToolBarButton();
		[Obsolete("You should use with 'ButtonPrintDirect' property")]
		private ToolBarButton btnPrintDirect = new ToolBarButton();
		[Obsolete("You should use the 'ButtonClosePreview' property")]
		private ToolBarButton btnClosePreview = new ToolBarButton();
		[Obsolete("You should use the 'ButtonBackground' property")]
		private ToolBarButton btnBackgr = new ToolBarButton();
		[Obsolete("You should use the 'ButtonPageHFDialog' property")]
		private ToolBarButton btnHeaderFooter = new ToolBarButton();
		[Obsolete("You should use the 'ButtonCustomize' property")]
		private ToolBarButton btnCustomize = new ToolBarButton();
		/// <summary>
		/// Created as separators in InitializeComponent and put between button groups by
		/// FillButtons; GetPrevSeparator and GetNextSeparator find them by their Separator style.
		/// </summary>
		private ToolBarButton btnSeparator0;
		private ToolBarButton btnSeparator1;
		private ToolBarButton btnSeparator2;
		private ToolBarButton btnSeparator3;
		private ToolBarButton btnSeparator4;
		private ToolBarButton btnSeparator5;
		private ContextMenu contextZoomMenu;
		/// <summary>
		/// Popup for choosing a page grid; its HidePopup event applies the choice, and Dispose
		/// unhooks and releases it.
		/// </summary>
		private MultiplePagesDialog pageDialog;
		/// <summary>
		/// Set only through the PrintControl property, which moves the event subscriptions from the
		/// old control to the new one.
		/// </summary>
		private PrintControl printControl;
		/// <summary>
		/// Replaced on each ShowSaveDialog call; SendEmail reads its FileName afterwards to know
		/// which file to attach.
		/// </summary>
		private SaveFileDialog saveDialog;
		/// <summary>
		/// Separate menus for saving and sending, so each keeps its own checked format.
		/// </summary>
		private ExportContextMenu exportMenu;
		private ExportContextMenu sendMenu;
		#endregion
		#region position fields
		/// <summary>
		/// Null while no print control is attached; PageCount relies on this to report 0.
		/// </summary>
		private PrintingSystem PrintingSystem {
			get {
				if(printControl == null) {
					return null;
				}
				return printControl.PrintingSystem;
			}
		}
		/// <summary>
		/// Zero without a control or printing system, which makes UpdateButtons disable every
		/// document button.
		/// </summary>
		private int PageCount {
			get {
				if(PrintingSystem == null) {
					return 0;
				}
				return PrintingSystem.Document.PageCount;
			}
		}
		#endregion
		/// <summary>
		/// InitializeComponent must run first to create imageList and the zoom menu; the export
		/// menus are built before UpdateButtons because AddContextMenu assigns them as drop-downs.
		/// </summary>
		public PrintPreviewBar() {
			InitializeComponent();
			exportMenu = new ExportContextMenu(new EventHandler(HandleExportEvent));
			sendMenu = new ExportContextMenu(new EventHandler(HandleSendEvent));
			// The ImageIndex values set in FillButtons are positions in the images loaded here.
			ImageHelper.FillImageListFromResources(imageList, "DevExpress.SolriNex.Controls.XtraPrinting.Images.PrintPreviewBar.bmp",
				Assembly.GetExecutingAssembly());
			// No buttons exist yet, so this only touches dummyButton; the real states come from
			// the call in FillButtons.
			UpdateButtons();
			pageDialog = new MultiplePagesDialog();
			pageDialog.HidePopup += new EventHandler(pageDialog_OnHidePopup);
		}
		#region interface
		/// <summary>
		/// Unsubscribes from the previous control before subscribing to the new one, so only one
		/// control's events reach the bar; assigning null disables all document and navigation
		/// buttons through UpdateButtons.
		/// </summary>
		[DefaultValue(null), Category("Printing")]
		public PrintControl PrintControl {
			get { return printControl; }
			set {
				if(printControl != null) {
					printControl.DocumentChanged -= new EventHandler(pc_DocumentChanged);
					printControl.SelectedPageChanged -= new PageEventHandler(pc_SelectedPageChanged);
				}
				printControl = value;
				if(printControl != null) {
					printControl.DocumentChanged += new EventHandler(pc_DocumentChanged);
					printControl.SelectedPageChanged += new PageEventHandler(pc_SelectedPageChanged);
				}
				UpdateButtons();
			}
		}
		#region properties for access to buttons
		[Browsable(false)]
		public ToolBarButton ButtonHandTool { get { return GetButtonByID(btnID_HandTool); } }
		[Browsable(false)]
		public ToolBarButton ButtonCustomize { get { return GetButtonByID(btnID_Customize); } }
		[Browsable(false)]
		public ToolBarButton ButtonPrint { get { return GetButtonByID(btnID_Print); } }
		[Browsable(false)]
		public ToolBarButton ButtonPrintDirect { get { return GetButtonByID(btnID_PrintDirect); } }
		[Browsable(false)]
		public ToolBarButton ButtonPageSetup { get { return GetButtonByID(btnID_PageSetup); } }
		[Browsable(false)]
		public ToolBarButton ButtonPageHFDialog { get { return GetButtonByID(btnID_PageHFDialog); } }
		[Browsable(false)]
		public ToolBarButton ButtonMagnifier { get { return GetButtonByID(btnID_Magnifier); } }
		[Browsable(false)]
		public ToolBarButton ButtonZoomIn { get { return GetButtonByID(btnID_ZoomIn); } }
		[Browsable(false)]
		public ToolBarButton ButtonZoomOut { get { return GetButtonByID(btnID_ZoomOut); } }
		[Browsable(false)]
		public ToolBarButton ButtonZoom { get { return GetButtonByID(btnID_Zoom); } }
		[Browsable(false)]
		public ToolBarButton ButtonShowFirstPage { get { return GetButtonByID(btnID_ShowFirstPage); } }
		[Browsable(false)]
		public ToolBarButton ButtonShowPrevPage { get { return GetButtonByID(btnID_ShowPrevPage); } }
		[Browsable(false)]
		public ToolBarButton ButtonShowNextPage { get { return GetButtonByID(btnID_ShowNextPage); } }
		[Browsable(false)]
		public ToolBarButton ButtonShowLastPage { get { return GetButtonByID(btnID_ShowLastPage); } }
		[Browsable(false)]
		public ToolBarButton ButtonMultiplePageDialog { get { return GetButtonByID(btnID_MultiplePageDialog); } }
		[Browsable(false)]
		public ToolBarButton ButtonBackground { get { return GetButtonByID(btnID_Background); } }
		[Browsable(false)]
		public ToolBarButton ButtonClosePreview { get { return GetButtonByID(btnID_ClosePreview); } }
		[Browsable(false)]
		public ToolBarButton ButtonSaveFileDialog { get { return GetButtonByID(btnID_saveFileDialog); } }
		[Browsable(false)]
		public ToolBarButton ButtonSendFileDialog { get { return GetButtonByID(btnID_SendFileDialog); } }
		#endregion
		#endregion

		#region ToolBar manipulations
		/// <summary>
		/// Unhooking the print control's events drops the references its events hold to this bar;
		/// the page dialog is released whether or not disposing is true.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if(disposing) {
				exportMenu.Dispose();
				sendMenu.Dispose();
				contextZoomMenu.Dispose();
				if(components != null) {
				   components.Dispose();
				}
				if(saveDialog != null) saveDialog.Dispose();
				if(printControl != null) {
					printControl.DocumentChanged -= new EventHandler(pc_DocumentChanged);
					printControl.SelectedPageChanged -= new PageEventHandler(pc_SelectedPageChanged);
					printControl = null;
				}   
			}
			if(pageDialog != null) {
				pageDialog.HidePopup -= new EventHandler(pageDialog_OnHidePopup);
				pageDialog.Dispose();
				pageDialog = null;
			}
			base.Dispose(disposing);
		}
		/// <summary>
		/// Builds the zoom menu from 500% down to 10%, all items sharing menuItem_Click, a 16x16
		/// image list with magenta as transparent, and six separators; it adds no buttons to the
		/// bar.
		/// </summary>
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			this.menuItem8 = new System.Windows.Forms.MenuItem();
			this.contextZoomMenu = new System.Windows.Forms.ContextMenu();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.menuItem3 = new System.Windows.Forms.MenuItem();
			this.menuItem4 = new System.Windows.Forms.MenuItem();
			this.menuItem5 = new System.Windows.Forms.MenuItem();
			this.menuItem6 = new System.Windows.Forms.MenuItem();
			this.menuItem7 = new System.Windows.Forms.MenuItem();
			this.imageList = new System.Windows.Forms.ImageList(this.components);
			this.btnSeparator0 = new System.Windows.Forms.ToolBarButton();
			this.btnSeparator1 = new System.Windows.Forms.ToolBarButton();
			this.btnSeparator2 = new System.Windows.Forms.ToolBarButton();
			this.btnSeparator3 = new System.Windows.Forms.ToolBarButton();
			this.btnSeparator4 = new System.Windows.Forms.ToolBarButton();
			this.btnSeparator5 = new System.Windows.Forms.ToolBarButton();
			// 
			// menuItem8
			// 
			this.menuItem8.Index = 7;
			this.menuItem8.Text = "10%";
			this.menuItem8.Click += new System.EventHandler(this.menuItem_Click);
			// 
			// contextZoomMenu
			// 
			this.contextZoomMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																							this.menuItem1,
																							this.menuItem2,
																							this.menuItem3,
																							this.menuItem4,
																							this.menuItem5,
																							this.menuItem6,
																							this.menuItem7,
																							this.menuItem8});
			this.contextZoomMenu.Popup += new System.EventHandler(this.contextZoomMenu_Popup);
			// 
			// menuItem1
			// 
			this.menuItem1.Index = 0;
			this.menuItem1.Text = "500%";
			this.menuItem1.Click += new System.EventHandler(this.menuItem_Click);
			// 
			// menuItem2
			// 
			this.menuItem2.Index = 1;
			this.menuItem2.Text = "200%";
			this.menuItem2.Click += new System.EventHandler(this.menuItem_Click);
			// 
			// menuItem3
			// 
			this.menuItem3.Index = 2;
			this.menuItem3.Text = "150%";
			this.menuItem3.Click += new System.EventHandler(this.menuItem_Click);
			// 
			// menuItem4
			// 
			this.menuItem4.Index = 3;
			this.menuItem4.Text = "100%";
			this.menuItem4.Click += new System.EventHandler(this.menuItem_Click);
			// 
			// menuItem5
			// 
			this.menuItem5.Index = 4;
			this.menuItem5.Text = "75%";
			this.menuItem5.Click += new System.EventHandler(this.menuItem_Click);
			// 
			// menuItem6
			// 
			this.menuItem6.Index = 5;
			this.menuItem6.Text = "50%";
			this.menuItem6.Click += new System.EventHandler(this.menuItem_Click);
			// 
			// menuItem7
			// 
			this.menuItem7.Index = 6;
			this.menuItem7.Text = "25%";
			this.menuItem7.Click += new System.EventHandler(this.menuItem_Click);
			// 
			// imageList
			// 
			this.imageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
			this.imageList.ImageSize = new System.Drawing.Size(16, 16);
			this.imageList.TransparentColor = System.Drawing.Color.Magenta;
			// 
			// btnSeparator0
			// 
			this.btnSeparator0.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// btnSeparator1
			// 
			this.btnSeparator1.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// btnSeparator2
			// 
			this.btnSeparator2.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// btnSeparator3
			// 
			this.btnSeparator3.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// btnSeparator4
			// 
			this.btnSeparator4.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// btnSeparator5
			// 
			this.btnSeparator5.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// PrintPreviewBar
			// 
			this.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
			this.ButtonSize = new System.Drawing.Size(16, 16);
			this.ImageList = imageList;
			this.Size = new System.Drawing.Size(448, 19);

		}

		#endregion
		#region Button manipulations
		/// <summary>
		/// Linear search that skips buttons of other types and returns the first match.
		/// </summary>
		private ToolBarButton GetButtonByID (string btnID) {
			for(int i = 0; Buttons.Count > i; i++) {
				if(Buttons[i] is PrintPreviewBarButton && ((PrintPreviewBarButton)Buttons[i]).ID == btnID)
					return Buttons[i];
			}
			return dummyButton;
		}
		/// <summary>
		/// Appends one button per ID, most of them disabled until UpdateButtons decides;
		/// ClosePreview is left enabled, and Customize and PageHeaderFooter are hidden. Each call
		/// appends a full new set, and because GetButtonByID returns the first match, a second
		/// call's buttons are not reached by the Button* properties.
		/// </summary>
		public  void FillButtons(){
			PrintPreviewBarButton btnZoom = new PrintPreviewBarButton(btnID_Zoom);
			btnZoom.Enabled = false;	
			// Position of this button's picture in imageList.
			btnZoom.ImageIndex = 6;
			btnZoom.Style = ToolBarButtonStyle.DropDownButton;
			PrintPreviewBarButton btnNextPage = new PrintPreviewBarButton(btnID_ShowNextPage);
			btnNextPage.Enabled = false;
			btnNextPage.ImageIndex = 9;
			PrintPreviewBarButton btnMultiplePage = new PrintPreviewBarButton(btnID_MultiplePageDialog);
			btnMultiplePage.Enabled = false;
			btnMultiplePage.ImageIndex = 11;
			btnMultiplePage.Style = ToolBarButtonStyle.ToggleButton;
			PrintPreviewBarButton btnZoomIn = new PrintPreviewBarButton(btnID_ZoomIn);
			btnZoomIn.Enabled = false;
			btnZoomIn.ImageIndex = 4;
			PrintPreviewBarButton btnZoomOut = new PrintPreviewBarButton(btnID_ZoomOut);
			btnZoomOut.Enabled = false;
			btnZoomOut.ImageIndex = 5;
			PrintPreviewBarButton btnLastPage = new PrintPreviewBarButton(btnID_ShowLastPage);
			btnLastPage.Enabled = false;
			btnLastPage.ImageIndex = 10;
			PrintPreviewBarButton btnPrevPage = new PrintPreviewBarButton(btnID_ShowPrevPage);
			btnPrevPage.Enabled = false;
			btnPrevPage.ImageIndex = 8;
			PrintPreviewBarButton btnFirstPage = new PrintPreviewBarButton(btnID_ShowFirstPage);
			btnFirstPage.Enabled = false;
			btnFirstPage.ImageIndex = 7;
			PrintPreviewBarButton btnPrint = new PrintPreviewBarButton(btnID_Print);
			btnPrint.Enabled = false;
			btnPrint.ImageIndex = 0;
			btnPrint.Style = ToolBarButtonStyle.ToggleButton;
			PrintPreviewBarButton btnPageSetup = new PrintPreviewBarButton(btnID_PageSetup);
			btnPageSetup.Enabled = false;
			btnPageSetup.ImageIndex = 2;
			btnPageSetup.Style = ToolBarButtonStyle.ToggleButton;
			PrintPreviewBarButton btnMagnifier = new PrintPreviewBarButton(btnID_Magnifier);
			btnMagnifier.Enabled = false;
			btnMagnifier.ImageIndex = 3;
			btnMagnifier.Style = ToolBarButtonStyle.ToggleButton;
			PrintPreviewBarButton btnPrintDirect = new PrintPreviewBarButton(btnID_PrintDirect);
			btnPrintDirect.Enabled = false;
			btnPrintDirect.ImageIndex = 1;
			PrintPreviewBarButton btnClosePreview = new PrintPreviewBarButton(btnID_ClosePreview);
			btnClosePreview.ImageIndex = 13;
			PrintPreviewBarButton btnBackgr = new PrintPreviewBarButton(btnID_Background);
			btnBackgr.Enabled = false;
			btnBackgr.ImageIndex = 12;
			btnBackgr.Style = ToolBarButtonStyle.ToggleButton;
			PrintPreviewBarButton btnCustomize = new PrintPreviewBarButton(btnID_Customize);
			btnCustomize.ImageIndex = 14;
			btnCustomize.Style = ToolBarButtonStyle.ToggleButton;
			btnCustomize.Visible = false;
			PrintPreviewBarButton btnHeaderFooter = new PrintPreviewBarButton(btnID_PageHFDialog);
			btnHeaderFooter.ImageIndex = 15;
			btnHeaderFooter.Visible = false;
			PrintPreviewBarButton btnHandTool = new PrintPreviewBarButton(btnID_HandTool);
			btnHandTool.Enabled = false;
			btnHandTool.ImageIndex = 16;
			btnHandTool.Style = ToolBarButtonStyle.ToggleButton;
			PrintPreviewBarButton btnSaveFileDialog = new PrintPreviewBarButton(btnID_saveFileDialog);
			btnSaveFileDialog.Enabled = false;
			btnSaveFileDialog.ImageIndex = 18;
			btnSaveFileDialog.Style=ToolBarButtonStyle.DropDownButton;
			PrintPreviewBarButton btnSendFileDialog = new PrintPreviewBarButton(btnID_SendFileDialog);
			btnSendFileDialog.Enabled = false;
			btnSendFileDialog.ImageIndex = 17;
			btnSendFileDialog.Style = ToolBarButtonStyle.DropDownButton;
			// The array order is the on-screen order, with the separators splitting the buttons
			// into groups.
			this.Buttons.AddRange(new ToolBarButton[] {
														  btnHandTool,
														  btnSeparator0,
														  btnCustomize,
														  btnPrint,
														  btnPrintDirect,
														  btnPageSetup,
														  btnHeaderFooter,
														  btnSeparator1,
														  btnMagnifier,
														  btnZoomIn,
														  btnZoomOut,
														  btnZoom,
														  btnSeparator2,
														  btnFirstPage,
														  btnPrevPage,
														  btnNextPage,
														  btnLastPage,
														  btnSeparator3,
														  btnMultiplePage,
														  btnBackgr,
														  btnSeparator4,
														  btnSaveFileDialog,
														  btnSendFileDialog,
														  btnSeparator5,
														  btnClosePreview
													  });
			// Menus and states are set once the buttons are added, as the lookups return the dummy
			// button before; UpdateButtons sets them again on every document change.
			UpdateButtons();

			// Tooltips come from PreviewLocalizer, so they follow the current localization.
			btnHandTool.ToolTipText = PreviewLocalizer.GetString(PreviewStringId.TB_HandToolBtn_ToolTip);
			btnSaveFileDialog.ToolTipText = PreviewLocalizer.GetString(PreviewStringId.TB_SaveAsBtn_ToolTip);
			btnSendFileDialog.ToolTipText = PreviewLocalizer.GetString(PreviewStringId.TB_SendMailBtn_ToolTip);
			btnNextPage.ToolTipText = PreviewLocalizer.GetString(PreviewStringId.TB_NextPageBtn_ToolTip);
			btnZoom.ToolTipText = PreviewLocalizer.GetString(PreviewStringId.TB_ZoomBtn_ToolTip);
			btnMultiplePage.ToolTipText = PreviewLocalizer.GetString(PreviewStringId.TB_MultiplePagesBtn_ToolTip);
			btnZoomIn.ToolTipText = PreviewLocalizer.GetString(PreviewStringId.TB_ZoomInBtn_ToolTip);
			btnZoomOut.ToolTipText = PreviewLocalizer.GetString(PreviewStringId.TB_ZoomOutBtn_ToolTip);
			btnLastPage.ToolTipText = PreviewLocalizer.GetString(PreviewStringId.TB_LastPageBtn_ToolTip);
			btnPrevPage.ToolTipText = PreviewLocalizer.GetString(PreviewStringId.TB_PreviousPageBtn_ToolTip);
			btnFirstPage.ToolTipText = PreviewLocalizer.GetString(PreviewStringId.TB_FirstPageBtn_ToolTip);
			btnPrint.ToolTipText = PreviewLocalizer.GetString(PreviewStringId.TB_PrintBtn_ToolTip);
			btnPageSetup.ToolTipText = PreviewLocalizer.GetString(PreviewStringId.TB_PageSetupBtn_ToolTip);
			btnMagnifier.ToolTipText = PreviewLocalizer.GetString(PreviewStringId.TB_MagnifierBtn_ToolTip);
			btnPrintDirect.ToolTipText = PreviewLocalizer.GetString(PreviewStringId.TB_PrintDirectBtn_ToolTip);
			btnClosePreview.ToolTipText = PreviewLocalizer.GetString(PreviewStringId.TB_ClosePreviewBtn_ToolTip);
			btnBackgr.ToolTipText = PreviewLocalizer.GetString(PreviewStringId.TB_BackGroundBtn_ToolTip);
			btnCustomize.ToolTipText = PreviewLocalizer.GetString(PreviewStringId.TB_CustomizeBtn_ToolTip);
			btnHeaderFooter.ToolTipText = PreviewLocalizer.GetString(PreviewStringId.TB_HeadFootBtn_ToolTip);
		}
		/// <summary>
		/// Returns true only while the page popup is visible, after passing it the key; false tells
		/// the caller that the key was not used.
		/// </summary>
		internal bool HandleKey(Keys key) {
			if(!pageDialog.Visible)				
				return false;
			pageDialog.HandleKey(key);
			return true;
		}
		/// <summary>
		/// Walks back from the button before the given one; the condition i &gt; 0 leaves index 0
		/// unchecked, and a button not on the bar (IndexOf -1) gives start -2, so null is returned.
		/// With the FillButtons layout, ButtonPrint at index 3 starts at 2 (Customize) and returns
		/// btnSeparator0 at index 1.
		/// </summary>
		public ToolBarButton GetPrevSeparator(ToolBarButton button) {
			int start = Buttons.IndexOf(button) - 1;
			for(int i = start; i > 0; i--) {
				if(Buttons[i].Style == ToolBarButtonStyle.Separator)
					return Buttons[i];
			}
			return null;
		}
		/// <summary>
		/// Walks forward from the button after the given one. ButtonPrint at 3 starts at 4 and
		/// returns btnSeparator1 at 7; a button not on the bar gives start 0, so the first
		/// separator on the bar is returned.
		/// </summary>
		public ToolBarButton GetNextSeparator(ToolBarButton button) {
			int start = Buttons.IndexOf(button) + 1;
			for(int i = start; i < Buttons.Count; i++) {
				if(Buttons[i].Style == ToolBarButtonStyle.Separator)
					return Buttons[i];
			}
			return null;
		}
		/// <summary>
		/// The button rectangle is in toolbar client coordinates, so it is converted to screen
		/// coordinates to open the popup at the button; the grid limits come from printControl.
		/// </summary>
		private void ShowPageDialog(ToolBarButton button) {
			Rectangle btnBounds = button.Rectangle;
			btnBounds = button.Parent.RectangleToScreen(btnBounds);
			pageDialog.MaxPageColumns = this.printControl.MaxPageColumns;
			pageDialog.MaxPageRows = this.printControl.MaxPageRows;
			pageDialog.ShowPopup(btnBounds, this);
		}
		/// <summary>
		/// The page color changes only when the dialog returns OK; the dialog is disposed in both
		/// cases.
		/// </summary>
		private void SetBackground() {
			ColorDialog colorDlg = new ColorDialog();
			if(DialogRunner.ShowDialog(colorDlg) == DialogResult.OK){
				PrintingSystem.Graph.PageBackColor = colorDlg.Color;
			}
			colorDlg.Dispose();
		}
 		#region ButtonClickHandler
		/// <summary>
		/// The base call raises ButtonClick first, then the built-in action runs, and the active
		/// link, if any, gets the same button last. A button that is not a PrintPreviewBarButton
		/// reaches HandleButtonClick as null and is ignored there.
		/// </summary>
		protected override void OnButtonClick(ToolBarButtonClickEventArgs e){
			base.OnButtonClick (e);
			HandleButtonClick(e.Button as PrintPreviewBarButton);
			if(this.PrintingSystem != null && this.PrintingSystem.ActiveLink != null)
				this.PrintingSystem.ActiveLink.OnToolbarButtonClick(e.Button);
		}
		/// <summary>
		/// IDs without an entry, such as Zoom, Customize and PageHeaderFooter, do nothing here and
		/// are left to ButtonClick subscribers and the active link.
		/// </summary>
		private void HandleButtonClick(PrintPreviewBarButton btn) {
			if(buttonCommands == null){
				// Room for the 16 entries below at a 0.5 load factor.
				System.Collections.Hashtable commands = new System.Collections.Hashtable(32, 0.5f);
				commands.Add(PrintPreviewBar.btnID_Print, 0);
				commands.Add(PrintPreviewBar.btnID_PrintDirect, 1);
				commands.Add(PrintPreviewBar.btnID_PageSetup, 2);
				commands.Add(PrintPreviewBar.btnID_Magnifier, 3); 
				commands.Add(PrintPreviewBar.btnID_ZoomIn, 4);
				commands.Add(PrintPreviewBar.btnID_ZoomOut, 5); 
				commands.Add(PrintPreviewBar.btnID_ShowFirstPage, 6);
				commands.Add(PrintPreviewBar.btnID_ShowPrevPage, 7);
				commands.Add(PrintPreviewBar.btnID_ShowNextPage, 8); 
				commands.Add(PrintPreviewBar.btnID_ShowLastPage, 9);
				commands.Add(PrintPreviewBar.btnID_MultiplePageDialog, 10);
				commands.Add(PrintPreviewBar.btnID_Background, 11); 
				commands.Add(PrintPreviewBar.btnID_ClosePreview, 12);
				commands.Add(PrintPreviewBar.btnID_HandTool, 13);
				commands.Add(PrintPreviewBar.btnID_saveFileDialog, 14);
				commands.Add(PrintPreviewBar.btnID_SendFileDialog, 15);
				buttonCommands = commands;
			}
			if(btn == null || btn.ID == null || buttonCommands[btn.ID] == null)
				return;                
			switch((int)buttonCommands[btn.ID]) {
				// Toggle-style buttons that open a dialog are released afterwards, so they look
				// pushed only while their dialog is open.
				case 0: {//btnID_Print
					PrintingSystem.PrintDlg();
					btn.Pushed = false;
					break;
				}
				case 1: {//btnID_PrintDirect
					PrintingSystem.Print();
					break;
				}
				case 2: {//btnID_PageSetup
					PrintingSystem.PageSetup();
					btn.Pushed = false;
					break;
				}
				// Magnifier and hand tool exclude each other: each clears the other's pushed state
				// and control mode, then takes its own mode from its own toggle. With the hand
				// tool on, a magnifier click sets HandTool false and AutoZoom true.
				case 3: {//btnID_Magnifier
					printControl.HandTool = ButtonHandTool.Pushed = false;
					printControl.AutoZoom = btn.Pushed;
					break;
				}
				case 4: {//btnID_ZoomIn
					printControl.ZoomIn();
					break;
				}
				case 5: {//btnID_ZoomOut
					printControl.ZoomOut();
					break;
				}
				case 6: {//btnID_ShowFirstPage
					printControl.SelectFirstPage();
					break;
				}
				case 7: {//btnID_ShowPrevPage
					printControl.SelectPrevPage();
					break;
				}
				case 8: {//btnID_ShowNextPage
					printControl.SelectNextPage();
					break;
				}
				case 9: {//btnID_ShowLastPage
					printControl.SelectLastPage();
					break;
				}
				case 10: {//btnID_MultiplePageDialog
					// Takes the toggle's pushed state after the click as the value for mouse
					// selection in the popup.
					pageDialog.CanMouseSelect = ButtonClickedByMouse(btn);
					ShowPageDialog(btn);
					break;
				}
				case 11: {//btnID_Background
					SetBackground();
					btn.Pushed = false;
					break;
				}
				case 12: {//btnID_ClosePreview
					// Closes the form hosting the bar; with no form the click has no effect.
					Form frm = this.FindForm();
					if(frm != null)
						frm.Close();
					break;
				}
				case 13: {//btnID_HandTool
					printControl.AutoZoom = ButtonMagnifier.Pushed = false;
					printControl.HandTool = btn.Pushed;
					break;
				}
				// Saves or sends in the format already checked in the matching drop-down menu,
				// without showing the menu.
				case 14: {
					Export();    
					break;
				}
				case 15: {
					SendEmail();
					break;
				}
			}
		}
		private bool ButtonClickedByMouse(ToolBarButton button) {
			return button.Pushed;
		}
		/// <summary>
		/// "150%" splits into "150" and "", giving 150. Split always returns at least one element,
		/// so the value comes from Convert.ToInt32, which throws FormatException for text that is
		/// not a number.
		/// </summary>
		private int ZoomFromString(string s){
			string[] str = s.Split(new char[]{'%'});
			if(str.Length <= 0) return -1;
			return Convert.ToInt32(str[0]);
		}
		#endregion
		/// <summary>
		/// "75%" gives 75, so Zoom becomes 0.75; only values above zero are applied.
		/// </summary>
		private void menuItem_Click(object sender, System.EventArgs e) {
			if(sender is MenuItem) {
				MenuItem item = (MenuItem)sender;
				int zoom = ZoomFromString(item.Text);
				if(zoom > 0){
					printControl.Zoom = zoom / 100F;
				}
			}
		}
		#region Export
		/// <summary>
		/// Picking a format makes it the only checked item and exports at once; the sender must be
		/// a MenuItem for the cast.
		/// </summary>
		private void HandleExportEvent(object sender, EventArgs e) {
			exportMenu.UncheckItems((MenuItem)sender);
			Export();
		}
		private void HandleSendEvent(object sender, EventArgs e) {
			sendMenu.UncheckItems((MenuItem)sender);
			SendEmail();
		}
		#region internal routines
		/// <summary>
		/// Uses whichever item is checked in exportMenu, PDF at first.
		/// </summary>
		private void Export() {
			ExecExport(exportMenu);    
		}
		/// <summary>
		/// ExecExport first lets the user save the document; mail is only sent when the save dialog
		/// left a non-empty file name; a cancelled dialog leaves none.
		/// </summary>
		private void SendEmail() {
			ExecExport(sendMenu);
			if(saveDialog!=null && saveDialog.FileName.Length > 0){
				string text = "";
				// Any exception while reading the user name leaves the subject empty.
				try {
					text = "From " + SystemInformation.UserName;
				} catch {}
				// The MAPI constructor does the whole send; this.Handle parents the mail windows.
				new MAPI(this.Handle, saveDialog.FileName, text, " ");
			}
		}
		#region classMAPI
		/// <summary>
		/// Sends the saved file as a single attachment through Simple MAPI; all the work (logon,
		/// send, freeing the attachment, logoff) runs inside the constructor, so creating an
		/// instance is the whole operation.
		/// </summary>
		private class MAPI {
			#region MAPI const
			/// <summary>
			/// MapiLogonUI is the flag for the second logon try, MAPI_DIALOG makes MAPISendMail
			/// open the compose window, and MAPI_USER_ABORT is compared with its return code.
			/// </summary>
			private const int MapiLogonUI			= 0x00000001;
			private const int MAPI_DIALOG			= 0x00000008;
			private const int MAPI_USER_ABORT		= 0x00000001;
			#endregion
			/// <summary>
			/// MapiMessage is a class with sequential layout, so it is passed to native code as a
			/// pointer to the structure, with its strings marshalled as ANSI.
			/// </summary>
			[DllImport("MAPI32.DLL", EntryPoint = "MAPISendMail", CharSet = CharSet.Ansi)]
			private static extern int MAPISendMail(IntPtr Session, IntPtr UIParam, MapiMessage Message, int Flags, int Reserved);
			[DllImport("MAPI32.DLL", EntryPoint = "MAPILogon", CharSet = CharSet.Ansi)]
			private static extern int MAPILogon(IntPtr hwnd, string ProfileName, string Password, int Flags, int Reserved, ref IntPtr Session);			
			[DllImport("MAPI32.DLL", EntryPoint = "MAPILogoff", CharSet = CharSet.Ansi)]
			private static extern int MAPILogoff(IntPtr Session, IntPtr UIParam, int Flags, int Reserved);
			private string filePath = string.Empty;
			private string subject = string.Empty;
			private string body = string.Empty;
			#region internal fields
			/// <summary>
			/// handle is set by Logon and session is filled by MAPILogon; both are reused for
			/// sending and logoff.
			/// </summary>
			private IntPtr handle = IntPtr.Zero;
			private IntPtr session = IntPtr.Zero;
			private MapiMessage msg = null;
			#endregion
			#region constructors
			/// <summary>
			/// The order matters: Logon sets the session and window handle that CreateMessage sends
			/// with, and Disposing frees the attachment and logs off only after the send returns.
			/// </summary>
			public MAPI(IntPtr handle, string filePath, string mailSubject, string mailBody) {
				this.filePath = filePath;
				this.subject = mailSubject;
				this.body = mailBody;
				this.msg = new MapiMessage();
				Logon(handle);
				CreateMessage();
				Disposing();
			}
			#endregion
			#region private routines
			/// <summary>
			/// No recipients are set (RecipCount stays 0), so the compose dialog lets the user add
			/// them; any result other than success or user abort is shown in a message box.
			/// </summary>
			private void CreateMessage() {
				msg.Subject = subject;
				msg.NoteText = body;
				msg.Files = AttachmentFile();	// appended file
				msg.FileCount = 1;
				int result = MAPISendMail(session, handle, msg, MAPI_DIALOG, 0);
				// MAPI_USER_ABORT is the user closing the compose window unsent.
				if(result != 0 && result != MAPI_USER_ABORT) MessageBox.Show("The mail was not sent (Simple MAPI error " + result + ").");
			}
			/// <summary>
			/// Allocates unmanaged memory for one MapiFileDesc, which Disposing frees after the
			/// send. A Position of -1 tells Simple MAPI not to place the attachment inside the note
			/// text; FileName is the name shown and PathName the full path.
			/// </summary>
			private IntPtr AttachmentFile() {
				if(filePath.Equals(string.Empty)) {
					return IntPtr.Zero;
				}
				else {
					Type structType = typeof(MapiFileDesc);
					int size = Marshal.SizeOf(structType);
					IntPtr filePtr = Marshal.AllocHGlobal(size);
					MapiFileDesc file = new MapiFileDesc();
					file.Position = -1;
					file.FileName = Path.GetFileName(filePath);
					file.PathName = filePath;
					// fDeleteOld is false because the block is freshly allocated and holds no
					// earlier strings; the unmanaged string copies made here are freed by
					// DestroyStructure.
					Marshal.StructureToPtr(file, filePtr, false);
					return filePtr;
				}
			}
			/// <summary>
			/// Tries a silent logon to the default profile first, then retries with the logon UI;
			/// if both fail, session stays IntPtr.Zero and MAPISendMail is called with it.
			/// </summary>
			private void Logon(IntPtr hwnd) {
				handle = hwnd;
				if(MAPILogon(hwnd, null, null, 0, 0, ref session) != 0) {
					MAPILogon(hwnd, null, null, MapiLogonUI, 0, ref session);
				}
			}
			/// <summary>
			/// DestroyStructure frees the unmanaged strings made by StructureToPtr before
			/// FreeHGlobal frees the block itself; logoff happens only when a session was opened.
			/// </summary>
			private void Disposing() {
				if(this.msg.Files!= IntPtr.Zero) {
					Marshal.DestroyStructure(this.msg.Files, typeof(MapiFileDesc));
					Marshal.FreeHGlobal(this.msg.Files);
					this.msg= null;
				}
				if(session != IntPtr.Zero) MAPILogoff(session, handle, 0, 0);
			}
			#endregion
		}
		#endregion
		#region classMapiMessage
		/// <summary>
		/// Mirrors the Simple MAPI message structure in sequential layout, so field order and types
		/// must match the native definition; strings default to empty rather than null.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		private class MapiMessage {
			public int Reserved = 0;
			public string Subject = string.Empty;
			public string NoteText = string.Empty;
			public string MessageType = string.Empty;
			public string DateReceived = string.Empty;
			public string ConversationID = string.Empty;
			public int Flags = 0;
			public IntPtr Originator = IntPtr.Zero;
			public int RecipCount = 0;
			public IntPtr Recips = IntPtr.Zero;
			public int FileCount = 0;
			public IntPtr Files = IntPtr.Zero;
		}
		#endregion
		#region classMapiRecipDesc
		/// <summary>
		/// Sequential layout of the Simple MAPI recipient descriptor; the field order must follow
		/// the native structure.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		internal class MapiRecipDesc {
			public int Reserved = 0;
			public int RecipClass = 0;
			public string Name = string.Empty;
			public string Address = string.Empty;
			public int EIDSize = 0;
			public IntPtr EntryID = IntPtr.Zero;
		}
		#endregion
		#region classMapiFileDesc
		/// <summary>
		/// Sequential layout of the Simple MAPI attachment descriptor, filled by AttachmentFile.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		private  class MapiFileDesc {
			public int Reserved = 0;
			public int Flags = 0;
			public int Position;
			public string PathName = string.Empty;
			public string FileName = string.Empty;
			public IntPtr FileType = IntPtr.Zero;
		}
		#endregion
		/// <summary>
		/// The Graphic item wins over the others; otherwise the first checked item in PDF, TXT,
		/// CSV, MHT, XLS, RTF, HTML order sets the starting filter, and none checked gives 0. With
		/// XLS checked, the dialog opens on the fifth filter, Excel.
		/// </summary>
		private void ExecExport(ExportContextMenu menu) {
			if(menu.ItemImage.Checked) {
				SaveToGraphicDocument();
				return;
			}
			// These indexes are 1-based to match SaveFileDialog.FilterIndex, and must follow the
			// pair order of the filter string in SaveToDocument (PDF=1 ... RTF=6, HTML=7).
			int filterIndex = menu.ItemPDF.Checked ? idxPdf :
							  menu.ItemTXT.Checked ? idxTxt :
							  menu.ItemCSV.Checked ? idxCsv :
							  menu.ItemMHT.Checked ? idxMht :
							  menu.ItemXLS.Checked ? idxXls :
							  menu.ItemRTF.Checked ? idxRtf :
							  menu.ItemHTML.Checked ? idxHtml : 0;
			SaveToDocument(filterIndex);
		}
		/// <summary>
		/// The switch reads the FilterIndex the user left in the dialog, not the one passed in, so
		/// a user who changes the filter gets that format.
		/// </summary>
		private void SaveToDocument(int filterIndex) {
			string filter = "PDF Document|*.pdf|" +
				"Text Document|*.txt|" +
				"CSV Document|*.csv|" +
				"MHT Document|*.mht|" +
				"Excel Document|*.xls|" +
				"Rich Text Document|*.rtf|" +
				"HTML Document|*.html";
			if(ShowSaveDialog(filter, filterIndex)) {
				// The name of CharSet.Auto is passed to ExportToMht as its code page name.
				string codePageName = CharSet.Auto.ToString();
				switch(saveDialog.FilterIndex) {
						// PDF
					case idxPdf: {	
							this.PrintingSystem.ExportToPdf(saveDialog.FileName);
							break;
						}
						// Text
					case idxTxt: {	
							this.PrintingSystem.ExportToText(saveDialog.FileName);
							break;
						}
						// Csv
					case idxCsv: {	
							// CSV is written as text using the current culture's list separator,
							// for example "," under en-US.
							this.PrintingSystem.ExportToText(saveDialog.FileName, 
								CultureInfo.CurrentCulture.TextInfo.ListSeparator,true);
							break;
						}
						// Mht
					case idxMht: {	
							this.PrintingSystem.ExportToMht(saveDialog.FileName, codePageName);
							break;
						}
						// Xls, Excel95
					case idxXls: {	
							this.PrintingSystem.ExportToXls(saveDialog.FileName, true);
							break;
						}
						// Rtf
					case idxRtf: {	
							this.PrintingSystem.ExportToRtf(saveDialog.FileName);
							break;
						}
						// Html
					case idxHtml: {
							this.PrintingSystem.ExportToHtml(saveDialog.FileName);
							break;
						}
				}
			}
		}
		private void SaveToGraphicDocument() {
			#region graphic filter for saveFileDialog
			string filter = "BMP Bitmap Format|*.bmp|" +
				"GIF Graphics Interchange Format|*.gif|" +
				"JPEG File Interchange Format|*.jpg|" +
				"PNG Portable Network Graphics Format|*.png|" +
				"EXIF Exchangeable Image File|*.exif|" +
				"EMF Enhanced Windows Metafile|*.emf|" +    
				"WMF Windows Metafile|*.wmf";
			#endregion
			// The dialog starts with FilterIndex 0, and a position outside 1 to 7 gives a null
			// format, so nothing is exported.
			if(ShowSaveDialog(filter, 0)) {
				ImageFormat format = GetImageFormat(saveDialog.FilterIndex);
				if(format != null)
					this.PrintingSystem.ExportToImage(saveDialog.FileName, format);
			}
		}
		/// <summary>
		/// Picking the fourth filter, PNG, gives FilterIndex 4, which is idxPng and returns
		/// ImageFormat.Png.
		/// </summary>
		private ImageFormat GetImageFormat(int index) {
			switch(index) {
				case idxBmp: return ImageFormat.Bmp;
				case idxGif: return ImageFormat.Gif;
				case idxJpeg: return ImageFormat.Jpeg;
				case idxPng: return ImageFormat.Png;
				case idxExif: return ImageFormat.Exif;
				case idxEmf: return ImageFormat.Emf;
				case idxWmf: return ImageFormat.Wmf;
				default: return null;
			}
		}
		/// <summary>
		/// A new dialog is created on each call and kept in saveDialog, which SendEmail later reads
		/// for the saved file path; a cancelled dialog is left no file name.
		/// </summary>
		private bool ShowSaveDialog(string filter, int filterIndex) {
			// Only one dialog is held at a time; the previous one is disposed before a new one
			// takes its place.
			if(saveDialog != null) saveDialog.Dispose();
			saveDialog = new SaveFileDialog();
			saveDialog.Title = "Save As";
			// The document name is offered as the file name to start from.
			saveDialog.FileName = PrintingSystem.Document.Name;
			saveDialog.Filter = filter;
			saveDialog.FilterIndex = filterIndex;
			DialogResult result = DialogRunner.ShowDialog(saveDialog);
			if(result != DialogResult.OK) saveDialog.FileName = string.Empty;
			// True only for OK together with a non-empty name.
			return (result == DialogResult.OK && saveDialog.FileName.Length > 0);
		}
		#endregion
		#region Menus
		#region class BaseExportMenu
		/// <summary>
		/// Eight format items with PDF checked at first, all raising the one handler passed in. The
		/// on-screen order differs from the filter order: HTML comes second here but is filter 7.
		/// </summary>
		private class ExportContextMenu : ContextMenu {
			private MenuItem miPDF = new MenuItem("Pdf Document");
			private MenuItem miHTML = new MenuItem("Html Document");
			private MenuItem miTXT = new MenuItem("Txt Document");
			private MenuItem miCSV = new MenuItem("Csv Document");
			private MenuItem miMHT = new MenuItem("Mht Document");
			private MenuItem miXLS = new MenuItem("Xls Document");
			private MenuItem miRTF = new MenuItem("Rtf Document");
			private MenuItem miImage = new MenuItem("Graphic Document");
			public ExportContextMenu(EventHandler handler) {
				MenuItems.AddRange(new MenuItem[] {
					miPDF,miHTML,miTXT,miCSV,miMHT,miXLS,miRTF,miImage });
				miPDF.Checked = true;
				foreach(MenuItem mi in MenuItems) {
					mi.Click += handler;
				}
			}
			public MenuItem ItemPDF { get { return miPDF ; } }
			public MenuItem ItemHTML { get { return miHTML ; } }
			public MenuItem ItemTXT { get { return miTXT ; } }
			public MenuItem ItemCSV { get { return miCSV; } }
			public MenuItem ItemMHT { get { return miMHT; } }
			public MenuItem ItemXLS { get { return miXLS; } }
			public MenuItem ItemRTF { get { return miRTF; } }
			public MenuItem ItemImage {	get { return miImage; } }
			/// <summary>
			/// Clears every item and then checks the clicked one, so ExecExport sees one choice; an
			/// item from another menu would leave this menu with none checked and a starting filter
			/// of 0.
			/// </summary>
			public void UncheckItems(MenuItem exceptItem) {
				foreach(MenuItem mi in MenuItems) {
					mi.Checked = false;
				}
				exceptItem.Checked = true;
			}
		}
		#endregion

		#endregion

		#endregion
		#endregion
		#region callback for toolBarDialog
		/// <summary>
		/// Releases the toggle and applies the selected columns and rows to the control each time
		/// the popup closes.
		/// </summary>
		private void pageDialog_OnHidePopup(object sender, EventArgs e) {
			ButtonMultiplePageDialog.Pushed = false;
			printControl.SetPageView(pageDialog.SelectedColumns, pageDialog.SelectedRows);
		}
		#endregion
		#region PrintControl support
		#region events handle
		/// <summary>
		/// A new document can change the page count from zero, so every button and the drop-down
		/// menus are refreshed; a page change only affects navigation.
		/// </summary>
		private void pc_DocumentChanged(object sender, EventArgs e) {
			UpdateButtons();
		}
		private void pc_SelectedPageChanged(object sender, PageEventArgs e) {
			UpdateNavigationButtons();
		}
		#endregion
		/// <summary>
		/// ClosePreview and Customize are not in the list, so their states stay as FillButtons set
		/// them. AddContextMenu runs on each call, so the menus reach the real buttons once they
		/// exist.
		/// </summary>
		private void UpdateButtons() {
			bool enabled = PageCount > 0;
			SetButtonState(enabled, ButtonSaveFileDialog,
				ButtonSendFileDialog,
				ButtonHandTool,
				ButtonPrint, ButtonPrintDirect, ButtonPageSetup,
				ButtonPageHFDialog, ButtonMagnifier,
				ButtonZoomIn, ButtonZoomOut, ButtonZoom,
				ButtonMultiplePageDialog, ButtonBackground);
			UpdateNavigationButtons();
			AddContextMenu();
		}
		/// <summary>
		/// With 5 pages, index 0 disables first and previous and enables next and last, while index
		/// 4 does the reverse; with one page or none, all four are disabled.
		/// </summary>
		private void UpdateNavigationButtons() {
			if(printControl == null) {
				SetButtonState(false, ButtonShowPrevPage, ButtonShowFirstPage,
					ButtonShowNextPage, ButtonShowLastPage);
				return;
			}
			int pageIndex = this.printControl.SelectedPageIndex;
			bool state = PageCount > 1 && pageIndex > 0;
			SetButtonState(state, ButtonShowPrevPage, ButtonShowFirstPage);
			state = PageCount > 1 && pageIndex < PageCount - 1;
			SetButtonState(state, ButtonShowNextPage, ButtonShowLastPage);
		}
		/// <summary>
		/// Skips null entries, so callers may pass buttons that are not there.
		/// </summary>
		private void SetButtonState(bool enabled, params ToolBarButton[] buttons) {
			foreach(ToolBarButton btn in buttons) {
				if(btn != null)
					btn.Enabled = enabled;
			}
		}
		#endregion
		#region support for Context menu 
		/// <summary>
		/// The cast truncates, so Zoom 1.5 gives 150 and ticks "150%"; no item is ticked when the
		/// zoom matches no entry. The toolbar then takes focus.
		/// </summary>
		private void contextZoomMenu_Popup(object sender, EventArgs e) {
			int itemZoom = (int)(printControl.Zoom * 100F);
			foreach(MenuItem item in contextZoomMenu.MenuItems) {
				item.Checked = (ZoomFromString(item.Text) == itemZoom);
			}
			Focus();
		}
		/// <summary>
		/// The buttons are found by ID, so before FillButtons these menus are assigned to
		/// dummyButton.
		/// </summary>
		private void AddContextMenu() {
			ButtonZoom.DropDownMenu = contextZoomMenu;
			ButtonSaveFileDialog.DropDownMenu = exportMenu;
			ButtonSendFileDialog.DropDownMenu = sendMenu;
		}

		#endregion
	}
	#endregion
}
