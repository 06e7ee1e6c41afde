/*
 * Per-button state for a record navigator. NavigatorButton holds the user-settable options
 * (enabled, hint, image index, visibility) and hands clicks and defaults to a
 * NavigatorButtonHelper subclass chosen for its button type. NavigatorButtonViewInfo turns one
 * button into an EditorButton and its info args for painting. It copies the image choice and
 * combined enablement once, at construction, and NavigatorButton's setters call
 * Buttons.LayoutChanged when a value changes. State is worked out on every read from the pressed,
 * hot-tracked and focused buttons held by the owning view info, and UpdateInfoArgs must run before
 * drawing so the args carry current state, bounds and focus.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using DevExpress.SolriNex.Controls;
using DevExpress.SolriNex.Controls.Utils;
using DevExpress.SolriNex.Controls.Utils.Drawing;
using DevExpress.SolriNex.Controls.XtraEditors.ViewInfo;
using DevExpress.SolriNex.Controls.XtraEditors.Controls;
using DevExpress.SolriNex.Controls.XtraEditors.Drawing;

namespace DevExpress.SolriNex.Controls.XtraEditors.ViewInfo {
	public class NavigatorButtonViewInfo : NavigatorObjectViewInfo {
		NavigatorButton button;

		EditorButtonObjectInfoArgs infoArgs;
		EditorButton editorButtonInfo;
		public NavigatorButtonViewInfo(NavigatorButtonsViewInfo viewInfo, NavigatorButton button) : base(viewInfo) {
			bounds = Rectangle.Empty;
			this.button = button;
			// A user image is used only when its index is non-negative and the navigator has an
			// image list. Otherwise the shared default list is used, with the helper's default
			// index for this button type.
			editorButtonInfo = new EditorButton(ButtonPredefines.Glyph);
			infoArgs = new EditorButtonObjectInfoArgs(editorButtonInfo, Buttons.Style);

			// Enabled only when both the user flag and DefaultEnabled (design mode or the helper's
			// current state) allow it.
			editorButtonInfo.Enabled = button.Enabled && button.DefaultEnabled;
			if (button.ImageIndex > -1 && Buttons.ImageList != null) {
				editorButtonInfo.ImageList = Buttons.ImageList;
				editorButtonInfo.ImageIndex = button.ImageIndex;
			}
			else {
				editorButtonInfo.ImageList = NavigatorButtonsBase.DefaultImageList;
				editorButtonInfo.ImageIndex = button.DefaultIndex;
			}
		}

		Rectangle bounds;
		public override Rectangle Bounds { 
			get { return bounds; } 
			set { bounds = value; }
		}
		
		public NavigatorButton Button { 
			get { return button; } 
		}
		public bool Enabled {
			get { return editorButtonInfo.Enabled; }
			set { 
				// Setting the same value returns early with no redraw; a real change invalidates
				// just this button.
				if(Enabled == value) return;
				editorButtonInfo.Enabled = value;
				Buttons.InvalidateButton(this);
			}
		}

		public string Hint { get { return Button.Hint; } }

		public int ImageIndex { get { return editorButtonInfo.ImageIndex; } }

		public Point ImageLocation {
			get {
				// Centres the image in the bounds: bounds at X=10 and 20 wide with 16-pixel images
				// give X = 10 + 2 = 12. Pressed state then shifts the point by one pixel right and
				// down.
				Point pt = new Point(Bounds.X + (Bounds.Width - ImageList.ImageSize.Width) / 2, Bounds.Y + (Bounds.Height - ImageList.ImageSize.Height) / 2);
				if(State == ObjectState.Pressed) pt.Offset(1, 1);
				return pt;
			}
		}

		public ImageList ImageList {
			get { return editorButtonInfo.ImageList; }
		}
		public override Size MinSize { get { return Painter.CalcObjectMinBounds(InfoArgs).Size; } }

		public ObjectState State {
			get {
				// Disabled outranks everything. Pressed needs this to be the pressed button and
				// also either the hot-tracked one or the focused one, so a pressed button that is
				// neither shows as Normal.
				if(!Enabled) return ObjectState.Disabled;
				if(this == Buttons.PressedButtonViewInfo) {
					if(this == Buttons.HottrackButtonViewInfo || button == ViewInfo.FocusedButton) return ObjectState.Pressed;
				}
				if(this == Buttons.HottrackButtonViewInfo) return ObjectState.Hot;
				return ObjectState.Normal;
			}
		}

		public EditorButtonPainter Painter {
			get { return EditorButtonHelper.GetPainter(Buttons.Owner.ButtonStyle, ViewInfo.LookAndFeel); }
		}

		public EditorButtonObjectInfoArgs InfoArgs {
			get {
				// Every read refreshes the args without a cache, so the state and bounds are
				// current but the args keep whatever cache was set earlier.
				UpdateInfoArgs(null);
				return infoArgs;
			}
		}
		public void UpdateInfoArgs(GraphicsCache cache) {
			infoArgs.State = State;
			infoArgs.Bounds = Bounds;
			if(cache != null) infoArgs.Cache = cache;
			// The focus rectangle is drawn only on the focused button, and only while the owner
			// control contains focus or holds mouse capture.
			infoArgs.DrawFocusRectangle = (button == ViewInfo.FocusedButton && (Buttons.Owner.OwnerControl.ContainsFocus || Buttons.Owner.OwnerControl.Capture));
		}
	}
}

namespace DevExpress.SolriNex.Controls.XtraEditors {
	[TypeConverter("System.ComponentModel.ExpandableObjectConverter, System")]
	public class NavigatorButton {
		NavigatorButtonHelper helper;
		public NavigatorButton(NavigatorButtonHelper helper) {
			this.helper = helper;
			enabled = true;
			hint = string.Empty;
			imageIndex = -1;
			visible = true;
		}
		
		[Browsable(false)]
		public NavigatorButtonsBase Buttons { get { return Helper.Buttons; } }
		[Browsable(false)]
		public NavigatorButtonType ButtonType { get { return Helper.ButtonType; } }

		public void DoClick() {
			try {
				Helper.DoClick();
			}
			catch(Exception exception) {
				// HideException is dropped silently; any other exception goes to the owner's
				// OnNavigatorException along with this button.
				if(exception is HideException) return;
				Helper.Buttons.Owner.OnNavigatorException(exception, this);
			}
		}

		bool enabled;
		[DefaultValue(true), Description("Gets or sets a value specifying whether the button is enabled.")]
		public bool Enabled {
			get { return enabled; }
			set {
				if(enabled == value) return;
				enabled = value;
				Buttons.LayoutChanged();
			}
		}
		[Browsable(false)]
		public bool DefaultEnabled {
			// In design mode the helper's state is ignored, so the button counts as enabled by
			// default.
			get { return Buttons.Owner.DesignMode || Helper.Enabled; }
		}

		[Browsable(false)]
		public string DefaultHint {
			get { return Helper.Hint; }
		}

		[Browsable(false)]
		public int DefaultIndex {
			get { return Helper.DefaultIndex; }
		}

		protected NavigatorButtonHelper Helper { get { return helper; } }

		string hint;
		[DefaultValue(""), Description("Gets or sets the button's hint.")]
		public string Hint {
			get { return hint; }
			set {
				// No layout notification is needed here, because the view info reads Hint through
				// Button each time.
				hint = value; 
			}
		}

		int imageIndex;
		[DefaultValue(-1), Description("Gets or sets the index of the image displayed in the button.")]
		public int ImageIndex {
			get { return imageIndex; }
			set {
				if(imageIndex == value) return;
				imageIndex = value;
				Buttons.LayoutChanged();
			}
		}

		bool visible;
		[Description("Gets or sets a value specifying whether a button can be displayed within the control."), DefaultValue(true)]
		public bool Visible {
			get { return visible; }
			set {
				if(Visible == value) return;
				visible = value;
				Buttons.LayoutChanged();
			}
		}

		protected internal bool ShouldSerialize {
			get {
				// True when any property differs from the value set in the constructor.
				return (Visible != true ||
					ImageIndex != -1 ||
					Hint != string.Empty ||
					Enabled != true);
			}
		}
	}

	public abstract class NavigatorButtonHelper {
		NavigatorButtonsBase buttons;
		public NavigatorButtonHelper(NavigatorButtonsBase buttons) { this.buttons = buttons; }
		public NavigatorButtonsBase Buttons { get { return buttons; } }
		public abstract NavigatorButtonType ButtonType { get; }
		public abstract void DoClick();
		public abstract bool Enabled { get; }
		public virtual int DefaultIndex { get { return NavigatorButtonsBase.DefaultIndexByButtonType(ButtonType); } }
		public virtual string Hint { 
			// The hint is looked up through the active localizer on every read.
			get { return Localizer.Active.GetLocalizedString(HintStringId); }
		}
		public virtual StringId HintStringId {
			get { return GetHintStringIdByButtonType(ButtonType); }
		}
		protected static StringId GetHintStringIdByButtonType(NavigatorButtonType buttonType) {
			StringId[] ids = new StringId[] { StringId.NavigatorFirstButtonHint, StringId.NavigatorPreviousPageButtonHint, StringId.NavigatorPreviousButtonHint, StringId.NavigatorNextButtonHint, StringId.NavigatorNextPageButtonHint, StringId.NavigatorLastButtonHint, StringId.NavigatorAppendButtonHint, StringId.NavigatorRemoveButtonHint, StringId.NavigatorEditButtonHint, StringId.NavigatorEndEditButtonHint, StringId.NavigatorCancelEditButtonHint };
			// The table is indexed by the enum value minus one: value 1 maps to the first-button
			// hint and value 11 to the cancel-edit hint. Any value outside 1..11, including 0,
			// yields StringId.None.
			int index = ((int)buttonType) - 1;
			if(index >= ids.Length || index < 0) return StringId.None;
			return ids[index];
		}
	}
}
