/*
 * Represents one entry of an image combo box: a caption, a value kept by the base item, and an
 * index into an image list. The caption and image index setters raise the Changed event only when
 * the new value differs from the current one. The image list is read from the
 * RepositoryItemImageComboBox assigned through Properties, preferring large images over small
 * ones. PickImageItem is an obsolete subclass whose constructors pass straight through to the same
 * chain.
 */
using System;
using System.ComponentModel;
using DevExpress.SolriNex.Controls.Utils.Design;
using System.Windows.Forms;
using DevExpress.SolriNex.Controls.XtraEditors.Repository;

namespace DevExpress.SolriNex.Controls.XtraEditors.Controls {
	[TypeConverter("DevExpress.SolriNex.Controls.XtraEditors.Design.ImageComboBoxItemTypeConverter, DevExpress.SolriNex.Controls.Design")]
	public class ImageComboBoxItem : ComboBoxItem, ICaptionSupport {
		string _description;
		int fImageIndex;
		EventHandler changedHandler;
		RepositoryItemImageComboBox properties;
		protected internal event EventHandler Changed { add { changedHandler += value; } remove { changedHandler -= value; } }
		/// <summary>
		/// Chains to the two-argument constructor, which in turn supplies an image index of -1,
		/// meaning no image.
		/// </summary>
		public ImageComboBoxItem() : this("", null) { }
		public ImageComboBoxItem([Localizable(true)]string description, object value, int imageIndex) : base(value) {
			// A null caption is stored as an empty string, so ToString falls back to the base text
			// instead of returning null.
			this._description = (description == null) ? "" : description;
			this.fImageIndex = imageIndex;
			properties = null;
		}
		public ImageComboBoxItem([Localizable(true)]string description, object value) : this(description, value, -1) { }
		public ImageComboBoxItem(object value, int imageIndex) : this(null, value, imageIndex) { }
		public ImageComboBoxItem([Localizable(true)]string description, int imageIndex) : this(description, null, imageIndex) { }
		public ImageComboBoxItem(int imageIndex) : this(null, null, imageIndex) { }
		public ImageComboBoxItem(object value) : this(null, value, -1) { }
		public ImageComboBoxItem([Localizable(true)]string description) : this(description, null, -1) { }
		#region ICaptionSupport Members
		string ICaptionSupport.Caption { get { return Description; } }
		#endregion
		#region inner properties
		protected internal RepositoryItemImageComboBox Properties { get { return properties; } set { properties = value; } }
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public System.Windows.Forms.ImageList Images {
			get {
				// With no owning properties there is no image list, so ImageIndex cannot be
				// resolved and the editor gets null.
				if(Properties == null) return null;
				if(Properties.LargeImages != null)
					return Properties.LargeImages;
				return Properties.SmallImages;
			}
		}
		#endregion
		public virtual void Assign(ImageComboBoxItem pi) {
			// A null source is ignored. Description and ImageIndex are copied through their
			// setters, so each one that differs raises Changed separately.
			if(pi == null) return;
			Description = pi.Description;
			Value = pi.Value;
			ImageIndex = pi.ImageIndex;
		}
		[Description("Gets or sets the image linked to the item."),
		DefaultValue(-1), Editor("DevExpress.SolriNex.Controls.Utils.Design.ImageIndexesEditor, DevExpress.SolriNex.Controls", typeof(System.Drawing.Design.UITypeEditor)),
		DevExpress.SolriNex.Controls.Utils.ImageList("Images")
		]
		public int ImageIndex {
			get { return fImageIndex; }
			set {
				// Equal values return early, so reassigning the current index raises no Changed
				// event.
				if(ImageIndex == value) return;
				fImageIndex = value;
				OnChanged();
			}
		}
		[Description("Gets or sets the item's caption."), DefaultValue("")]
		public string Description {
			get { return _description; }
			set {
				// The comparison is by string value, so setting the same caption again does not
				// raise Changed.
				if(Description == value) return;
				_description = value;
				OnChanged();
			}
		}
		/// <summary>
		/// An empty caption shows the base item's text instead, for example the value's text.
		/// </summary>
		public override string ToString() { return (Description != "") ? Description : base.ToString(); }
		protected override void OnChanged() {
			// Raised by the ImageIndex and Description setters with empty event arguments.
			if(changedHandler != null) changedHandler(this, EventArgs.Empty);
		}
	}
	[Obsolete("You should use the 'ImageComboBoxItem' control instead of 'ImageComboBoxItem'")]
	public class PickImageItem : ImageComboBoxItem {
		/// <summary>
		/// Mirrors the ImageComboBoxItem constructors, so a default instance has caption "", value
		/// null and image index -1.
		/// </summary>
		public PickImageItem() : this("", null) { }
		public PickImageItem(string description, object value, int imageIndex) : base(description, value, imageIndex) { }
		public PickImageItem(string description, object value) : this(description, value, -1) { }
		public PickImageItem(object value, int imageIndex) : this(null, value, imageIndex) { }
		public PickImageItem(string description, int imageIndex) : this(description, null, imageIndex) { }
		public PickImageItem(int imageIndex) : this(null, null, imageIndex) { }
		public PickImageItem(object value) : this(null, value, -1) { }
		public PickImageItem(string description) : this(description, null, -1) { }
	}
}
