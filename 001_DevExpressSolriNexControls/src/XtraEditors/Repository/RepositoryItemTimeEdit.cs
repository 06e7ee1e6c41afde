/*
 * Keeps the time editor's TimeFormat and HourFormat settings and copies them in Assign. Values are
 * shown through a TimeMask built from these settings, and raw values are turned into DateTime
 * through ConvertToObject and ConvertToTime.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;
using DevExpress.SolriNex.Controls.XtraEditors;
using DevExpress.SolriNex.Controls.Utils;
using DevExpress.SolriNex.Controls.XtraEditors.Controls;

	namespace DevExpress.SolriNex.Controls.XtraEditors.Repository {
	public class RepositoryItemTimeEdit : RepositoryItemBaseSpinEdit {
		TimeFormat timeFormat;
		HourFormat hourFormat;
		public RepositoryItemTimeEdit() {
			timeFormat = TimeFormat.HourMinSec;
			HourFormat = HourFormat.Default;
		}
		/// <summary>
		/// The base settings are copied inside BeginUpdate/EndUpdate. The fields are written
		/// directly, so no setter raises its own change notification. A source that is not a
		/// RepositoryItemTimeEdit copies only the base settings, and the finally block still ends
		/// the update.
		/// </summary>
		public override void Assign(RepositoryItem item) {
			RepositoryItemTimeEdit source = item as RepositoryItemTimeEdit;
			BeginUpdate();
			try {
				base.Assign(item);
				if(source == null) return;
				timeFormat = source.TimeFormat;
				hourFormat = source.HourFormat;
			} finally {
				EndUpdate();
			}
		}
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), EditorBrowsable(EditorBrowsableState.Never), Browsable(false), Obsolete("You should remove the 'Properties.' string from the call!")]
		public RepositoryItemTimeEdit Properties { get { return this; } }
		[Browsable(false)]
		public override string EditorTypeName { get { return "TimeEdit"; } }
		[DefaultValue(TimeFormat.HourMinSec), Description("Gets or sets a value specifying the format of the value displayed by a TimeEdit.")]
		public TimeFormat TimeFormat {
			get { return timeFormat; }
			set {
				if(TimeFormat == value) return;
				timeFormat = value;
				OnPropertiesChanged();
			}
		}
		[Description("Gets or sets a value specifying the manner in which the hour is displayed."), DefaultValue(HourFormat.Default)]
		public HourFormat HourFormat {
			get { return hourFormat; }
			set {
				if(HourFormat == value) return;
				hourFormat = value;
				OnPropertiesChanged();
			}
		}
		[DefaultValue(TextEditStyles.Standard), Description("Gets or sets the style in which text is displayed in the time editor's edit box. ")]
		public override TextEditStyles TextEditStyle {
			get { return base.TextEditStyle; }
			set {
				// DisableTextEditor is replaced with Standard, so the time edit box always stays
				// editable.
				if(value == TextEditStyles.DisableTextEditor) value = TextEditStyles.Standard;
				base.TextEditStyle = value;
			}
		}

		protected internal virtual DateTimeFormatInfo TimeFormatInfo { get { return CultureInfo.CurrentCulture.DateTimeFormat; } }
		/// <summary>
		/// A new TimeMask is built on every access, so it reflects the current format settings.
		/// </summary>
		protected internal virtual TimeMask TimeMask { get { return new TimeMask(this); } }
		protected internal virtual DateTime NullTime { get { return DateTime.Today; } }

		/// <summary>
		/// A null value is shown as today's midnight, formatted through the mask.
		/// </summary>
		protected override string GetNullEditText(object editValue) {
			return TimeMask.ConvertToString(NullTime);
		}
		protected internal override string GetDisplayText(FormatInfo format, object editValue) {
			// A non-edit format that carries a DateTimeFormatInfo is left to the base formatting.
			// Only the edit format, or a value that is a DateTime under any other format, goes
			// through the mask.
			if(format != EditFormat && format.Format is DateTimeFormatInfo) {
				return base.GetDisplayText(format, editValue);
			}
			if(editValue == null || editValue == DBNull.Value || !(editValue is DateTime)) {
				return base.GetDisplayText(format, editValue);
			}
			return TimeMask.ConvertToString((DateTime)editValue);
		}
		/// <summary>
		/// Null, DBNull and DateTime values pass through unchanged. A TimeSpan keeps only its hour,
		/// minute, second and millisecond parts on today's date, so 1.02:30:00 becomes 02:30 today.
		/// Any other value is parsed from its string, and a failed parse returns the value
		/// unchanged.
		/// </summary>
		protected internal virtual object ConvertToObject(object val, object oldDate) {
			if(val == null || val is DBNull || val is DateTime) return val;
			if(val is TimeSpan) {
				TimeSpan span = (TimeSpan)val;
				return new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, span.Hours, span.Minutes, span.Seconds, span.Milliseconds);
			}
			try {
				return DateTime.Parse(val.ToString());
			} catch {
			}
			return val;
		}
		protected internal virtual DateTime ConvertToTime(object val, object oldDate) {
			object date = ConvertToObject(val, oldDate);
			// Anything that does not end up as a DateTime maps to DateTime.MinValue.
			if(date is DateTime) return (DateTime)date;
			return DateTime.MinValue;
		}
	}
}
