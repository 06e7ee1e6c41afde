/*
 * A preview window that hosts a docked PrintControl, with a PrintPreviewBar toolbar and a
 * PrintPreviewStatus bar placed inside that control. A static message filter catches key-down
 * messages for the whole application. Whenever a preview form is the active form, the filter
 * passes each key to it, and the form sends the key to the toolbar if the toolbar has focus,
 * otherwise to the print control. The constructor restores window state, bounds and zoom from a
 * registry-serialized PreviewLayout, and OnClosing writes them back while SaveState is true.
 * OnClosed reactivates the owner window.
 */
namespace DevExpress.SolriNex.Controls.XtraPrinting.Preview {
	using System;
	using System.Windows.Forms;
	using System.Drawing;
	using System.Drawing.Printing;
	using System.ComponentModel;
	using System.Diagnostics.CodeAnalysis;
	using DevExpress.SolriNex.Controls.XtraPrinting;
	using DevExpress.SolriNex.Controls.XtraPrinting.Control;
	using DevExpress.SolriNex.Controls.XtraPrinting.Localization;
	using DevExpress.SolriNex.Controls.Utils;
	using DevExpress.SolriNex.Controls.Utils.Serializing;
	using System.Reflection;

	public class PrintPreviewForm : System.Windows.Forms.Form, IAccessible {
		/// <summary>
		/// The static constructor registers this filter once. Returning true from PreFilterMessage
		/// consumes the message, so it is not dispatched to the focused control.
		/// </summary>
		class MessageHandler : IMessageFilter {
			/// <summary>
			/// WM_KEYDOWN, whose WParam carries the virtual-key code that GetKey casts to Keys.
			/// </summary>
			const int keyPressedMessage = 0x100;

