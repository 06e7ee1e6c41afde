/*
 * Holds appearance settings shared by bound controls: three ViewStyle objects, a UserLookAndFeel
 * and border styles. Every change to a style, the look-and-feel or a border setting funnels into
 * OnPropertiesChanged, which raises the single PropertiesChanged event. While the lockUpdate
 * counter is above zero, that event is suppressed. The constructor builds the look-and-feel first
 * and then the styles from GetStyleDefaults, wiring each style's Changed event back to this class.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using DevExpress.SolriNex.Controls.Utils;
using DevExpress.SolriNex.Controls.LookAndFeel;
using DevExpress.SolriNex.Controls.XtraEditors.Controls;

namespace DevExpress.SolriNex.Controls.XtraEditors {
	public class StyleController : Component, ISupportInitialize {
		public StyleController() {
			// fStyle starts as null and is filled by OnStyleCreated during CreateStyles, which
			// must run after these assignments.
			fButtonsStyle = this.fBorderStyle = BorderStyles.Default;
			fPopupBorderStyle = PopupBorderStyles.Default;
			fStyle = null;
			lockUpdate = 0;
			CreateLookAndFeel();
			CreateStyles();
		}
		public virtual void BeginInit() {
			lockUpdate ++;
		}
		/// <summary>
		/// EndInit only decrements the counter and raises nothing, unlike EndUpdate.
		/// </summary>
		public virtual void EndInit() {
			lockUpdate --;
		}
		public virtual void BeginUpdate() {
			lockUpdate ++;
		}
		public virtual void EndUpdate() {
			// The event fires only when the outermost call brings the counter back to zero. After
			// two BeginUpdate calls, the first EndUpdate leaves it at 1 and stays silent, and the
			// second raises PropertiesChanged once.
			if(--lockUpdate == 0) OnPropertiesChanged();
		}

		/// <summary>
		/// These indexes select entries of GetStyleDefaults and cases in OnStyleCreated, so they
		/// must match that array's order.
		/// </summary>
		const int constStyle = 0;
		const int constStyleDisabled = 1;
		const int constStyleBorder = 2;

		/// <summary>
		/// This object is the key for the handler in the component's Events list.
		/// </summary>
		static readonly object propertiesChanged = new object();

		ViewStyle fStyle, styleDisabled, styleBorder;
		UserLookAndFeel lookAndFeel;

		int lockUpdate;

		PopupBorderStyles fPopupBorderStyle = PopupBorderStyles.Default;
		BorderStyles fBorderStyle, fButtonsStyle;
		[Description("Fires immediately after any property value has been changed.")]
		[Category("Events")]
		public event EventHandler PropertiesChanged {
			add { Events.AddHandler(propertiesChanged, value); }
			remove { Events.RemoveHandler(propertiesChanged, value); }
		}
		#region serialization
		/// <summary>
		/// A fresh default style is built and compared field by field, so Style is serialized only
		/// when it differs from its defaults.
		/// </summary>
		bool ShouldSerializeStyle() { return !CreateStyleFromDefault(constStyle).IsFieldsEqualTo(Style); }
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[TypeConverter(typeof(ExpandableObjectConverter))]
		[Description("Gets or sets bound control appearance.")]
		[Category("Appearance")]
		public virtual ViewStyle Style {
			get { return fStyle; }
			set {
				// A null or identical value is ignored. Otherwise the handler moves from the old
				// style to the new one, so only the current style reports changes.
				if(value == null) return;
				if(Style == value) return;
				fStyle.Changed -= new EventHandler(OnStyleChanged);
				fStyle = value;
				fStyle.Changed += new EventHandler(OnStyleChanged);
				OnStyleChanged(this, EventArgs.Empty);
			}
		}
		bool ShouldSerializeStyleDisabled() { return !CreateStyleFromDefault(constStyleDisabled).IsFieldsEqualTo(StyleDisabled); }
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[TypeConverter(typeof(ExpandableObjectConverter))]
		[Category("Appearance")]
		[Description("Gets or sets the visual appearance of a disabled bound control.")]
		public virtual ViewStyle StyleDisabled {
			get { return styleDisabled; }
			set {
				if(value == null) return;
				if(StyleDisabled == value) return;
				StyleDisabled.Changed -= new EventHandler(OnStyleChanged);
				// The outgoing disabled style is detached from Style, and the new one gets Style
				// as its RealParent.
				StyleDisabled.RealParent = null;
				styleDisabled = value;
				StyleDisabled.Changed += new EventHandler(OnStyleChanged);
				StyleDisabled.RealParent = Style;
				OnStyleChanged(this, EventArgs.Empty);
			}
		}
		bool ShouldSerializeStyleBorder() { return !CreateStyleFromDefault(constStyleBorder).IsFieldsEqualTo(StyleBorder); }
		[Description("Gets or sets border style settings of bound controls.")]
		[TypeConverter(typeof(ExpandableObjectConverter))]
		[Category("Appearance")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public virtual ViewStyle StyleBorder {
			get { return styleBorder; }
			set {
				if(value == null) return;
				if(StyleBorder == value) return;
				StyleBorder.Changed -= new EventHandler(OnStyleChanged);
				styleBorder = value;
				StyleBorder.Changed += new EventHandler(OnStyleChanged);
				OnStyleChanged(this, EventArgs.Empty);
			}
		}
		bool ShouldSerializeLookAndFeel() { return LookAndFeel.ShouldSerialize(); }
		[Description("Gets the look and feel of bound control elements (buttons, borders and scrollbars).")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public virtual UserLookAndFeel LookAndFeel {
			get { return lookAndFeel; }
		}
		protected virtual void OnLookAndFeelChanged(object sender, EventArgs e) {
			OnPropertiesChanged();
		}
		[Category("Appearance")]
		[Description("Gets or sets the border style of bound controls.")]
		[DefaultValue(BorderStyles.Default)]
		public virtual BorderStyles BorderStyle {
			get { return fBorderStyle; }
			set {
				if(BorderStyle == value) return;
				fBorderStyle = value;
				OnPropertiesChanged();
			}
		}
		[Description("Gets or sets the popup border style of bound controls.")]
		[DefaultValue(PopupBorderStyles.Default), Category("Appearance")]
		public virtual PopupBorderStyles PopupBorderStyle {
			get { return fPopupBorderStyle; }
			set {
				if(PopupBorderStyle == value) return;
				fPopupBorderStyle = value;
				OnPropertiesChanged();
			}
		}
		[DefaultValue(BorderStyles.Default)]
		[Description("Gets or sets the style of bound control buttons.")]
		[Category("Appearance")]
		public virtual BorderStyles ButtonsStyle {
			get { return fButtonsStyle; }
			set {
				if(ButtonsStyle == value) return;
				fButtonsStyle = value;
				OnPropertiesChanged();
			}
		}

		protected virtual void CreateLookAndFeel() {
			lookAndFeel = new UserLookAndFeel();
			lookAndFeel.StyleChanged += new EventHandler(OnLookAndFeelChanged);
		}
		protected override void Dispose(bool disposing) {
			if(disposing && lookAndFeel != null) {
				// The handler is unhooked before the look-and-feel is disposed, and the field is
				// cleared so a second Dispose skips this block.
				lookAndFeel.StyleChanged -= new EventHandler(OnLookAndFeelChanged);
				lookAndFeel.Dispose();
				lookAndFeel = null;
			}
			base.Dispose(disposing);
		}
		#endregion

		#region styles

		/// <summary>
		/// A fresh, unsubscribed style is returned on every call, so it is suitable only for
		/// comparison in the ShouldSerialize methods.
		/// </summary>
		protected virtual ViewStyle CreateStyleFromDefault(int n) {
			StyleDefaults[] sd = GetStyleDefaults();
			ViewStyle v = CreateViewStyle(sd[n].Name);
			sd[n].AssignTo(v);
			return v;
		}
		protected virtual ViewStyle CreateViewStyle(string name) {
			return new ViewStyle(name);
		}
		/// <summary>
		/// For each default, the style is created, filled, stored by index and only then
		/// subscribed. Applying the defaults therefore cannot reach OnStyleChanged through this
		/// handler.
		/// </summary>
		protected void CreateStyles() {
			StyleDefaults[] sd = GetStyleDefaults();
			for(int i = 0; i < sd.Length; i ++) {
				ViewStyle info = CreateViewStyle(sd[i].Name);
				sd[i].AssignTo(info);
				OnStyleCreated(info, i);
				info.Changed += new EventHandler(OnStyleChanged);
			}
		}
		protected virtual void OnStyleCreated(ViewStyle style, int defaultIndex) { 
			switch(defaultIndex) {
				case constStyle: fStyle = style; break;
				// This relies on index 0 being created before index 1, so that Style already
				// exists when it becomes the disabled style's RealParent.
				case constStyleDisabled: styleDisabled = style; styleDisabled.RealParent = Style; break;
				case constStyleBorder: styleBorder = style; break;
			}
		}
		protected virtual StyleDefaults[] GetStyleDefaults() {
			return new StyleDefaults[] {
				new StyleDefaults("ControlStyle", SystemColors.WindowText, SystemColors.Window, HorzAlignment.Default, VertAlignment.Center, ViewStyle.DefaultStyleOptions, false, false, true, ""),
				new StyleDefaults("ControlStyleDisabled", SystemColors.ControlDark, SystemColors.Control, HorzAlignment.Default, VertAlignment.Center, StyleOptions.StyleEnabled | StyleOptions.UseBackColor | StyleOptions.UseForeColor, false, false, true, ""),
				new StyleDefaults("ControlStyleBorder", SystemColors.Control, SystemColors.Control, HorzAlignment.Default, VertAlignment.Center, ViewStyle.DefaultStyleOptions, false, false, false, "")
			};
		}

		#endregion styles
		protected virtual void OnStyleChanged(object sender, EventArgs e) {
			OnPropertiesChanged();
		}

		protected virtual void OnPropertiesChanged() {
			// A change made while locked is dropped rather than queued, so callers depend on
			// EndUpdate to raise one combined notification.
			if(lockUpdate != 0) return;
			RaisePropertiesChanged(EventArgs.Empty);
		}
		protected virtual void RaisePropertiesChanged(EventArgs e) {
			// The lookup yields null when nobody is subscribed, and the event is then skipped.
			EventHandler handler = (EventHandler)Events[propertiesChanged];
			if(handler != null) handler(this, e);
		}
	}
}
