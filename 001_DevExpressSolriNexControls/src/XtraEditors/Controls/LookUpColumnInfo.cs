/*
 * Describes one column of a lookup list: the field it shows, its caption, width, visibility,
 * alignment and how its values are formatted. Format type and pattern live in a FormatInfo object,
 * and the other settings are plain fields; Assign copies all of them from another column.
 * SetFormatInfo resets format and alignment from a field's data type, so it overwrites whatever
 * was set before it.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using DevExpress.SolriNex.Controls.Utils;
namespace DevExpress.SolriNex.Controls.XtraEditors.Controls {
	[TypeConverter("DevExpress.SolriNex.Controls.XtraEditors.Design.LookUpColumnInfoTypeConverter, DevExpress.SolriNex.Controls.Design")]
	public class LookUpColumnInfo {
		/// <summary>
		/// Holds the format type and pattern; the FormatType and FormatString properties read and
		/// write through it, and the main constructor creates it for each instance.
		/// </summary>
		protected DevExpress.SolriNex.Controls.Utils.FormatInfo fFormat;

		private int width;
		private string fieldName;
		private string caption;
		private HorzAlignment alignment;
		private bool visible;
		
		public LookUpColumnInfo() : this(string.Empty) {}
		/// <summary>
		/// The default width is four times the minimum, which is 20.
		/// </summary>
		public LookUpColumnInfo([Localizable(true)]string fieldName) : this(fieldName, LookUpColumnInfo.MinColumnWidth * 4) {}
		public LookUpColumnInfo([Localizable(true)]string fieldName, int width) : this(fieldName, string.Empty, width) {}
		public LookUpColumnInfo([Localizable(true)]string fieldName, int width, string caption) : this(fieldName, caption, width){}
		public LookUpColumnInfo([Localizable(true)]string fieldName, string caption, int width) : this(fieldName, caption, width, FormatType.None, string.Empty, true, HorzAlignment.Default) {}
		
		/// <summary>
		/// Every shorter constructor chains here. Fields are set directly, so the Width minimum and
		/// the null-to-empty rules of Caption and FieldName are bypassed; a width of 2 or a null
		/// caption is kept as given.
		/// </summary>
		public LookUpColumnInfo([Localizable(true)]string fieldName, string caption, int width, FormatType formatType, string formatString, bool visible, HorzAlignment alignment) {
			
			fFormat = new FormatInfo();
			fFormat.FormatType = formatType;
			fFormat.FormatString = formatString;

			this.fieldName = fieldName;

			this.width = width;
			this.caption = caption;
			this.visible = visible;

			this.alignment = alignment;
		}
		
		/// <summary>
		/// A null source throws at the first line, before any field changes.
		/// </summary>
		public virtual void Assign(LookUpColumnInfo source) {
			fFormat.Assign(source.fFormat);

			width = source.Width;
			fieldName = source.FieldName;
			caption = source.Caption;
			alignment = source.Alignment;
			visible = source.Visible;
		}

		/// <summary>
		/// Example: for Int32 the column becomes Numeric with an empty pattern and Far alignment;
		/// for DateTime it gets the culture's short date pattern and Near alignment; any other
		/// type, such as string, ends up with None, an empty pattern and Near.
		/// </summary>
		protected internal virtual void SetFormatInfo(Type aType) {
			FormatType = FormatType.None;
			FormatString = string.Empty;
			Alignment = HorzAlignment.Near;
			TypeCode t = Type.GetTypeCode(aType);
			if (t == TypeCode.DateTime) {
				FormatType = FormatType.DateTime;
				FormatString = CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern;
			}
			else if (t == TypeCode.Decimal || t == TypeCode.Single || t == TypeCode.Double ||
				     t == TypeCode.Int16   || t == TypeCode.Int32  || t == TypeCode.Int64 ||
				     t == TypeCode.SByte   || t == TypeCode.UInt16 || t == TypeCode.UInt32 || t == TypeCode.UInt64) {
				FormatType = FormatType.Numeric;
				Alignment = HorzAlignment.Far;
				FormatString = string.Empty;
			}			
		}

		[DescriptionAttribute("Gets or sets the width of the current column.")]
		public int Width { 
			get { return width; }
			// Values below the minimum of 5 are raised to it, so setting 0 stores 5.
			set { width = Math.Max(MinColumnWidth, value); }
		}

		[DescriptionAttribute("Gets or sets the type of formatting applied when displaying column values.")]
		public FormatType FormatType {
			get { return fFormat.FormatType; }
			set { fFormat.FormatType = value; }
		}
		[
		Localizable(true), 
		DescriptionAttribute("Specifies the pattern used to format column values when the LookUpColumnInfo.FormatType is not set to FormatType.None.")]
		public string FormatString { 
			get { return fFormat.FormatString; }
			set { fFormat.FormatString = value; }
		}
		[DescriptionAttribute("Gets or sets the horizontal alignment of column values within the current column.")]
		public HorzAlignment Alignment {
			get { return alignment; }
			set { alignment = value; }
		}
		[DescriptionAttribute("Gets or sets the visibility of the current column.")]
		public bool Visible {
			get { return visible; }
			set { visible = value; }
		}

		/// <summary>
		/// The floor for Width, and the base of the default width.
		/// </summary>
		internal static int MinColumnWidth {
			get { return 5; }
		}

		[Localizable(true), DescriptionAttribute("Gets or sets the column's caption.")]
		public string Caption { 
			get { return caption; }
			set { 
				// Null becomes empty, so Caption never returns null after a set.
				if (value == null) 
					value = string.Empty;
				caption = value; 
			}
		}
		[Localizable(true), TypeConverter("DevExpress.SolriNex.Controls.XtraEditors.Design.LookUpColumnDataMemberTypeConverter, DevExpress.SolriNex.Controls.Design")]
		[DescriptionAttribute("Gets or sets the field name whose values are displayed in the column.")]
		public string FieldName {
			get { return fieldName; }
			set { 
				// Same rule as Caption: a null field name is stored as empty.
				if (value == null) 
					value = string.Empty;
				fieldName = value; 
			}
		}
	}
}
