using System;
using System.Globalization;
using DevExpress.SolriNex.Controls.XtraEditors.Repository;

namespace DevExpress.SolriNex.Controls.XtraEditors.Controls {
	/// <summary>
	/// Time text of a time editor: hours, minutes and seconds after TimeFormat, in 12 or 24 hours
	/// after HourFormat (Default follows the culture); HourMinSec with Default hours is the
	/// culture's long time pattern. Step adds to the part of the text a caret stands in.
	/// </summary>
	public class TimeMask {
		RepositoryItemTimeEdit item;
		public TimeMask(RepositoryItemTimeEdit item) {
			this.item = item;
		}
		public string Pattern {
			get {
				DateTimeFormatInfo f = item.TimeFormatInfo;
				if(item.TimeFormat == TimeFormat.HourMinSec && item.HourFormat == HourFormat.Default) return f.LongTimePattern;
				bool h24 = item.HourFormat == HourFormat.Hour24 || item.HourFormat == HourFormat.Default && f.LongTimePattern.IndexOf('H') >= 0;
				string s = h24 ? "HH" : "hh";
				if(item.TimeFormat != TimeFormat.Hour) s += f.TimeSeparator + "mm";
				if(item.TimeFormat == TimeFormat.HourMinSec) s += f.TimeSeparator + "ss";
				return h24 ? s : s + " tt";
			}
		}
		public string ConvertToString(DateTime d) {
			return d.ToString(Pattern, item.TimeFormatInfo);
		}
		/// <summary>
		/// Adds delta hours, minutes or seconds, or half a day on the AM/PM designator, after the
		/// part of d's text that holds the caret (or ends just before it); the date stays.
		/// </summary>
		public DateTime Step(DateTime d, int caret, int delta) {
			string text = ConvertToString(d), pattern = Pattern;
			int group = -1;
			for(int i = 0; i < text.Length && i <= caret; i ++)
				if(char.IsLetterOrDigit(text[i]) && (i == 0 || !char.IsLetterOrDigit(text[i - 1]))) group ++;
			string parts = string.Empty;
			for(int i = 0; i < pattern.Length; i ++)
				if("hHmst".IndexOf(pattern[i]) >= 0 && (i == 0 || pattern[i - 1] != pattern[i])) parts += pattern[i];
			char part = parts.Length == 0 ? 'h' : parts[Math.Max(0, Math.Min(group, parts.Length - 1))];
			TimeSpan step = part == 'm' ? TimeSpan.FromMinutes(delta) : part == 's' ? TimeSpan.FromSeconds(delta) : TimeSpan.FromHours(part == 't' ? 12 * delta : delta);
			long ticks = (d.TimeOfDay + step).Ticks % TimeSpan.TicksPerDay;
			return d.Date.AddTicks(ticks < 0 ? ticks + TimeSpan.TicksPerDay : ticks);
		}
	}
}
