/*
 * Shows an image as the editor's value and offers a right-click picture menu. The Image property
 * reads EditValue, which may hold an Image or another value converted through ByteImageConverter;
 * the view info can also supply the image. Display settings come from the
 * RepositoryItemPictureEdit Properties object. The menu is built on first use and disposed with
 * the editor. While the menu sets LockFocus through IPictureMenu, the editor reports that it still
 * contains focus.
 */
using System.Security.Permissions;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;
using DevExpress.SolriNex.Controls.Utils;
using DevExpress.SolriNex.Controls.XtraEditors.Repository;
using DevExpress.SolriNex.Controls.XtraEditors.ToolTipControl;
using DevExpress.SolriNex.Controls.XtraEditors.Registrator;
using DevExpress.SolriNex.Controls.XtraEditors.Controls;
using DevExpress.SolriNex.Controls.XtraEditors.ViewInfo;
using DevExpress.SolriNex.Controls.XtraEditors.Drawing;
namespace DevExpress.SolriNex.Controls.XtraEditors {
	[ToolboxItem(true),
	]
	public class PictureEdit : BaseEdit, IPictureMenu {
		/// <summary>
		/// Stays null until the Menu getter first runs, so an editor whose menu is never opened
		/// never creates one.
		/// </summary>
		PictureMenu menu = null;
		/// <summary>
		/// Changed only through IPictureMenu.LockFocus; while it is true, EditorContainsFocus
		/// returns true whatever the base reports.
		/// </summary>
		bool lockFocus;
		public PictureEdit() {
			this.TabStop = false;
			this.lockFocus = false;
		}
		protected override void Dispose(bool disposing) {
			if(disposing) {
				// Reading Menu here would build a menu just to dispose it, but the null check
				// still runs through the getter.
				if(Menu != null) {
					this.Menu.Dispose();
				}
				this.menu = null;
			}
			base.Dispose(disposing);
		}
		PictureStoreMode IPictureMenu.PictureStoreMode { get { return Properties.PictureStoreMode; } }
		/// <summary>
		/// Reads the image the view info holds, while writes go through the public Image setter and
		/// so replace EditValue.
		/// </summary>
		Image IPictureMenu.Image {
			get { return ViewInfo.Image; }
			set { Image = value; }
		}
		bool IPictureMenu.LockFocus {
			get { return this.lockFocus; }
			set { this.lockFocus = value; }
		}
		[Category("Appearance"),
		DefaultValue(null),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		Description("Sets or gets the image displayed by the editor.")]
		public virtual Image Image {
			// Tries the value itself, then the view info, and only then a byte conversion; a null
			// EditValue returns null before any of these.
			get {
				if(EditValue == null) return null;
				Image img = EditValue as Image;
				if(img != null) return img;
				if(ViewInfo != null) return ViewInfo.Image;
				// Reached only when ViewInfo is null: the value is turned into bytes and read back
				// as an Image.
				return ByteImageConverter.FromByteArray(ByteImageConverter.ToByteArray(EditValue));
			}
			set { EditValue = value; }
		}
		[DefaultValue(false), Description("Gets or sets a value indicating whether the user can tab to the picture editor.")]
		public bool TabStop { get { return base.TabStop; } set { base.TabStop = value; } }		
		[Browsable(false)]
		public override bool EditorContainsFocus { 
			get { 
				if(lockFocus) return true; 
				return base.EditorContainsFocus; 
			}
		}
		[Description("Gets the class name of the current editor.")]
		public override string EditorTypeName {	get { return "PictureEdit"; } }
		[Category("Properties"), 
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
		Description("Gets an object containing properties and methods specific to the picture editor.")
		]
		public new RepositoryItemPictureEdit Properties { get { return base.Properties as RepositoryItemPictureEdit; } }
		protected internal new PictureEditViewInfo ViewInfo { get { return base.ViewInfo as PictureEditViewInfo; } }
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		Bindable(false), Browsable(false)]
		public override string Text { get { return Properties.GetDisplayText(EditValue); } }
		protected override void OnMouseDown(MouseEventArgs e) {
			DXMouseEventArgs ea = DXMouseEventArgs.GetMouseArgs(e);
			base.OnMouseDown(ea);
			if(ea.Handled) return;
			// A right click that no handler consumed moves focus here, so the editor has focus
			// before the menu opens on mouse up.
			if(ea.Button == MouseButtons.Right) Focus();
		}
		protected override void OnEditorKeyDown(KeyEventArgs e) {
			base.OnEditorKeyDown(e);
			// Escape cancels the pending edit on the bound record and marks the key handled;
			// without a BindingManager the key passes on.
			if(e.KeyCode == System.Windows.Forms.Keys.Escape && BindingManager != null) {
				BindingManager.CancelCurrentEdit();
				e.Handled = true;
			}
		}
		protected virtual PictureMenu Menu {
			get {
				if(menu == null)
					menu = new PictureMenu(this);
				return menu;
			}
		}
		/// <summary>
		/// 20 * 4.8 is 96, so a new editor is 100 by 96 pixels.
		/// </summary>
		protected override System.Drawing.Size DefaultSize { get { return new Size(100, (int)(20 * 4.8)); } }
		protected override void OnMouseUp(MouseEventArgs e) {
			DXMouseEventArgs ea = DXMouseEventArgs.GetMouseArgs(e);
			base.OnMouseUp(ea);
			if(ea.Handled) return;
			// The built-in menu is used only when no ContextMenu is assigned, ShowMenu is on and
			// the editor is not read-only.
			if(ContextMenu == null && e.Button == MouseButtons.Right && Properties.ShowMenu && !Properties.ReadOnly) {
				Point p = new Point(e.X, e.Y);
				EditHitInfo hitInfo = ViewInfo.CalcHitInfo(p);
				// The click must fall in the edit area by the view info's hit test; clicks
				// elsewhere show nothing.
				if(hitInfo.IsInEdit) {
					// At design time, or without a MenuManager, the standard helper shows the menu
					// instead.
					if(!IsDesignMode && MenuManager != null) MenuManager.ShowPopupMenu(Menu, this, p);
					else DevExpress.SolriNex.Controls.Utils.Menu.MenuManagerHelper.StandardEx.ShowPopupMenu(Menu, this, p);
				}
			}
		}
	}
}
