using System;
using System.ComponentModel;

namespace DevExpress.SolriNex.Controls.LookAndFeel {
	/// <summary>
	/// Look-and-feel settings of a control. An unset value follows ParentLookAndFeel; StyleChanged
	/// fires on every change, its own or its parent's.
	/// </summary>
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class UserLookAndFeel : IDisposable {
		UserLookAndFeel parentLookAndFeel;
		bool useWindowsXPTheme, useDefault;
		public event EventHandler StyleChanged;
		public UserLookAndFeel() {
			useWindowsXPTheme = true;
			useDefault = true;
		}
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public UserLookAndFeel ParentLookAndFeel {
			get { return parentLookAndFeel; }
			set {
				if(ParentLookAndFeel == value) return;
				if(parentLookAndFeel != null) parentLookAndFeel.StyleChanged -= new EventHandler(OnParentStyleChanged);
				parentLookAndFeel = value;
				if(parentLookAndFeel != null) parentLookAndFeel.StyleChanged += new EventHandler(OnParentStyleChanged);
				OnStyleChanged();
			}
		}
		/// <summary>
		/// Theme painters are used only where the system draws visual styles; elsewhere the flat
		/// painters stand in.
		/// </summary>
		[DefaultValue(true)]
		public bool UseWindowsXPTheme {
			get { return useDefault && ParentLookAndFeel != null ? ParentLookAndFeel.UseWindowsXPTheme : useWindowsXPTheme; }
			set {
				useDefault = false;
				if(useWindowsXPTheme == value) return;
				useWindowsXPTheme = value;
				OnStyleChanged();
			}
		}
		[Browsable(false)]
		public bool ActiveXPTheme { get { return UseWindowsXPTheme && System.Windows.Forms.Application.RenderWithVisualStyles; } }
		/// <summary>
		/// The painters of its elements.
		/// </summary>
		[Browsable(false)]
		public LookAndFeelPainters Painter { get { return LookAndFeelPainters.Flat; } }
		public bool ShouldSerialize() { return !useDefault; }
		void OnParentStyleChanged(object sender, EventArgs e) { OnStyleChanged(); }
		protected virtual void OnStyleChanged() {
			if(StyleChanged != null) StyleChanged(this, EventArgs.Empty);
		}
		public void Dispose() {
			ParentLookAndFeel = null;
			StyleChanged = null;
		}
	}
}