			public bool PreFilterMessage(ref Message m) {
				// The filter acts only while a preview form is the active form. When it isn't, or
				// when HandleKey declines the key, the message is dispatched as usual.
				return m.Msg == keyPressedMessage && Form.ActiveForm is PrintPreviewForm && ((PrintPreviewForm)Form.ActiveForm).HandleKey(GetKey(m));
			}
			Keys GetKey(Message m) {
				return (Keys)m.WParam.ToInt32();
			}
		}
		[Browsable(false)]
		public PrintPreviewBar PrintPreviewBar {
			get { return toolBar; }
		}
		[Browsable(false)]
		public DevExpress.SolriNex.Controls.XtraPrinting.Control.PrintControl PrintControl {
			get { return printControl;	}
		}
		[Browsable(false)]
		public int SelectedPageIndex { 
			get { return printControl.SelectedPageIndex; } 
			set { printControl.SelectedPageIndex = value; } 
		}
		/// <summary>
		/// Window bounds, window state and zoom kept between sessions. The serializer writes and
		/// reads only the three properties marked XtraSerializableProperty.
		/// </summary>
		class PreviewLayout : IXtraSerializable {
			float zoom = 1;
			RectangleConverter conv = new RectangleConverter();
			Rectangle bounds = Rectangle.Empty;
			System.Windows.Forms.FormWindowState windowState = FormWindowState.Normal;
			[XtraSerializableProperty]
			public Rectangle Bounds {
				get { return bounds; }
				set { bounds = value; }
			}
			[XtraSerializableProperty]
			public FormWindowState FormWindowState {
				get { return windowState; }
				set { windowState = value; }
			}
			[XtraSerializableProperty]
			public float Zoom { 
				get { return zoom; }
				set { zoom = value; }
			}
			#region ctors
			public PreviewLayout() {
			}
			[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId="0", Justification = "The second call to form.WindowState verifies non-null")]
			public PreviewLayout(System.Windows.Forms.Form form, float zoom) {
				this.bounds = form.Bounds;
				this.windowState = form.WindowState;
				this.zoom = zoom;
			}
			#endregion
			[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId="0")]
			public void RestoreFormLayout(System.Windows.Forms.Form form) {
				// State is applied before bounds. A saved Maximized or Minimized state leaves the
				// current bounds alone, and empty bounds keep the form's own position.
				form.WindowState = this.windowState; 
				if(form.WindowState == FormWindowState.Normal && !this.bounds.IsEmpty)
					form.Bounds = this.bounds;
			}
			void IXtraSerializable.OnStartDeserializing() {}
			void IXtraSerializable.OnEndDeserializing() {}
			void IXtraSerializable.OnStartSerializing() {}
			void IXtraSerializable.OnEndSerializing() {}
		}
		/// <summary>
		/// The registry path under which SaveViewState and LoadViewState keep the layout. The value
		/// name is taken from the PreviewLayout type name.
		/// </summary>
		const string layoutKey = @"\Software\Developer Express\XtraPrinting\";
		bool saveState = true;
		[Category("Printing"), DefaultValue(true)]
		public bool SaveState {
			get { return saveState; }
			set { saveState = value; }
		}
		PrintControl printControl;

		[Category("Printing")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public PrintingSystem PrintingSystem {
			// Passes straight through to the hosted print control. The designer does not serialize
			// it.
			get { return printControl.PrintingSystem; }
			set { printControl.PrintingSystem = value;	}
		}
		private PrintPreviewStatus printPreviewStatus1;
		private PrintPreviewStatusPanel printPreviewStatusPanel1;
		private PrintPreviewStatusPanel printPreviewStatusPanel2;
		private PrintPreviewStatusPanel printPreviewStatusPanel3;
		//	INITIALIZE COMPONENTS
		private void InitializeComponent() {
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(PrintPreviewForm));
			this.printControl = new DevExpress.SolriNex.Controls.XtraPrinting.Control.PrintControl();
			this.toolBar = new PrintPreviewBar();
			this.printPreviewBarButton1 = new PrintPreviewBarButton();
			this.toolBarButton1 = new System.Windows.Forms.ToolBarButton();
			this.printPreviewBarButton2 = new PrintPreviewBarButton();
			this.printPreviewBarButton3 = new PrintPreviewBarButton();
			this.printPreviewBarButton4 = new PrintPreviewBarButton();
			this.printPreviewBarButton5 = new PrintPreviewBarButton();
			this.printPreviewBarButton6 = new PrintPreviewBarButton();
			this.toolBarButton2 = new System.Windows.Forms.ToolBarButton();
			this.printPreviewBarButton7 = new PrintPreviewBarButton();
			this.printPreviewBarButton8 = new PrintPreviewBarButton();
			this.printPreviewBarButton9 = new PrintPreviewBarButton();
			this.printPreviewBarButton10 = new PrintPreviewBarButton();
			this.toolBarButton3 = new System.Windows.Forms.ToolBarButton();
			this.printPreviewBarButton11 = new PrintPreviewBarButton();
			this.printPreviewBarButton12 = new PrintPreviewBarButton();
			this.printPreviewBarButton13 = new PrintPreviewBarButton();
			this.printPreviewBarButton14 = new PrintPreviewBarButton();
			this.toolBarButton4 = new System.Windows.Forms.ToolBarButton();
			this.printPreviewBarButton15 = new PrintPreviewBarButton();
			this.printPreviewBarButton16 = new PrintPreviewBarButton();
			this.toolBarButton5 = new System.Windows.Forms.ToolBarButton();
			this.printPreviewBarButton17 = new PrintPreviewBarButton();
			this.printPreviewBarButton18 = new PrintPreviewBarButton();
			this.toolBarButton6 = new System.Windows.Forms.ToolBarButton();
			this.printPreviewBarButton19 = new PrintPreviewBarButton();
			this.printPreviewStatus1 = new PrintPreviewStatus();
			this.printPreviewStatusPanel1 = new PrintPreviewStatusPanel();
			this.printPreviewStatusPanel2 = new PrintPreviewStatusPanel();
			this.printPreviewStatusPanel3 = new PrintPreviewStatusPanel();
			this.printControl.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.printPreviewStatusPanel1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.printPreviewStatusPanel2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.printPreviewStatusPanel3)).BeginInit();
			this.SuspendLayout();
			// 
			// printControl
			// 
			this.printControl.Controls.AddRange(new System.Windows.Forms.Control[] {
																					   this.toolBar,
																					   this.printPreviewStatus1});
			this.printControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.printControl.IsMetric = false;
			this.printControl.Name = "printControl";
			this.printControl.SelectedPageIndex = -1;
			this.printControl.Size = new System.Drawing.Size(496, 358);
			this.printControl.TabIndex = 0;
			// 
			// toolBar
			// 
			this.toolBar.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
			this.toolBar.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
																						this.printPreviewBarButton1,
																						this.toolBarButton1,
																						this.printPreviewBarButton2,
																						this.printPreviewBarButton3,
																						this.printPreviewBarButton4,
																						this.printPreviewBarButton5,
																						this.printPreviewBarButton6,
																						this.toolBarButton2,
																						this.printPreviewBarButton7,
																						this.printPreviewBarButton8,
																						this.printPreviewBarButton9,
																						this.printPreviewBarButton10,
																						this.toolBarButton3,
																						this.printPreviewBarButton11,
																						this.printPreviewBarButton12,
																						this.printPreviewBarButton13,
																						this.printPreviewBarButton14,
																						this.toolBarButton4,
																						this.printPreviewBarButton15,
																						this.printPreviewBarButton16,
																						this.toolBarButton5,
																						this.printPreviewBarButton17,
																						this.printPreviewBarButton18,
																						this.toolBarButton6,
																						this.printPreviewBarButton19});
			this.toolBar.ButtonSize = new System.Drawing.Size(16, 16);
			this.toolBar.DropDownArrows = true;
			this.toolBar.Name = "toolBar";
			this.toolBar.PrintControl = this.printControl;
			this.toolBar.ShowToolTips = true;
			this.toolBar.Size = new System.Drawing.Size(496, 25);
			this.toolBar.TabIndex = 8;
			// 
			// printPreviewBarButton1
			// 
			this.printPreviewBarButton1.Enabled = false;
			this.printPreviewBarButton1.ID = "HandTool";
			this.printPreviewBarButton1.ImageIndex = 16;
			this.printPreviewBarButton1.Style = System.Windows.Forms.ToolBarButtonStyle.ToggleButton;
			this.printPreviewBarButton1.ToolTipText = "Hand Tool";
			// 
			// toolBarButton1
			// 
			this.toolBarButton1.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// printPreviewBarButton2
			// 
			this.printPreviewBarButton2.ID = "Customize";
			this.printPreviewBarButton2.ImageIndex = 14;
			this.printPreviewBarButton2.Style = System.Windows.Forms.ToolBarButtonStyle.ToggleButton;
			this.printPreviewBarButton2.ToolTipText = "Customize";
			this.printPreviewBarButton2.Visible = false;
			// 
			// printPreviewBarButton3
			// 
			this.printPreviewBarButton3.Enabled = false;
			this.printPreviewBarButton3.ID = "Print";
			this.printPreviewBarButton3.ImageIndex = 0;
			this.printPreviewBarButton3.Style = System.Windows.Forms.ToolBarButtonStyle.ToggleButton;
			this.printPreviewBarButton3.ToolTipText = "Print";
			// 
			// printPreviewBarButton4
			// 
			this.printPreviewBarButton4.Enabled = false;
			this.printPreviewBarButton4.ID = "PrintDirect";
			this.printPreviewBarButton4.ImageIndex = 1;
			this.printPreviewBarButton4.ToolTipText = "Print Direct";
			// 
			// printPreviewBarButton5
			// 
			this.printPreviewBarButton5.Enabled = false;
			this.printPreviewBarButton5.ID = "PageSetup";
			this.printPreviewBarButton5.ImageIndex = 2;
			this.printPreviewBarButton5.Style = System.Windows.Forms.ToolBarButtonStyle.ToggleButton;
			this.printPreviewBarButton5.ToolTipText = "Page Setup";
			// 
			// printPreviewBarButton6
			// 
			this.printPreviewBarButton6.Enabled = false;
			this.printPreviewBarButton6.ID = "PageHeaderFooter";
			this.printPreviewBarButton6.ImageIndex = 15;
			this.printPreviewBarButton6.ToolTipText = "Header And Footer";
			this.printPreviewBarButton6.Visible = false;
			// 
			// toolBarButton2
			// 
			this.toolBarButton2.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// printPreviewBarButton7
			// 
			this.printPreviewBarButton7.Enabled = false;
			this.printPreviewBarButton7.ID = "Magnifier";
			this.printPreviewBarButton7.ImageIndex = 3;
			this.printPreviewBarButton7.Style = System.Windows.Forms.ToolBarButtonStyle.ToggleButton;
			this.printPreviewBarButton7.ToolTipText = "Magnifier";
			// 
			// printPreviewBarButton8
			// 
			this.printPreviewBarButton8.Enabled = false;
			this.printPreviewBarButton8.ID = "ZoomIn";
			this.printPreviewBarButton8.ImageIndex = 4;
			this.printPreviewBarButton8.ToolTipText = "Zoom In";
			// 
			// printPreviewBarButton9
			// 
			this.printPreviewBarButton9.Enabled = false;
			this.printPreviewBarButton9.ID = "ZoomOut";
			this.printPreviewBarButton9.ImageIndex = 5;
			this.printPreviewBarButton9.ToolTipText = "Zoom Out";
			// 
			// printPreviewBarButton10
			// 
			this.printPreviewBarButton10.Enabled = false;
			this.printPreviewBarButton10.ID = "Zoom";
			this.printPreviewBarButton10.ImageIndex = 6;
			this.printPreviewBarButton10.Style = System.Windows.Forms.ToolBarButtonStyle.DropDownButton;
			this.printPreviewBarButton10.ToolTipText = "Zoom";
			// 
			// toolBarButton3
			// 
			this.toolBarButton3.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// printPreviewBarButton11
			// 
			this.printPreviewBarButton11.Enabled = false;
			this.printPreviewBarButton11.ID = "ShowFirstPage";
			this.printPreviewBarButton11.ImageIndex = 7;
			this.printPreviewBarButton11.ToolTipText = "First Page";
			// 
			// printPreviewBarButton12
			// 
			this.printPreviewBarButton12.Enabled = false;
			this.printPreviewBarButton12.ID = "ShowPreviousPage";
			this.printPreviewBarButton12.ImageIndex = 8;
			this.printPreviewBarButton12.ToolTipText = "Previous Page";
			// 
			// printPreviewBarButton13
			// 
			this.printPreviewBarButton13.Enabled = false;
			this.printPreviewBarButton13.ID = "ShowNextPage";
			this.printPreviewBarButton13.ImageIndex = 9;
			this.printPreviewBarButton13.ToolTipText = "Next Page";
			// 
			// printPreviewBarButton14
			// 
			this.printPreviewBarButton14.Enabled = false;
			this.printPreviewBarButton14.ID = "ShowLastPage";
			this.printPreviewBarButton14.ImageIndex = 10;
			this.printPreviewBarButton14.ToolTipText = "Last Page";
			// 
			// toolBarButton4
			// 
			this.toolBarButton4.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// printPreviewBarButton15
			// 
			this.printPreviewBarButton15.Enabled = false;
			this.printPreviewBarButton15.ID = "MultiplePageDialog";
			this.printPreviewBarButton15.ImageIndex = 11;
			this.printPreviewBarButton15.Style = System.Windows.Forms.ToolBarButtonStyle.ToggleButton;
			this.printPreviewBarButton15.ToolTipText = "Multiple Pages";
			// 
			// printPreviewBarButton16
			// 
			this.printPreviewBarButton16.Enabled = false;
			this.printPreviewBarButton16.ID = "Background";
			this.printPreviewBarButton16.ImageIndex = 12;
			this.printPreviewBarButton16.Style = System.Windows.Forms.ToolBarButtonStyle.ToggleButton;
			this.printPreviewBarButton16.ToolTipText = "BackGround";
			// 
			// toolBarButton5
			// 
			this.toolBarButton5.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// printPreviewBarButton17
			// 
			this.printPreviewBarButton17.Enabled = false;
			this.printPreviewBarButton17.ID = "SaveFileDialog";
			this.printPreviewBarButton17.ImageIndex = 18;
			this.printPreviewBarButton17.Style = System.Windows.Forms.ToolBarButtonStyle.DropDownButton;
			this.printPreviewBarButton17.ToolTipText = "Save As ...";
			// 
			// printPreviewBarButton18
			// 
			this.printPreviewBarButton18.Enabled = false;
			this.printPreviewBarButton18.ID = "SendFileDialog";
			this.printPreviewBarButton18.ImageIndex = 17;
			this.printPreviewBarButton18.Style = System.Windows.Forms.ToolBarButtonStyle.DropDownButton;
			this.printPreviewBarButton18.ToolTipText = "Send e-mail ...";
			// 
			// toolBarButton6
			// 
			this.toolBarButton6.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// printPreviewBarButton19
			// 
			this.printPreviewBarButton19.ID = "ClosePreview";
			this.printPreviewBarButton19.ImageIndex = 13;
			this.printPreviewBarButton19.ToolTipText = "Close Preview";
			// 
			// printPreviewStatus1
			// 
			this.printPreviewStatus1.Location = new System.Drawing.Point(0, 336);
			this.printPreviewStatus1.Name = "printPreviewStatus1";
			this.printPreviewStatus1.Panels.AddRange(new System.Windows.Forms.StatusBarPanel[] { 
																									this.printPreviewStatusPanel1,
																									this.printPreviewStatusPanel2,
																									this.printPreviewStatusPanel3});
			this.printPreviewStatus1.PrintControl = this.printControl;
			this.printPreviewStatus1.ShowPanels = true;
			this.printPreviewStatus1.Size = new System.Drawing.Size(496, 22);
			this.printPreviewStatus1.TabIndex = 7;
			this.printPreviewStatus1.Text = "printPreviewStatus1";
			// 
			// printPreviewStatusPanel1
			// 
			this.printPreviewStatusPanel1.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Contents;
			this.printPreviewStatusPanel1.ID = "CurrentPageNo";
			this.printPreviewStatusPanel1.Text = "Current Page No: none";
			this.printPreviewStatusPanel1.Width = 160;
			// 
			// printPreviewStatusPanel2
			// 
			this.printPreviewStatusPanel2.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Contents;
			this.printPreviewStatusPanel2.ID = "TotalPageNo";
			this.printPreviewStatusPanel2.Text = "Total Page No: 0";
			this.printPreviewStatusPanel2.Width = 160;
			// 
			// printPreviewStatusPanel3
			// 
			this.printPreviewStatusPanel3.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Contents;
			this.printPreviewStatusPanel3.ID = "ZoomFactor";
			this.printPreviewStatusPanel3.Text = "Zoom Factor: 100%";
			this.printPreviewStatusPanel3.Width = 160;
			// 
			// PrintPreviewForm
			// 
			this.AutoScale = false;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(496, 358);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
										   								   this.printControl});
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "PrintPreviewForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "Preview";
			this.printControl.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.printPreviewStatusPanel1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.printPreviewStatusPanel2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.printPreviewStatusPanel3)).EndInit();
			this.ResumeLayout(false);

		}
		/// <summary>
		/// On-screen order comes from the toolBar.Buttons AddRange call, not from these
		/// declarations. The plain ToolBarButtons are separators.
		/// </summary>
		private PrintPreviewBarButton printPreviewBarButton1;
		private System.Windows.Forms.ToolBarButton toolBarButton1;
		private PrintPreviewBarButton printPreviewBarButton2;
		private PrintPreviewBarButton printPreviewBarButton3;
		private PrintPreviewBarButton printPreviewBarButton4;
		private PrintPreviewBarButton printPreviewBarButton5;
		private PrintPreviewBarButton printPreviewBarButton6;
		private System.Windows.Forms.ToolBarButton toolBarButton2;
		private PrintPreviewBarButton printPreviewBarButton7;
		private PrintPreviewBarButton printPreviewBarButton8;
		private PrintPreviewBarButton printPreviewBarButton9;
		private PrintPreviewBarButton printPreviewBarButton10;
		private System.Windows.Forms.ToolBarButton toolBarButton3;
		private PrintPreviewBarButton printPreviewBarButton11;
		private PrintPreviewBarButton printPreviewBarButton12;
		private PrintPreviewBarButton printPreviewBarButton13;
		private PrintPreviewBarButton printPreviewBarButton14;
		private System.Windows.Forms.ToolBarButton toolBarButton4;
		private PrintPreviewBarButton printPreviewBarButton15;
		private PrintPreviewBarButton printPreviewBarButton16;
		private System.Windows.Forms.ToolBarButton toolBarButton5;
		private PrintPreviewBarButton printPreviewBarButton17;
		private PrintPreviewBarButton printPreviewBarButton18;
		private System.Windows.Forms.ToolBarButton toolBarButton6;
		private PrintPreviewBarButton printPreviewBarButton19;
		private PrintPreviewBar toolBar;

		#region	Variables & Constants
		#endregion

		#region	Initialize Components & Internal Events

		/// <summary>
		/// Shared by every preview form. The static constructor adds it once, when the type is
		/// first used, and the filter then looks up the active form on each message.
		/// </summary>
		static MessageHandler messageHandler = new MessageHandler();
		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		static PrintPreviewForm() {
			Application.AddMessageFilter(messageHandler);
		}
		#endregion

		#region	Public Properties

		#endregion
		
		#region	Public Functions
		object IAccessible.InvokeMethod(string name, object[] args) {
			return Accessor.InvokeMethod(this, name, args);
		}
		object IAccessible.GetProperty(string name) {
			return Accessor.GetProperty(this, name);
		}
		void IAccessible.SetProperty(string name, object value) {
			Accessor.SetProperty(this, name, value);
		}
		#endregion

		#region	Helper Protected/Private Functions

		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		public PrintPreviewForm() {
			InitializeComponent();
			// Replaces the design-time caption "Preview" with the localized caption.
			this.Text = PreviewLocalizer.GetString(PreviewStringId.PPF_Preview_Caption);
			// saveState still holds its initializer value true here, so the saved layout is always
			// loaded. SaveState only controls saving on close.
			if(saveState) LoadViewState();
		}
		bool HandleKey(Keys key) {
			// The returned bool tells the message filter whether to swallow the key.
			return toolBar.Focused ? toolBar.HandleKey(key) : printControl.HandleKey(key);
		}
		protected override void OnClosed(EventArgs e) {
			base.OnClosed(e);
			// Restores a minimized owner and activates it, so focus returns to the window that
			// opened the preview.
			if(Owner != null) {
				if(Owner.WindowState == FormWindowState.Minimized) Owner.WindowState = FormWindowState.Normal;
				Owner.Activate();
			}
		}
		protected override void OnClosing(CancelEventArgs e) {
			// The layout is saved before base.OnClosing raises Closing, so it is stored even if a
			// handler cancels the close.
			if(saveState) SaveViewState();
			base.OnClosing(e);
		}
		void SaveViewState() {
			XtraSerializer ser = new RegistryXtraSerializer();
			PreviewLayout layout = new PreviewLayout(this, printControl.Zoom);
			// The key and value name must match those in LoadViewState for the layout to
			// round-trip.
			ser.SerializeObject(layout, layoutKey, layout.GetType().Name);
		}
		void LoadViewState() {
			XtraSerializer ser = new RegistryXtraSerializer();
			PreviewLayout layout = new PreviewLayout();
			ser.DeserializeObject(layout, layoutKey, layout.GetType().Name);
			// Window layout is restored before zoom. Fields the deserializer does not assign keep
			// the PreviewLayout defaults: Normal state, empty bounds and zoom 1.
			layout.RestoreFormLayout(this);
			printControl.Zoom = layout.Zoom;
		}
		#endregion

	}
}
