/*
 * Holds the date editor's settings: calendar popup options, null-date and invalid-input handling,
 * two popup styles and the day-cell drawing event. DateEdit calls ConvertToObject when parsing and
 * ConvertToDateTime when reading its DateTime, and both send values through the parse and format
 * edit-value events before applying their own rules. The two popup styles come from the defaults
 * list built in GetStyleDefaults and are captured by index in OnStyleCreate, so the constants and
 * the list order must agree.
 */
namespace DevExpress.SolriNex.Controls.XtraEditors.Repository {
	using System;
	using System.CodeDom.Compiler;
	using System.Windows.Forms;
	using System.ComponentModel;
	using System.Drawing;
	using System.Drawing.Design;
	using DevExpress.SolriNex.Controls.XtraEditors;
	using DevExpress.SolriNex.Controls.XtraEditors.Controls;
	using DevExpress.SolriNex.Controls.XtraEditors.Popup;
	using DevExpress.SolriNex.Controls.Utils;
	using DevExpress.SolriNex.Controls.Utils.Editors;
	using DevExpress.SolriNex.Controls.XtraEditors.Calendar;
	public class RepositoryItemDateEdit : RepositoryItemPopupBase {
		/// <summary>
		/// OnStyleCreate matches these indices against the StyleDefaults list, so they must equal
		/// the positions that GetStyleDefaults gives the two popup styles.
		/// </summary>
		private const int constPopupHeaderStyle = 3;
		private const int constPopupCalendarStyle = 4;
		private bool _showToday;
		private bool _showClear;
		private bool fShowWeekNumbers;
		/// <summary>
		/// Key in this item's Events list under which the day-cell drawing handlers are combined.
		/// </summary>
		private static readonly object customDrawDayNumberCell = new object();
		/// <summary>
		/// InitializePopupKeys adds each of these keys to NeededKeys, mapped to itself, on top of
		/// the base popup keys.
		/// </summary>
		protected internal static Keys[] DateEditKeys = new Keys[] { Keys.Up, Keys.Down, Keys.Left, Keys.Right, Keys.Home, Keys.PageUp, Keys.PageDown, Keys.End, Keys.Enter };
		private DateOnError _dateOnError;
		private object _nullDate;
		ViewStyle popupHeaderStyle, popupCalendarStyle;
		/// <summary>
		/// Defaults are: Today and Clear buttons shown, no week numbers, a null NullDate and Undo
		/// on invalid input.
		/// </summary>
		public RepositoryItemDateEdit() {
			_showToday = _showClear = true;
			fShowWeekNumbers = false;
			_nullDate = null;
			_dateOnError = DateOnError.Undo;
			DisplayFormat.FormatType = FormatType.DateTime;
			EditFormat.FormatType = FormatType.DateTime;
		}
		[Browsable(false)]
		public override string EditorTypeName { get { return "DateEdit"; } }
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false), Obsolete("You should remove the 'Properties.' string from the call!")]
		public RepositoryItemDateEdit Properties { get { return this; } }
		[DefaultValue(true), Description("Gets or sets whether to display the Today button within the dropdown calendar.")]
		public virtual bool ShowToday {
			get { return _showToday; }
			set {
				if (ShowToday == value)
					return;
				_showToday = value;
				OnPropertiesChanged();
			}
		}
		[DefaultValue(false), Description("Gets or sets whether to display week numbers in the dropdown window.")]
		public virtual bool ShowWeekNumbers {
			get { return fShowWeekNumbers; }
			set {
				if (ShowWeekNumbers == value)
					return;
				fShowWeekNumbers = value;
				OnPropertiesChanged();
			}
		}
		[DefaultValue(null), TypeConverter(typeof(ObjectEditorTypeConverter)),
		Editor("DevExpress.SolriNex.Controls.Utils.Editors.UIObjectEditor, DevExpress.SolriNex.Controls", typeof(UITypeEditor)), Description("Gets or sets a value representing the null date.")]
		public virtual object NullDate {
			get { return _nullDate; }
			set {
				if (NullDate == value)
					return;
				_nullDate = value;
				OnPropertiesChanged();
			}
		}
		[DefaultValue(DateOnError.Undo), Description("Provides the response of DateEdit to an invalid date value.")]
		public virtual DateOnError DateOnError {
			get { return _dateOnError; }
			set {
				if (DateOnError == value)
					return;
				_dateOnError = value;
				OnPropertiesChanged();
			}
		}
		[DefaultValue(true), Description("Gets or sets a value indicating whether the dropdown calendar contains the Clear button.")]
		public virtual bool ShowClear {
			get { return _showClear; }
			set {
				if (ShowClear == value)
					return;
				_showClear = value;
				OnPropertiesChanged();
			}
		}
		public override void Assign(RepositoryItem item) {
			RepositoryItemDateEdit source = item as RepositoryItemDateEdit;
			// Fields are written directly rather than through the setters, so no per-field
			// OnPropertiesChanged fires. A source of another item type gets only the base copy.
			BeginUpdate();
			try {
				base.Assign(item);
				if (source == null) return;
				_dateOnError = source.DateOnError;
				_nullDate = source.NullDate;
				_showClear = source.ShowClear;
				_showToday = source.ShowToday;
				fShowWeekNumbers = source.ShowWeekNumbers;
				PopupHeaderStyle.Assign(source.PopupHeaderStyle);
				PopupCalendarStyle.Assign(source.PopupCalendarStyle);
			}
			finally {
				EndUpdate();
			}
			// Runs after EndUpdate: the source's custom-draw handlers come with its settings, once.
			if(source != null) Events.RemoveHandler(customDrawDayNumberCell, source.Events[customDrawDayNumberCell]);
			// Delegate removal drops the source's handler list where it appears as a run, and
			// AddHandler then appends it at the end. A source with no handlers changes nothing.
			if(source != null) Events.AddHandler(customDrawDayNumberCell, source.Events[customDrawDayNumberCell]);
		}
		protected internal override bool CancelPopupInputOnButtonClose { get { return true; } }
		protected internal override bool AllowInputOnOpenPopup { get { return false; } }
		/// <summary>
		/// Only a DateTime format with the string "d" counts as the default. The ShouldSerialize
		/// methods below therefore write any other format, such as "D" or a custom pattern.
		/// </summary>
		bool IsDateTimeFormat(FormatInfo info) {
			if(info.FormatType == FormatType.DateTime && info.FormatString == "d") return true;
			return false;
		}
		bool ShouldSerializeDisplayFormat() { return !IsDateTimeFormat(DisplayFormat); }
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
		Description("Gets the format settings applied to the editor when it is not focused.")]
		public override FormatInfo DisplayFormat { get { return base.DisplayFormat; } }
		bool ShouldSerializeEditFormat() { return !IsDateTimeFormat(EditFormat); }
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
		Description("Gets the formatting applied to the editor when it has focus.")]
		public override FormatInfo EditFormat { get { return base.EditFormat; } }
		protected override void InitializePopupKeys() {
			base.InitializePopupKeys();
			for(int i = 0; i < DateEditKeys.Length; i++)
				NeededKeys[DateEditKeys[i]] = DateEditKeys[i];
		}
		/// <summary>
		/// The base entries are copied first and the two popup defaults are appended. With N base
		/// entries, the header style sits at N and the calendar style at N + 1, which OnStyleCreate
		/// expects to be 3 and 4.
		/// </summary>
		protected override StyleDefaults[] GetStyleDefaults() {
			StyleDefaults[] baseDefaults = base.GetStyleDefaults(), list = new StyleDefaults[baseDefaults.Length + 2];
			Array.Copy(baseDefaults, list, baseDefaults.Length);
			list[baseDefaults.Length] = new StyleDefaults("PopupHeaderStyle", SystemColors.ControlText, SystemColors.Control,
				HorzAlignment.Center, VertAlignment.Center, ViewStyle.DefaultStyleOptions, false, false, true, string.Empty);
			list[baseDefaults.Length + 1] = new StyleDefaults("PopupCalendarStyle", SystemColors.WindowText, SystemColors.Window,
				HorzAlignment.Center, VertAlignment.Center, ViewStyle.DefaultStyleOptions, false, false, true, string.Empty);
			return list;
		}
		protected override void DestroyStyles() {
			base.DestroyStyles();
			DestroyStyle(PopupHeaderStyle);
			DestroyStyle(PopupCalendarStyle);
		}
		protected override void OnStyleCreate(ViewStyle style, int defaultIndex) {
			base.OnStyleCreate(style, defaultIndex);
			switch(defaultIndex) {
				case constPopupHeaderStyle: popupHeaderStyle = style; break;
				case constPopupCalendarStyle: popupCalendarStyle = style; break;
			}
		}
		/// <summary>
		/// The header style is serialized only when its fields differ from a fresh style built from
		/// its defaults entry.
		/// </summary>
		bool ShouldSerializePopupHeaderStyle() { return !CreateStyleFromDefault(constPopupHeaderStyle).IsFieldsEqualTo(PopupHeaderStyle); }
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible),
		TypeConverter(typeof(ExpandableObjectConverter)), Description("Gets or sets style settings for the header panel in the dropdown calendar. ")]
		public virtual ViewStyle PopupHeaderStyle {
			get { return popupHeaderStyle; }
			set {
				// A null or identical style is ignored. Otherwise the Changed subscription moves
				// from the old style to the new one, and a style change is raised once.
				if(value == null) return;
				if(PopupHeaderStyle == value) return;
				PopupHeaderStyle.Changed -= new EventHandler(OnStyleChanged);
				popupHeaderStyle = value;
				PopupHeaderStyle.Changed += new EventHandler(OnStyleChanged);
				OnStyleChanged(this, EventArgs.Empty);
			}
		}
		bool ShouldSerializePopupCalendarStyle() { return !CreateStyleFromDefault(constPopupCalendarStyle).IsFieldsEqualTo(PopupCalendarStyle); }
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible),
		TypeConverter(typeof(ExpandableObjectConverter)), Description("Gets or sets style settings for drawing the popup calendar.")]
		public virtual ViewStyle PopupCalendarStyle {
			get { return popupCalendarStyle; }
			set {
				if(value == null) return;
				if(PopupCalendarStyle == value) return;
				PopupCalendarStyle.Changed -= new EventHandler(OnStyleChanged);
				popupCalendarStyle = value;
				PopupCalendarStyle.Changed += new EventHandler(OnStyleChanged);
				OnStyleChanged(this, EventArgs.Empty);
			}
		}
		[Category("Events"), Description("Occurs when drawing day cells in the dropdown calendar. ")]
		public event CustomDrawDayNumberCellEventHandler CustomDrawDayNumberCell {
			add { Events.AddHandler(customDrawDayNumberCell, value); }
			remove { Events.RemoveHandler(customDrawDayNumberCell, value); }
		}
		/// <summary>
		/// Invokes every handler combined under the shared key, with GetEventSender() as the
		/// sender. Nothing happens when no handler is attached.
		/// </summary>
		protected internal virtual void RaiseCustomDrawDayNumberCell(CustomDrawDayNumberCellEventArgs e) {
			CustomDrawDayNumberCellEventHandler handler = (CustomDrawDayNumberCellEventHandler)Events[customDrawDayNumberCell];
			if(handler != null) handler(GetEventSender(), e);
		}
		/// <summary>
		/// A value also counts as null when, read as a date with NullDate as the fallback, it
		/// equals NullDate. For example, with NullDate set to DateTime.MinValue, both MinValue and
		/// unparsable text count as null unless DateOnError is Today. With a null NullDate, the
		/// DateTime result never equals it.
		/// </summary>
		protected internal override bool IsNullValue(object editValue) {
			if(base.IsNullValue(editValue))
				return true;
			if(ConvertToDateTime(editValue, NullDate).Equals(NullDate))
				return true;
			return false;
		}
		/// <summary>
		/// The null text is the edit value formatted with EditFormat, not a fixed string.
		/// </summary>
		protected override string GetNullEditText(object editValue) {
			return EditFormat.GetDisplayText(editValue);
		}
		/// <summary>
		/// Turns an edit value into a DateTime, null, DBNull or a fallback. A handled parse event
		/// wins outright; otherwise the steps below run in order.
		/// </summary>
		protected internal virtual object ConvertToObject(object val, object oldDate) {
			ConvertEditValueEventArgs ce = DoParseEditValue(val);
			val = ce.Value;
			if(ce.Handled) return ce.Value;
			if(val is DateTime)
				return val;
			if(val == null || val is DBNull) return val;
			try {
				// Parses the value's text using the current culture. A failure falls through to
				// the fallback rules below.
				return DateTime.Parse(val.ToString());
			}
			catch { }
			// Empty text maps to NullDate whatever DateOnError says. Text made only of whitespace
			// is not empty, so it goes on to the DateOnError choice.
			if (val is string && val.ToString().Length == 0)
				return NullDate;
			// The fallback depends on DateOnError: Today uses today's date, NullDate uses
			// NullDate, and Undo keeps the oldDate the caller passed, such as DateEdit's
			// OldEditValue.
			if(DateOnError == DateOnError.Today)
				oldDate = DateTime.Today;
			if(DateOnError == DateOnError.NullDate)
				oldDate = NullDate;
			// The fallback also goes through the parse event. If it is still not null, DBNull or a
			// DateTime, today's date is returned; a non-date NullDate under DateOnError.NullDate
			// is one such case.
			ce = DoParseEditValue(oldDate);
			oldDate = ce.Value;
			if(ce.Handled) return oldDate;
			if(oldDate == null || oldDate is DBNull || oldDate is DateTime) return oldDate;
			return DateTime.Today;
		}
		protected internal virtual DateTime ConvertToDateTime(object val, object oldDate) {
			// A result that is not a DateTime gets one chance through the format event. Otherwise
			// the method returns DateTime.MinValue, so null or DBNull with no handler gives
			// MinValue.
			object res = ConvertToObject(val, oldDate);
			if(res is DateTime) return (DateTime)res;
			ConvertEditValueEventArgs ce = DoFormatEditValue(res);
			if(ce.Value is DateTime)
				return (DateTime)ce.Value;
			return DateTime.MinValue;
		}
		[Browsable(false)]
		public override HorzAlignment DefaultAlignment { get { return HorzAlignment.Near; } }
	}
}
