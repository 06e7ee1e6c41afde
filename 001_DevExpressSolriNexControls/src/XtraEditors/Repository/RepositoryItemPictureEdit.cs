/*
 * Holds the picture editor's settings: store mode, inplace height, menu visibility, size mode and
 * image alignment. The constructor sets defaults that match the DefaultValue attributes. Assign
 * copies these fields from another item inside a BeginUpdate/EndUpdate pair. Most setters return
 * early when the value is unchanged and otherwise call OnPropertiesChanged so that editors using
 * this item update.
 */
using System;
using System.Drawing;
using System.Drawing.Design;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using DevExpress.SolriNex.Controls.Utils;
using DevExpress.SolriNex.Controls.XtraEditors.Registrator;
using DevExpress.SolriNex.Controls.XtraEditors.Controls;
namespace DevExpress.SolriNex.Controls.XtraEditors.Repository {
	public class RepositoryItemPictureEdit : RepositoryItem {
		private int customHeight; 
		private bool showMenu; 
		private PictureStoreMode pictureStoreMode; 
		private PictureSizeMode sizeMode;
		private ContentAlignment pictureAlignment;
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
		[Obsolete("You should remove the 'Properties.' string from the call!")]
		public RepositoryItemPictureEdit Properties { get { return this; } }
		
		public RepositoryItemPictureEdit() {
			pictureAlignment = ContentAlignment.MiddleCenter;
			customHeight = 0;
			pictureStoreMode = PictureStoreMode.Default;
			showMenu = true;
			sizeMode = PictureSizeMode.Stretch;
			// Sets the base field directly so the editor can take focus by default, matching
			// AllowFocused's DefaultValue(true).
			fAllowFocused = true;
		}
		public override void Assign(RepositoryItem item) {
			RepositoryItemPictureEdit source = item as RepositoryItemPictureEdit;
			// Inside BeginUpdate, changes are grouped until EndUpdate; the finally block still
			// calls EndUpdate when source is null and the method returns early.
			BeginUpdate();
			try {
				base.Assign(item);
				if(source == null)
					return;
				// Writes the fields, not the properties, so no per-property OnPropertiesChanged
				// calls happen during the copy.
				this.pictureStoreMode = source.pictureStoreMode;
				this.customHeight = source.CustomHeight;
				this.pictureAlignment = source.PictureAlignment;
				this.showMenu = source.ShowMenu;
				this.sizeMode = source.SizeMode;
			}
			finally {
				EndUpdate();
			}
		}
		[DefaultValue(true),
		Description("Gets or sets a value specifying whether a focus rectangle is displayed within the focused picture editor. ")]
		public override bool AllowFocused { get { return base.AllowFocused; } set { base.AllowFocused = value; } }
		[Description("Gets or sets how the editor stores the image pasted via the editor's context menu."),
		DefaultValue(PictureStoreMode.Default)]
		public PictureStoreMode PictureStoreMode { get { return pictureStoreMode; } set { pictureStoreMode = value; } }
		[Browsable(false)]
		public override string EditorTypeName { get { return "PictureEdit"; } }
		[DefaultValue(0), Description("Gets or sets the height of the picture editor when it works as an inplace control.")]
		public int CustomHeight {
			get { return customHeight; }
			set {
				// Negative heights clamp to zero: setting -5 stores 0, and if the value was
				// already 0 nothing is raised.
				if(value < 0) value = 0;
				if(CustomHeight == value) return;
				customHeight = value;
				OnPropertiesChanged();
			}
		}
		[Description("Gets or sets a value indicating whether the context menu is displayed when the picture editor is right-clicked. "), 
		DefaultValue(true)]
		public bool ShowMenu {
			get { return showMenu; }
			set {
				if(ShowMenu == value) return;
				showMenu = value;
				OnPropertiesChanged();
			}
		}
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override bool AutoHeight { get { return false; } }
		[DefaultValue(PictureSizeMode.Stretch), 
		Description("Gets or sets a value specifying how the image is displayed within the picture editor.")]
		public PictureSizeMode SizeMode {
			get { return sizeMode; }
			set {
				if(SizeMode == value) return;
				sizeMode = value;
				OnPropertiesChanged();
			}
		}
		[DefaultValue(ContentAlignment.MiddleCenter),
		Description("Gets or sets the alignment of the image within the picture editor. ")]
		public ContentAlignment PictureAlignment {
			get { return pictureAlignment; }
			set {
				if(PictureAlignment == value) return;
				pictureAlignment = value;
				OnPropertiesChanged();
			}
		}
		protected override StyleDefaults[] GetStyleDefaults() {
			StyleDefaults[] defs = base.GetStyleDefaults();
			// Centers the first style default horizontally; the other entries keep the base
			// values.
			defs[0].HAlignment = HorzAlignment.Center;
			return defs;
		}
	}
}
