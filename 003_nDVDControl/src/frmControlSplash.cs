/*
 * Shows a borderless, always-on-top panel centered on screen that explains the tray icon and lets
 * the user turn it off. InitializeComponent builds the nested panels, the labels, the picture, the
 * check box and the Close button, and the property setters attach the Paint and Click handlers as
 * each control is assigned. On Load the explanatory text goes into Label1. The Close button stores
 * the check box state as the ShowStartMessage setting and then closes the form.
 */
using System;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Microsoft.VisualBasic;

namespace nDVDControl
{
	using DevExpress = global::DevExpress.SolriNex.Controls;
	public class frmControlSplash : System.Windows.Forms.Form
	{
		public frmControlSplash()
		{
			//This call is required by the Windows Form Designer.
			this.Load += new System.EventHandler(this.frmControlSplash_Load);
			InitializeComponent();
		}

		//Form overrides dispose to clean up the component list.
		protected override void Dispose(bool disposing)
		{
			// Managed components are released only on an explicit Dispose call; when disposing is
			// false, only the base cleanup runs.
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		internal virtual DevExpress.XtraEditors.PanelControl PanConExtra
		{
			get
			{
				return _PanConExtra;
			}
			// Assigning a new panel unhooks PanConExtra_Paint from the old panel and hooks it to
			// the new one, so the handler follows whichever panel is current; Synchronized locks
			// the form instance during the swap.
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				if (_PanConExtra != null)
				{
					_PanConExtra.Paint -= PanConExtra_Paint;
				}
				_PanConExtra = value;
				if (_PanConExtra != null)
				{
					_PanConExtra.Paint += PanConExtra_Paint;
				}
			}
		}

		internal virtual DevExpress.XtraEditors.SimpleButton SimpleButton68
		{
			get
			{
				return _SimpleButton68;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				// The same detach-then-attach pattern as PanConExtra, so a replaced button stops
				// calling SimpleButton68_Click.
				if (_SimpleButton68 != null)
				{
					_SimpleButton68.Click -= SimpleButton68_Click;
				}
				_SimpleButton68 = value;
				if (_SimpleButton68 != null)
				{
					_SimpleButton68.Click += SimpleButton68_Click;
				}
			}
		}

		internal virtual System.Windows.Forms.Label Label19
		{
			get
			{
				return _Label19;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				// No events are handled for this label, so the setter only stores the value.
				_Label19 = value;
			}
		}

		internal virtual DevExpress.XtraEditors.CheckEdit CheckEdit12
		{
			get
			{
				return _CheckEdit12;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_CheckEdit12 = value;
			}
		}

		internal virtual DevExpress.XtraEditors.PanelControl PanelControl18
		{
			get
			{
				return _PanelControl18;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_PanelControl18 = value;
			}
		}

		internal virtual System.Windows.Forms.Label Label1
		{
			get
			{
				return _Label1;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_Label1 = value;
			}
		}

		internal virtual DevExpress.XtraEditors.PictureEdit PictureEdit1
		{
			get
			{
				return _PictureEdit1;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_PictureEdit1 = value;
			}
		}

		internal virtual DevExpress.Utils.ToolTipController ToolTipController1
		{
			get
			{
				return _ToolTipController1;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_ToolTipController1 = value;
			}
		}
		private DevExpress.XtraEditors.CheckEdit _CheckEdit12;

		private DevExpress.XtraEditors.PictureEdit _PictureEdit1;

		private System.Windows.Forms.Label _Label19;

		private DevExpress.XtraEditors.PanelControl _PanConExtra;

		private DevExpress.XtraEditors.SimpleButton _SimpleButton68;

		private System.Windows.Forms.Label _Label1;

		private DevExpress.Utils.ToolTipController _ToolTipController1;

		private DevExpress.XtraEditors.PanelControl _PanelControl18;

