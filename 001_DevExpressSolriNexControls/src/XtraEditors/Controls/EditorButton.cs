/*
 * Holds the settings of one button on an editor: kind, caption, custom image or image-list index,
 * shortcut, tool tip, side, width, enabled and visible state, and a ViewStyle for colors. Every
 * constructor first runs the parameterless one, which creates the style and calls Reset to apply
 * defaults and hook the style's Changed event. The property setters raise Changed only when the
 * value really differs, and style changes are forwarded as the same event, so a listener needs to
 * watch only this one event. Assign copies another button's state, and the ShouldSerialize methods
 * tell the designer which properties differ from their defaults.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using DevExpress.SolriNex.Controls.Utils;
using DevExpress.SolriNex.Controls.Utils.Design;
using DevExpress.SolriNex.Controls.Utils.Controls;
using DevExpress.SolriNex.Controls.Utils.Editors;

namespace DevExpress.SolriNex.Controls.XtraEditors.Controls {
	[System.ComponentModel.TypeConverter("DevExpress.SolriNex.Controls.Utils.Design.UniversalTypeConverter, DevExpress.SolriNex.Controls")]
	public class EditorButton : ICaptionSupport {
  /// <summary>
  /// Raised by the property setters, by Reset and by any change of Style.
  /// </summary>
  public event EventHandler Changed;
  private string fCaption;
  private HorzAlignment fGlyphAlignment;
  /// <summary>
  /// -1 means no index is set; the ImageIndex setter maps every negative value to -1.
  /// </summary>
  private int fImageIndex;
  private ImageList _imageList;
  private ViewStyle fStyle;
  private bool _defaultButton;
  private string _toolTip = "";
  private Image _image;
  private KeyShortcut _shortcut;
  private bool fEnabled;
  private bool _isLeft, _visible;
  /// <summary>
  /// Reset sets this to -1, which is also the designer default.
  /// </summary>
  private int _width;
  private ButtonPredefines _kind;
  private object tag;
		public EditorButton() {
			tag = null;
			fImageIndex = -1;
			_imageList = null;
			_defaultButton = false;
			// The style must exist before Reset runs, because Reset unhooks, resets, initializes
			// and rehooks this object. At this point Changed has no subscribers, so the OnChanged
			// call inside Reset raises nothing.
			fStyle = new ViewStyle("EditorButtonStyle");
			Reset();
		}
  /// <summary>
  /// The defaults from Reset are applied first, and only kind and tool tip are then overwritten.
  /// </summary>
  public EditorButton(ButtonPredefines kind, string toolTip) : this() {
				_kind = kind;
				_toolTip = toolTip;
  }
  public EditorButton(object tag, ButtonPredefines kind) : this(kind) {
    this.tag = tag;
  }
  public EditorButton(ButtonPredefines kind) : this() {
    _kind = kind;
  }
  public EditorButton(ButtonPredefines kind, string caption, int width, bool enabled, bool visible, bool isLeft, HorzAlignment glyphAlignment, Image image) : this(kind, caption, width, enabled, visible, isLeft, glyphAlignment, image, KeyShortcut.Empty, null) {}
  public EditorButton(ButtonPredefines kind, string caption, int width, bool enabled, bool visible, bool isLeft, HorzAlignment glyphAlignment, Image image, KeyShortcut shortcut) : this(kind, caption, width, enabled, visible, isLeft, glyphAlignment, image, shortcut, null) {}
  public EditorButton(ButtonPredefines kind, string caption, int width, bool enabled, bool visible, bool isLeft, HorzAlignment glyphAlignment, Image image, ViewStyle style) : this(kind, caption, width, enabled, visible, isLeft, glyphAlignment, image, KeyShortcut.Empty, style) {}
  public EditorButton(ButtonPredefines kind, string caption, int width, bool enabled, bool visible, bool isLeft, HorzAlignment glyphAlignment, Image image, KeyShortcut shortcut, ViewStyle style) : this(kind, caption, width, enabled, visible, isLeft, glyphAlignment, image, shortcut, style, "") {}
  public EditorButton(ButtonPredefines kind, string caption, int width, bool enabled, bool visible, bool isLeft, HorzAlignment glyphAlignment, Image image, KeyShortcut shortcut, ViewStyle style, string toolTip) : this(kind, caption, width, enabled, visible, isLeft, glyphAlignment, image, shortcut, style, toolTip, null) {}
  /// <summary>
  /// All the long overloads end here. Fields are written directly, bypassing the setters, so no
  /// Changed event is raised and values are stored as given.
  /// </summary>
  public EditorButton(ButtonPredefines kind, string caption, int width, bool enabled, bool visible, bool isLeft, HorzAlignment glyphAlignment, Image image, KeyShortcut shortcut, ViewStyle style, string toolTip, object tag) : this() {
    // A null shortcut leaves the KeyShortcut.Empty that Reset set.
    if (shortcut != null)
			_shortcut = shortcut;
    this.tag = tag;
    _toolTip = toolTip;
    _visible = visible;
    _kind = kind;
    fCaption = caption;
    _width = width;
    fEnabled = enabled;
    _isLeft = isLeft;
    fGlyphAlignment = glyphAlignment;
    // The style is copied into the existing object rather than replaced, so the Changed
    // subscription made by Reset stays attached.
    if (style != null)
      fStyle.Assign(style);
    _image = image;
  }

  #region ICaptionSupport Members

  /// <summary>
  /// Falls back to the name of Kind when the caption is empty, e.g. an empty caption with Kind
  /// Ellipsis gives "Ellipsis".
  /// </summary>
  string ICaptionSupport.Caption {
    get {
			if(Caption.Length > 0)
				return Caption;
			return Kind.ToString();
    }
  }

  #endregion
  /// <summary>
  /// Copies fields directly, so apart from whatever Style.Assign does, no Changed event is raised
  /// here.
  /// </summary>
  public virtual void Assign(EditorButton source) {
    _toolTip = source.ToolTip;
    fImageIndex = source.ImageIndex;
    _imageList = source.ImageList;
    fCaption = source.Caption;
    fEnabled = source.Enabled;
    fGlyphAlignment = source.GlyphAlignment;
    _image = source.Image;
    _isLeft = source.IsLeft;
    _kind = source.Kind;
    _visible = source.Visible;
    _width = source.Width;
    tag = source.Tag;
    // A new KeyShortcut is built from the source key, so the two buttons do not share one shortcut
    // object.
    _shortcut = new KeyShortcut(source.Shortcut.Key);
    _defaultButton = source._defaultButton;
    Style.Assign(source.Style);
  }
  /// <summary>
  /// Restores every property to its default and raises Changed once at the end.
  /// </summary>
  public virtual void Reset() {
    _toolTip = "";
    fImageIndex = -1;
    _imageList = null;
    fCaption = "";
    _image = null;
    _visible = fEnabled = true;
    _isLeft = false;
    _width = -1;
    _kind = ButtonPredefines.Ellipsis;
    fGlyphAlignment = HorzAlignment.Center;
    _shortcut = KeyShortcut.Empty;
		// Removing the handler before adding it keeps repeated Reset calls from attaching
		// OnStyle_Changed more than once.
		Style.Changed -= new EventHandler(OnStyle_Changed);
    fStyle.Reset();
    InitStyle(fStyle);
    Style.Changed += new EventHandler(OnStyle_Changed);
    OnChanged();
  }

  /// <summary>
  /// Unlike the public properties, setting this raises no Changed event.
  /// </summary>
  protected internal virtual bool IsDefaultButton {
    get {return _defaultButton;}
    set {_defaultButton = value;}
  }
  /// <summary>
  /// Defines the default colors. Both Reset and ShouldSerializeStyle use it, so a derived class
  /// that overrides it changes the defaults in both places.
  /// </summary>
  protected virtual void InitStyle(ViewStyle style) {
    style.BackColor = SystemColors.Control;
    style.ForeColor = SystemColors.ControlText;
  }

	/// <summary>
	/// Found by the designer through the ShouldSerialize naming pattern. The index is written only
	/// when one is set.
	/// </summary>
	private bool ShouldSerializeImageIndex(){
		return ImageIndex != -1;
	}
	protected internal virtual int ImageIndex {
    get { return fImageIndex; }
    set {
			// For example, -5 becomes -1. If the index is already -1, the setter then returns
			// without raising Changed.
			if(value < 0){
				value = -1;
			}
      if (ImageIndex == value) return;
      fImageIndex = value;
      OnChanged();
    }
  }
  private bool ShouldSerializeImageList() {
		return ImageList != null;
	}
	protected internal virtual ImageList ImageList {
    get {return _imageList;}
    set {
			if(ImageList == value) return;
      _imageList = value;
      OnChanged();
		}
	}
	[Editor("DevExpress.SolriNex.Controls.Utils.Editors.UIObjectEditor, DevExpress.SolriNex.Controls", typeof(System.Drawing.Design.UITypeEditor))]
	[System.ComponentModel.TypeConverter(typeof(ObjectEditorTypeConverter))]
	[System.ComponentModel.DefaultValue(null)]
  [System.ComponentModel.DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
  [System.ComponentModel.Description("Gets or sets a value that identifies the current button.")]
  public object Tag {
    get {return tag;}
    set {tag = value;}
  }
  private bool ShouldSerializeShortcut() {
    // Only a shortcut that exists is serialized.
    return Shortcut.IsExist;
  }
  [Editor("DevExpress.SolriNex.Controls.XtraEditors.Design.EditorButtonShortcutEditor, DevExpress.SolriNex.Controls.Design", typeof(System.Drawing.Design.UITypeEditor))]
  [Description("Gets or sets a shortcut used to activate the button's functionality.")]
  [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
  public KeyShortcut Shortcut {
    get { return _shortcut; }
    set {
      // Null is stored as KeyShortcut.Empty, so the getter never returns null after a set.
      if (value == null) value = KeyShortcut.Empty;
      // Shortcuts are compared by key only, so a different object with the same key is not stored.
      if (Shortcut.Key == value.Key) return;
      _shortcut = value;
      OnChanged();
    }
  }
	[System.ComponentModel.DefaultValue("")]
  [System.ComponentModel.Description("Gets or sets the tool tip text content.")]
  public virtual string ToolTip {
    get {return _toolTip;}
    set {
			if(ToolTip == value) return;
      _toolTip = value;
      OnChanged();
    }
  }

  private bool ShouldSerializeStyle() {
		// Builds a fresh style with the default colors and serializes Style only when some field
		// differs from it.
		ViewStyle st = new ViewStyle("EditorButtonStyle");
		InitStyle(st);
		return !st.IsFieldsEqualTo(Style);
  }
  [System.ComponentModel.Description("Returns the object defining style settings to use when displaying the button's caption and glyph.")]
  public virtual ViewStyle Style {
    get {return fStyle;}
  }

  [System.ComponentModel.DefaultValue(true)]
  [System.ComponentModel.Description("Gets or set the Boolean value that determines whether a user can perform actions on the current editor button.")]
  public virtual bool Enabled {
    get { return fEnabled; }
    set {
			if(Enabled == value) return;
      fEnabled = value;
      OnChanged();
    }
  }
  [System.ComponentModel.DefaultValue(true)]
	[System.ComponentModel.Description("Gets or sets the visibility status of the current button.")]
	public virtual bool Visible {
    get {return _visible;}
    set {
			if(Visible == value) return;
      _visible = value;
      OnChanged();
    }
  }
  [System.ComponentModel.DefaultValue(false)]
	[System.ComponentModel.Description("Gets or sets the location of the button within the current ButtonEdit control.")]
  public virtual bool IsLeft {
    get {return _isLeft;}
    set {
			if(IsLeft == value) return;
      _isLeft = value;
      OnChanged();
    }
  }
	[System.ComponentModel.Description("Gets or sets the button's width.")]
  [System.ComponentModel.DefaultValue(-1)]
	public virtual int Width {
    get {return _width;}
    set {
			if(Width == value) return;
      _width = value;
      OnChanged();
    }
  }
	[System.ComponentModel.DefaultValue(ButtonPredefines.Ellipsis)]
	[System.ComponentModel.Description("Gets or sets the type of image to display within the button.")]
	public virtual ButtonPredefines Kind {
    get {return _kind;}
    set {
			if(Kind == value) return;
      _kind = value;
      OnChanged();
    }
  }
  [System.ComponentModel.DefaultValue("")]
  [System.ComponentModel.Description("Gets or sets editor button caption text.")]
  public virtual string Caption {
    get { return fCaption; }
    set {
      // Null is stored as an empty string, so the ICaptionSupport fallback can read Length safely
      // after a set.
      if (value == null) value = "";
			if(Caption == value) return;
      fCaption = value;
      OnChanged();
    }
  }
  [System.ComponentModel.Description("Gets or sets a custom image to display on the button.")]
  [System.ComponentModel.DefaultValue(null)]
  public virtual Image Image {
    get {return _image;}
    set {
      if (Image == value) return;
      // The stored value is the result of MakeTransparent, not the image object that was passed
      // in.
      _image = DevExpress.SolriNex.Controls.Utils.Controls.ImageHelper.MakeTransparent(value);
      OnChanged();
    }
  }
  [System.ComponentModel.DefaultValue(HorzAlignment.Center)]
  [System.ComponentModel.Description("Gets or sets the glyph alignment relative to its caption.")]
  public virtual HorzAlignment GlyphAlignment {
    get {return fGlyphAlignment;}
    set {
      if (GlyphAlignment==value) return;
      fGlyphAlignment = value;
      OnChanged();
    }
  }
  protected virtual void Init() {
    // Hooks the same handler that Reset manages.
    Style.Changed+=new EventHandler(OnStyle_Changed);
  }

  /// <summary>
  /// Turns any change of the style into this button's Changed event.
  /// </summary>
  protected virtual void OnStyle_Changed(object sender, EventArgs e) {
    OnChanged();
  }
  protected virtual void OnChanged() {
    // The null check skips raising when nobody is subscribed, as happens during construction.
    if(Changed!=null)
      Changed(this,EventArgs.Empty);
  }

  }
}
