/*
 * Holds an editor's settings and turns each change into one PropertiesChanged notification, sent
 * first to handlers and then to the owning editor. The constructor builds the three ViewStyles
 * from GetStyleDefaults and hands each one to OnStyleCreate by index, hooking its Changed event.
 * Style edits and look-and-feel changes therefore take the same notification path as the property
 * setters. BeginUpdate/EndUpdate and BeginInit/EndInit are counters that hold the notification
 * back. OnPropertiesChanged remembers a change made under BeginUpdate, and EndUpdate replays it
 * once at depth zero. Display text goes through the display format, with null and DBNull shown as
 * NullText.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.SolriNex.Controls.Utils;
using DevExpress.SolriNex.Controls.LookAndFeel;
using DevExpress.SolriNex.Controls.XtraEditors.Controls;

namespace DevExpress.SolriNex.Controls.XtraEditors.Repository {
	/// <summary>
	/// The settings of one editor: styles, border, formats and read-only state. Every change ends
	/// in PropertiesChanged, once per outermost BeginUpdate/EndUpdate.
	/// </summary>
	public class RepositoryItem : Component, ISupportInitialize {
		/// <summary>
		/// These are indexes into the array GetStyleDefaults returns; OnStyleCreate uses them to
		/// decide which field receives each style.
		/// </summary>
		const int constStyle = 0;
		const int constStyleFocused = 1;
		const int constStyleBorder = 2;
		static readonly object propertiesChanged = new object();
		protected bool fAllowFocused, fAutoHeight;
		BaseEdit ownerEdit;
		bool readOnly, changedWhileLocked;
		string nullText;
		int lockUpdate, loading;
		BorderStyles borderStyle;
		ViewStyle style, styleFocused, styleBorder;
		UserLookAndFeel lookAndFeel;
		FormatInfo displayFormat, editFormat;
		public RepositoryItem() {
			fAllowFocused = fAutoHeight = true;
			nullText = string.Empty;
			borderStyle = BorderStyles.Default;
			displayFormat = new FormatInfo();
			editFormat = new FormatInfo();
			lookAndFeel = new UserLookAndFeel();
			lookAndFeel.StyleChanged += new EventHandler(OnStyleChanged);
			StyleDefaults[] sd = GetStyleDefaults();
			for(int i = 0; i < sd.Length; i ++) {
				ViewStyle v = new ViewStyle(sd[i].Name);
				sd[i].AssignTo(v);
				// OnStyleCreate is virtual and runs here, inside the base constructor. An override
				// therefore runs before a derived class's constructor body has run.
				OnStyleCreate(v, i);
				v.Changed += new EventHandler(OnStyleChanged);
			}
		}
		#region styles
		/// <summary>
		/// Entry order: Style, StyleFocused (which takes every unset value from Style), StyleBorder.
		/// </summary>
		protected virtual StyleDefaults[] GetStyleDefaults() {
			return new StyleDefaults[] {
				new StyleDefaults("ControlStyle", SystemColors.WindowText, SystemColors.Window, HorzAlignment.Default, VertAlignment.Center, ViewStyle.DefaultStyleOptions, false, false, true, ""),
				new StyleDefaults("ControlStyleFocused", SystemColors.WindowText, SystemColors.Window, HorzAlignment.Default, VertAlignment.Center, StyleOptions.None, false, false, true, ""),
				new StyleDefaults("ControlStyleBorder", SystemColors.Control, SystemColors.Control, HorzAlignment.Default, VertAlignment.Center, ViewStyle.DefaultStyleOptions, false, false, false, "")
			};
		}
		protected virtual void OnStyleCreate(ViewStyle style, int defaultIndex) {
			switch(defaultIndex) {
				case constStyle: this.style = style; break;
				// StyleFocused inherits from Style through RealParent, so entry 0 must be created
				// before entry 1. Entries past index 2 are ignored here.
				case constStyleFocused: styleFocused = style; styleFocused.RealParent = this.style; break;
				case constStyleBorder: styleBorder = style; break;
			}
		}
		protected virtual void OnStyleChanged(object sender, EventArgs e) {
			OnPropertiesChanged();
		}
		/// <summary>
		/// A style from defaults entry n, not hooked to this item (what an unchanged style holds).
		/// </summary>
		protected ViewStyle CreateStyleFromDefault(int n) {
			StyleDefaults sd = GetStyleDefaults()[n];
			ViewStyle v = new ViewStyle(sd.Name);
			sd.AssignTo(v);
			return v;
		}
		protected void DestroyStyle(ViewStyle style) {
			// A freshly made delegate removes the one added in the constructor, because delegates
			// with the same target and method compare equal.
			style.Changed -= new EventHandler(OnStyleChanged);
		}
		/// <summary>
		/// Unhooks the styles when the item is disposed.
		/// </summary>
		protected virtual void DestroyStyles() {
			DestroyStyle(Style);
			DestroyStyle(AppearanceFocused);
			DestroyStyle(StyleBorder);
		}
		protected override void Dispose(bool disposing) {
			if(disposing) DestroyStyles();
			base.Dispose(disposing);
		}
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ViewStyle Style { get { return style; } }
		/// <summary>
		/// Another name for Style.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ViewStyle Appearance { get { return Style; } }
		/// <summary>
		/// The style of the focused editor; what it leaves unset comes from Style.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ViewStyle AppearanceFocused { get { return styleFocused; } }
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ViewStyle StyleBorder { get { return styleBorder; } }
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public UserLookAndFeel LookAndFeel { get { return lookAndFeel; } }
		#endregion
		public virtual void Assign(RepositoryItem item) {
			BeginUpdate();
			try {
				// Fields are written directly, which skips the setters' own notifications. The one
				// explicit call below only marks the change under the lock, and EndUpdate then
				// raises it once.
				readOnly = item.ReadOnly;
				nullText = item.NullText;
				fAllowFocused = item.fAllowFocused;
				fAutoHeight = item.fAutoHeight;
				borderStyle = item.BorderStyle;
				Style.Assign(item.Style);
				AppearanceFocused.Assign(item.AppearanceFocused);
				StyleBorder.Assign(item.StyleBorder);
				displayFormat.Assign(item.DisplayFormat);
				editFormat.Assign(item.EditFormat);
				OnPropertiesChanged();
			} finally {
				EndUpdate();
			}
		}
		#region properties
		[Browsable(false)]
		public virtual string EditorTypeName { get { return string.Empty; } }
		[Browsable(false)]
		public BaseEdit OwnerEdit { get { return ownerEdit; } }
		internal void SetOwnerEdit(BaseEdit edit) { ownerEdit = edit; }
		[DefaultValue(true)]
		public virtual bool AutoHeight {
			get { return fAutoHeight; }
			set {
				// Each setter returns early on an unchanged value, so assigning the same value
				// raises no notification.
				if(fAutoHeight == value) return;
				fAutoHeight = value;
				OnPropertiesChanged();
			}
		}
		[DefaultValue(true)]
		public virtual bool AllowFocused {
			get { return fAllowFocused; }
			set {
				if(fAllowFocused == value) return;
				fAllowFocused = value;
				OnPropertiesChanged();
			}
		}
		[DefaultValue(false)]
		public bool ReadOnly {
			get { return readOnly; }
			set {
				if(readOnly == value) return;
				readOnly = value;
				OnPropertiesChanged();
			}
		}
		[Browsable(false)]
		public bool Enabled { get { return OwnerEdit == null || OwnerEdit.Enabled; } }
		[DefaultValue("")]
		public string NullText {
			get { return nullText; }
			set {
				// Null is stored as the empty string, so NullText never returns null, and setting
				// null when the text is already empty raises nothing.
				if(value == null) value = string.Empty;
				if(nullText == value) return;
				nullText = value;
				OnPropertiesChanged();
			}
		}
		[DefaultValue(BorderStyles.Default)]
		public virtual BorderStyles BorderStyle {
			get { return borderStyle; }
			set {
				if(borderStyle == value) return;
				borderStyle = value;
				OnPropertiesChanged();
			}
		}
		public virtual FormatInfo DisplayFormat { get { return displayFormat; } }
		public virtual FormatInfo EditFormat { get { return editFormat; } }
		[Browsable(false)]
		public virtual HorzAlignment DefaultAlignment { get { return HorzAlignment.Near; } }
		protected internal virtual bool IsUseDisplayFormat { get { return false; } }
		#endregion
		#region display text
		protected internal virtual bool IsNullValue(object editValue) {
			return editValue == null || editValue is DBNull;
		}
		protected virtual string GetNullEditText(object editValue) { return NullText; }
		protected internal virtual string GetDisplayText(FormatInfo format, object editValue) {
			// DBNull counts as null too, so a database null shows NullText instead of going
			// through the format.
			if(IsNullValue(editValue)) return GetNullEditText(editValue);
			return format.GetDisplayText(editValue);
		}
		public virtual string GetDisplayText(object editValue) {
			return GetDisplayText(DisplayFormat, editValue);
		}
		protected internal virtual bool IsNeededKey(Keys keyData) { return false; }
		#endregion
		#region update
		public void BeginInit() { loading ++; }
		public void EndInit() {
			// EndInit raises the notification on reaching zero whether or not anything changed,
			// unlike EndUpdate.
			if(-- loading == 0) OnPropertiesChanged();
		}
		protected internal bool IsLoading { get { return loading != 0; } }
		public void BeginUpdate() { lockUpdate ++; }
		public void EndUpdate() {
			if(-- lockUpdate == 0 && changedWhileLocked) OnPropertiesChanged();
		}
		[Category("Events")]
		public event EventHandler PropertiesChanged {
			add { Events.AddHandler(propertiesChanged, value); }
			remove { Events.RemoveHandler(propertiesChanged, value); }
		}
		/// <summary>
		/// Held back while updating or loading; the owner editor lays itself out again.
		/// </summary>
		protected virtual void OnPropertiesChanged() {
			// Example: after BeginUpdate twice, ReadOnly = true finds lockUpdate at 2, sets the
			// flag and fires nothing. The first EndUpdate drops the count to 1 and waits. The
			// second reaches 0, sees the flag and calls back here, where the flag is cleared and
			// handlers run once. While loading is nonzero, the call is dropped and the flag
			// cleared, and EndInit notifies later.
			changedWhileLocked = lockUpdate != 0;
			if(changedWhileLocked || loading != 0) return;
			EventHandler handler = (EventHandler)Events[propertiesChanged];
			if(handler != null) handler(GetEventSender(), EventArgs.Empty);
			// Handlers are called first, and the owner editor is told afterwards.
			if(OwnerEdit != null) OwnerEdit.OnPropertiesChanged();
		}
		protected object GetEventSender() {
			if(OwnerEdit != null) return OwnerEdit;
			return this;
		}
		#endregion
	}
}