		/// <summary>
		/// Holds ToolTipController1, which is created with this container, and is disposed in
		/// Dispose.
		/// </summary>
		private System.ComponentModel.IContainer components;
		//NOTE: The following procedure is required by the Windows Form Designer
		//It can be modified using the Windows Form Designer.  
		//Do not modify it using the code editor.
		[System.Diagnostics.DebuggerStepThrough()]
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmControlSplash));
			this.PanConExtra = new DevExpress.XtraEditors.PanelControl();
			this.SimpleButton68 = new DevExpress.XtraEditors.SimpleButton();
			this.ToolTipController1 = new DevExpress.Utils.ToolTipController(this.components);
			this.Label19 = new System.Windows.Forms.Label();
			this.CheckEdit12 = new DevExpress.XtraEditors.CheckEdit();
			this.PanelControl18 = new DevExpress.XtraEditors.PanelControl();
			this.PictureEdit1 = new DevExpress.XtraEditors.PictureEdit();
			this.Label1 = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)this.PanConExtra).BeginInit();
			this.PanConExtra.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)this.CheckEdit12.Properties).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.PanelControl18).BeginInit();
			this.PanelControl18.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)this.PictureEdit1.Properties).BeginInit();
			this.SuspendLayout();
			//
			//PanConExtra
			//
			this.PanConExtra.Appearance.BackColor = Color.IndianRed;
			this.PanConExtra.Appearance.BackColor2 = Color.Black;
			this.PanConExtra.Appearance.BorderColor = Color.IndianRed;
			this.PanConExtra.Appearance.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.BackwardDiagonal;
			this.PanConExtra.Appearance.Options.UseBackColor = true;
			this.PanConExtra.Appearance.Options.UseBorderColor = true;
			this.PanConExtra.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
			this.PanConExtra.Controls.Add(this.SimpleButton68);
			this.PanConExtra.Controls.Add(this.Label19);
			this.PanConExtra.Controls.Add(this.CheckEdit12);
			this.PanConExtra.Controls.Add(this.PanelControl18);
			this.PanConExtra.Location = new Point(0, 0);
			this.PanConExtra.LookAndFeel.UseWindowsXPTheme = false;
			this.PanConExtra.Name = "PanConExtra";
			this.PanConExtra.Size = new Size(300, 196);
			this.PanConExtra.TabIndex = 119;
			//
			//SimpleButton68
			//
			this.SimpleButton68.AllowFocus = false;
			this.SimpleButton68.Appearance.BackColor = Color.LightSlateGray;
			this.SimpleButton68.Appearance.BackColor2 = Color.Black;
			this.SimpleButton68.Appearance.BorderColor = Color.DimGray;
			this.SimpleButton68.Appearance.Font = new Font("Tahoma", 8.25f, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
			this.SimpleButton68.Appearance.ForeColor = Color.LightSteelBlue;
			this.SimpleButton68.Appearance.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.BackwardDiagonal;
			this.SimpleButton68.Appearance.Options.UseBackColor = true;
			this.SimpleButton68.Appearance.Options.UseBorderColor = true;
			this.SimpleButton68.Appearance.Options.UseFont = true;
			this.SimpleButton68.Appearance.Options.UseForeColor = true;
			this.SimpleButton68.Appearance.Options.UseTextOptions = true;
			this.SimpleButton68.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			this.SimpleButton68.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Bottom;
			this.SimpleButton68.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
			this.SimpleButton68.Location = new Point(208, 164);
			this.SimpleButton68.Name = "SimpleButton68";
			this.SimpleButton68.Size = new Size(84, 26);
			this.SimpleButton68.TabIndex = 110;
			this.SimpleButton68.Text = "Close";
			this.SimpleButton68.ToolTip = "Close this message...";
			this.SimpleButton68.ToolTipController = this.ToolTipController1;
			this.SimpleButton68.ToolTipIconType = DevExpress.Utils.ToolTipIconType.Hand;
			//
			//ToolTipController1
			//
			this.ToolTipController1.Style.BackColor = Color.LightSlateGray;
			this.ToolTipController1.Style.BackColor2 = Color.LightSteelBlue;
			this.ToolTipController1.Style.BorderColor = Color.CadetBlue;
			this.ToolTipController1.Style.ForeColor = Color.Aquamarine;
			this.ToolTipController1.Style.Options.UseBackColor = true;
			this.ToolTipController1.Style.Options.UseBorderColor = true;
			this.ToolTipController1.Style.Options.UseForeColor = true;
			this.ToolTipController1.Style.Options.UseTextOptions = true;
			this.ToolTipController1.Style.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.ToolTipController1.Style.TextOptions.Trimming = DevExpress.Utils.Trimming.Word;
			this.ToolTipController1.Style.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
			this.ToolTipController1.Style.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			this.ToolTipController1.UseWindowStyle = false;
			//
			//Label19
			//
			this.Label19.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
			this.Label19.BackColor = Color.Transparent;
			this.Label19.Font = new Font("Tahoma", 8.25f, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
			this.Label19.ForeColor = Color.LightSteelBlue;
			this.Label19.Location = new Point(5, 4);
			this.Label19.Name = "Label19";
			this.Label19.Size = new Size(290, 16);
			this.Label19.TabIndex = 119;
			this.Label19.Text = "nDVD Control - System Tray Icon";
			this.Label19.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			//
			//CheckEdit12
			//
			this.CheckEdit12.Location = new Point(8, 172);
			this.CheckEdit12.Name = "CheckEdit12";
			this.CheckEdit12.Properties.AllowFocused = false;
			this.CheckEdit12.Properties.Appearance.BackColor = Color.Transparent;
			this.CheckEdit12.Properties.Appearance.BackColor2 = Color.Transparent;
			this.CheckEdit12.Properties.Appearance.ForeColor = Color.LightSteelBlue;
			this.CheckEdit12.Properties.Appearance.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
			this.CheckEdit12.Properties.Appearance.Options.UseBackColor = true;
			this.CheckEdit12.Properties.Appearance.Options.UseForeColor = true;
			this.CheckEdit12.Properties.AppearanceFocused.BackColor = Color.Transparent;
			this.CheckEdit12.Properties.AppearanceFocused.Options.UseBackColor = true;
			this.CheckEdit12.Properties.Caption = "Do Not Show Anymore";
			this.CheckEdit12.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Style5;
			this.CheckEdit12.Size = new Size(140, 22);
			this.CheckEdit12.TabIndex = 124;
			this.CheckEdit12.ToolTip = "Select this option to not show this message anymore...";
			this.CheckEdit12.ToolTipController = this.ToolTipController1;
			this.CheckEdit12.ToolTipIconType = DevExpress.Utils.ToolTipIconType.Hand;
			//
			//PanelControl18
			//
			this.PanelControl18.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
			this.PanelControl18.Appearance.BackColor = Color.IndianRed;
			this.PanelControl18.Appearance.BackColor2 = Color.Black;
			this.PanelControl18.Appearance.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.ForwardDiagonal;
			this.PanelControl18.Appearance.Options.UseBackColor = true;
			this.PanelControl18.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.PanelControl18.Controls.Add(this.PictureEdit1);
			this.PanelControl18.Controls.Add(this.Label1);
			this.PanelControl18.Location = new Point(8, 24);
			this.PanelControl18.Name = "PanelControl18";
			this.PanelControl18.Size = new Size(284, 128);
			this.PanelControl18.TabIndex = 123;
			//
			//PictureEdit1
			//
			this.PictureEdit1.EditValue = resources.GetObject("PictureEdit1.EditValue");
			this.PictureEdit1.Location = new Point(260, 104);
			this.PictureEdit1.Name = "PictureEdit1";
			this.PictureEdit1.Properties.AllowFocused = false;
			this.PictureEdit1.Properties.Appearance.BackColor = Color.Black;
			this.PictureEdit1.Properties.Appearance.Options.UseBackColor = true;
			this.PictureEdit1.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.PictureEdit1.Properties.ReadOnly = true;
			this.PictureEdit1.Properties.ShowMenu = false;
			this.PictureEdit1.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Clip;
			this.PictureEdit1.Size = new Size(20, 20);
			this.PictureEdit1.TabIndex = 1;
			//
			//Label1
			//
			this.Label1.BackColor = Color.Transparent;
			this.Label1.ForeColor = Color.FromArgb(255, 255, 192);
			this.Label1.Location = new Point(10, 8);
			this.Label1.Name = "Label1";
			this.Label1.Size = new Size(272, 116);
			this.Label1.TabIndex = 0;
			this.Label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			//frmControlSplash
			//
			this.AutoScaleBaseSize = new Size(5, 14);
			this.ClientSize = new Size(300, 196);
			this.ControlBox = false;
			this.Controls.Add(this.PanConExtra);
			this.Font = new Font("Tahoma", 8.25f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Icon = (Icon)resources.GetObject("$this.Icon");
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmControlSplash";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "nDVD Control";
			this.TopMost = true;
			((System.ComponentModel.ISupportInitialize)this.PanConExtra).EndInit();
			this.PanConExtra.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)this.CheckEdit12.Properties).EndInit();
			((System.ComponentModel.ISupportInitialize)this.PanelControl18).EndInit();
			this.PanelControl18.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)this.PictureEdit1.Properties).EndInit();
			this.ResumeLayout(false);

		}

		private void PanConExtra_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{

		}


		#region " Window load and functions "
		private void frmControlSplash_Load(object sender, System.EventArgs e)
		{
			// The text is assigned at load time; each "\r\n" pair breaks the line, and doubled
			// pairs leave a blank line between paragraphs.
			this.Label1.Text = "nDVD Control is a program which runs at nDVD exit." + "\r\n" + "\r\n" + "It proposes you several options to launch nDVD" + "\r\n" + "at DVD disc insertion or using shortcuts." + "\r\n" + "\r\n" + "- Left click on the system tray icon to run nDVD" + "\r\n" + "- Right click on it to display options";
		}

        private void SimpleButton68_Click(System.Object sender, System.EventArgs e)
        {
            // Visual Basic SaveSetting writes under application nDVD, section Control; a checked
            // box stores "0".
            if (this.CheckEdit12.Checked)
            {
                Interaction.SaveSetting("nDVD", "Control", "ShowStartMessage", Convert.ToString(0));
            }

            // This test is the opposite of the one above, so exactly one of the two writes runs,
            // and an unchecked box stores "1".
            if (!this.CheckEdit12.Checked)
            {
                Interaction.SaveSetting("nDVD", "Control", "ShowStartMessage", Convert.ToString(1));
            }

            // The form closes after the setting is written, whichever value was stored.
            this.Close();
        }

        #endregion
	}
}
