using System;
using System.Globalization;

namespace DevExpress.SolriNex.Controls.Utils {
	public enum FormatType { None, Numeric, DateTime }

	/// <summary>
	/// How an editor turns a value into text: the kind of value and the pattern. The pattern is
	/// applied with the current culture's number or date settings.
	/// </summary>
	public class FormatInfo {
		#region Fields
		FormatType formatType = FormatType.None;
		string formatString = string.Empty;
		#endregion

		#region Properties
		/// <summary>
		/// Switching to DateTime with no pattern set gives the short date pattern "d".
		/// </summary>
		public FormatType FormatType {
			get { return formatType; }
			set {
				formatType = value;
				if(value == FormatType.DateTime && formatString.Length == 0) formatString = "d";
			}
		}
		/// <summary>
		/// Null is stored as an empty string, which means general formatting.
		/// </summary>
		public string FormatString {
			get { return formatString; }
			set { formatString = value == null ? string.Empty : value; }
		}
		/// <summary>
		/// The current culture's date or number settings for the format type; null for None.
		/// </summary>
		public IFormatProvider Format {
			get {
				switch(FormatType) {
					case FormatType.DateTime: return CultureInfo.CurrentCulture.DateTimeFormat;
					case FormatType.Numeric: return CultureInfo.CurrentCulture.NumberFormat;
				}
				return null;
			}
		}
		#endregion

		public void Assign(FormatInfo source) {
			formatType = source.FormatType;
			formatString = source.FormatString;
		}
		/// <summary>
		/// Null and DBNull give an empty string. The pattern is applied only to IFormattable
		/// values when the format type is not None; anything else gives its ToString.
		/// </summary>
		public virtual string GetDisplayText(object val) {
			if(val == null || val is DBNull) return string.Empty;
			if(FormatType != FormatType.None && val is IFormattable)
				return ((IFormattable)val).ToString(FormatString, Format);
			return val.ToString();
		}
	}
}
