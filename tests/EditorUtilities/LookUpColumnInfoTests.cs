/*
 * LookUpColumnInfo gets its format type, format string and alignment from a value type through
 * SetFormatInfo. The Width setter holds a minimum that the constructors skip, and Assign copies
 * the format so that later changes to the source leave the target alone.
 */
using System;
using System.Globalization;
using DevExpress.SolriNex.Controls.Utils;
using DevExpress.SolriNex.Controls.XtraEditors.Controls;
using Xunit;

namespace Tests.EditorUtilities {
	public class LookUpColumnInfoTests {
		// SetFormatInfo is called by the look-up editor; a subclass reaches it.
		class Column : LookUpColumnInfo {
			public Column(string fieldName) : base(fieldName) { }
			public void FormatFor(Type type) { SetFormatInfo(type); }
		}

		[Fact]
		public void FormatAndAlignmentFollowTheValueType() {
			Column column = new Column("Field");
			column.FormatFor(typeof(DateTime));
			Assert.Equal(FormatType.DateTime, column.FormatType);
			// Dates get the current culture's short date pattern and stay near-aligned.
			Assert.Equal(CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern, column.FormatString);
			Assert.Equal(HorzAlignment.Near, column.Alignment);

			column.FormatFor(typeof(decimal));
			Assert.Equal(FormatType.Numeric, column.FormatType);
			Assert.Equal("", column.FormatString);
			// Numbers get an empty format string and far alignment; a string gets no format type
			// and near alignment.
			Assert.Equal(HorzAlignment.Far, column.Alignment);

			column.FormatFor(typeof(string));
			Assert.Equal(FormatType.None, column.FormatType);
			Assert.Equal(HorzAlignment.Near, column.Alignment);
		}

		[Fact]
		public void WidthSetterKeepsTheMinimumButConstructorsDoNot() {
			Assert.Equal(20, new LookUpColumnInfo("Field").Width);
			LookUpColumnInfo column = new LookUpColumnInfo("Field", 2);
			Assert.Equal(2, column.Width);
			column.Width = 2;
			// The setter raises 2 to the minimum of 5, while the constructor kept 2; the
			// one-argument constructor gives 20.
			Assert.Equal(5, column.Width);
		}

		[Fact]
		public void AssignCopiesTheFormatWithoutSharingIt() {
			LookUpColumnInfo source = new LookUpColumnInfo("Price", "Price", 40, FormatType.Numeric, "c", true, HorzAlignment.Far);
			LookUpColumnInfo target = new LookUpColumnInfo();
			target.Assign(source);
			source.FormatString = "n2";
			Assert.Equal("c", target.FormatString);
			Assert.Equal(FormatType.Numeric, target.FormatType);
			Assert.Equal("Price", target.FieldName);
			Assert.Equal(40, target.Width);
		}
	}
}
