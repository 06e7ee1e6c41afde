/*
 * Holds the settings of a check editor and maps between its edit value and a CheckState. Each
 * setter ignores a value equal to the current one and otherwise calls OnPropertiesChanged. Assign
 * copies every setting between BeginUpdate and EndUpdate. GetStateByValue and GetValueByState
 * first offer the conversion to a Query event handler; only a result marked Handled replaces the
 * default bool mapping. The four events are stored in the inherited Events list under static keys.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.SolriNex.Controls.Utils;
using DevExpress.SolriNex.Controls.XtraEditors.Controls;

namespace DevExpress.SolriNex.Controls.XtraEditors.Repository {
	/// <summary>
	/// Settings of a check editor. The edit value is true, false or null (grayed) unless the Query
	/// events map it otherwise. A RadioGroupIndex of 0 or more makes it a radio button of that
	/// group.
	/// </summary>
	public class RepositoryItemCheckEdit : RepositoryItem {
		/// <summary>
		/// One key object per event, shared by all instances; each instance's Events list finds its
		/// handlers by this key's identity.
		/// </summary>
		static readonly object queryCheckStateByValue = new object();
		static readonly object queryValueByCheckState = new object();
		static readonly object checkedChanged = new object();
		static readonly object checkStateChanged = new object();
		string caption;
		bool allowGrayed;
		int radioGroupIndex;
		HorzAlignment glyphAlignment;
		CheckStyles checkStyle;
		public RepositoryItemCheckEdit() {
			caption = "Check";
			// -1 means a plain check box; IsRadioButton is true only from 0 upward.
			radioGroupIndex = -1;
			glyphAlignment = HorzAlignment.Default;
			checkStyle = CheckStyles.Standard;
			BorderStyle = BorderStyles.NoBorder;
		}
		/// <summary>
		/// A check box takes the colours of the form it stands on.
		/// </summary>
		protected override StyleDefaults[] GetStyleDefaults() {
			// Only the first entry of the base defaults is replaced, with vertical centring; any
			// further entries stay as the base made them.
			StyleDefaults[] defs = base.GetStyleDefaults();
			defs[0] = new StyleDefaults("ControlStyle", SystemColors.ControlText, SystemColors.Control, HorzAlignment.Default, VertAlignment.Center, ViewStyle.DefaultStyleOptions, false, false, true, "");
			return defs;
		}
		public override void Assign(RepositoryItem item) {
			RepositoryItemCheckEdit source = item as RepositoryItemCheckEdit;
			// The fields are set directly rather than through the setters, so no
			// OnPropertiesChanged fires per field; the finally block still runs EndUpdate when the
			// early return is taken for an item that is not a check item.
			BeginUpdate();
			try {
				base.Assign(item);
				if(source == null) return;
				caption = source.Caption;
				allowGrayed = source.AllowGrayed;
				radioGroupIndex = source.RadioGroupIndex;
				glyphAlignment = source.GlyphAlignment;
				checkStyle = source.CheckStyle;
			} finally {
				EndUpdate();
			}
		}
		[Browsable(false)]
		public override string EditorTypeName { get { return "CheckEdit"; } }
		[Localizable(true), DefaultValue("Check")]
		public string Caption {
			get { return caption; }
			set {
				// Null is stored as the empty string, so setting null on an empty caption counts
				// as no change.
				if(value == null) value = string.Empty;
				if(caption == value) return;
				caption = value;
				OnPropertiesChanged();
			}
		}
		[DefaultValue(false)]
		public bool AllowGrayed {
			get { return allowGrayed; }
			set {
				if(allowGrayed == value) return;
				allowGrayed = value;
				OnPropertiesChanged();
			}
		}
		[DefaultValue(-1)]
		public int RadioGroupIndex {
			get { return radioGroupIndex; }
			set {
				// Every value below -1, e.g. -5, is clamped to -1, so all negatives mean not a
				// radio button.
				if(value < -1) value = -1;
				if(radioGroupIndex == value) return;
				radioGroupIndex = value;
				OnPropertiesChanged();
			}
		}
		[Browsable(false)]
		public bool IsRadioButton { get { return RadioGroupIndex >= 0; } }
		[DefaultValue(HorzAlignment.Default)]
		public HorzAlignment GlyphAlignment {
			get { return glyphAlignment; }
			set {
				if(glyphAlignment == value) return;
				glyphAlignment = value;
				OnPropertiesChanged();
			}
		}
		[DefaultValue(CheckStyles.Standard)]
		public CheckStyles CheckStyle {
			get { return checkStyle; }
			set {
				if(checkStyle == value) return;
				checkStyle = value;
				OnPropertiesChanged();
			}
		}
		protected internal virtual CheckState GetStateByValue(object val) {
			QueryCheckStateByValueEventHandler handler = (QueryCheckStateByValueEventHandler)Events[queryCheckStateByValue];
			if(handler != null) {
				QueryCheckStateByValueEventArgs e = new QueryCheckStateByValueEventArgs(val);
				handler(GetEventSender(), e);
				// A handler that leaves Handled false falls through to the default mapping below.
				if(e.Handled) return e.CheckState;
			}
			// true gives Checked, false gives Unchecked; anything that is not a bool, such as null
			// or the string "1", gives Indeterminate.
			if(val is bool) return (bool)val ? CheckState.Checked : CheckState.Unchecked;
			return CheckState.Indeterminate;
		}
		protected internal virtual object GetValueByState(CheckState state) {
			QueryValueByCheckStateEventHandler handler = (QueryValueByCheckStateEventHandler)Events[queryValueByCheckState];
			if(handler != null) {
				QueryValueByCheckStateEventArgs e = new QueryValueByCheckStateEventArgs(state);
				handler(GetEventSender(), e);
				if(e.Handled) return e.Value;
			}
			// The inverse of the default mapping: Indeterminate gives null, Checked gives true,
			// Unchecked gives false.
			if(state == CheckState.Indeterminate) return null;
			return state == CheckState.Checked;
		}
		#region events
		public event QueryCheckStateByValueEventHandler QueryCheckStateByValue {
			add { Events.AddHandler(queryCheckStateByValue, value); }
			remove { Events.RemoveHandler(queryCheckStateByValue, value); }
		}
		public event QueryValueByCheckStateEventHandler QueryValueByCheckState {
			add { Events.AddHandler(queryValueByCheckState, value); }
			remove { Events.RemoveHandler(queryValueByCheckState, value); }
		}
		public event EventHandler CheckedChanged {
			add { Events.AddHandler(checkedChanged, value); }
			remove { Events.RemoveHandler(checkedChanged, value); }
		}
		public event EventHandler CheckStateChanged {
			add { Events.AddHandler(checkStateChanged, value); }
			remove { Events.RemoveHandler(checkStateChanged, value); }
		}
		protected internal virtual void RaiseCheckedChanged(EventArgs e) {
			EventHandler handler = (EventHandler)Events[checkedChanged];
			if(handler != null) handler(GetEventSender(), e);
		}
		protected internal virtual void RaiseCheckStateChanged(EventArgs e) {
			EventHandler handler = (EventHandler)Events[checkStateChanged];
			if(handler != null) handler(GetEventSender(), e);
		}
		#endregion
	}
}
