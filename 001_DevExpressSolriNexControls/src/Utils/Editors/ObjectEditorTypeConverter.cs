using System;
using System.ComponentModel;
using System.Globalization;

namespace DevExpress.SolriNex.Controls.Utils.Editors {
	/// <summary>
	/// Converter for properties typed as object (item values, tags). Text typed in a property grid
	/// is converted to the type of the value the property holds now; with no value, or a string
	/// value, it stays text. An empty text clears the value.
	/// </summary>
	public class ObjectEditorTypeConverter : TypeConverter {
		public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType) {
			return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
		}
		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value) {
			string text = value as string;
			if(text == null) return base.ConvertFrom(context, culture, value);
			if(text.Length == 0) return null;
			object current = null;
			if(context != null && context.Instance != null && context.PropertyDescriptor != null)
				current = context.PropertyDescriptor.GetValue(context.Instance);
			if(current == null || current is string) return text;
			TypeConverter converter = TypeDescriptor.GetConverter(current.GetType());
			if(!converter.CanConvertFrom(typeof(string))) return text;
			return converter.ConvertFrom(context, culture, text);
		}
	}
}
