namespace DevExpress.SolriNex.Controls.XtraEditors.Controls {
	/// <summary>
	/// Default is the sunken 3D frame of editors and the raised one of buttons.
	/// </summary>
	public enum BorderStyles { Default, NoBorder, Simple, HotFlat, Style3D }
	public enum PopupBorderStyles { Default, NoBorder, Flat, Style3D, Simple }
	/// <summary>
	/// Combo is the drop-down arrow of popup editors; SpinUp and SpinDown the arrows of spin editors.
	/// </summary>
	public enum ButtonPredefines { Ellipsis, Glyph, Combo, SpinUp, SpinDown }
	public enum PictureSizeMode { Clip, Stretch, StretchHorizontal, StretchVertical }
	/// <summary>
	/// Default keeps an Image value an Image and stores anything else as bytes.
	/// </summary>
	public enum PictureStoreMode { Default, Image }
	/// <summary>
	/// Standard is the 3D box, Radio the round glyph, Style5 a flat box drawn in the fore colour.
	/// </summary>
	public enum CheckStyles { Standard, Radio, Style5 }
	public enum TextEditStyles { Standard, DisableTextEditor, HideTextEditor }
	/// <summary>
	/// What a date editor takes for a typed text that is no date: its last value, today or NullDate.
	/// </summary>
	public enum DateOnError { Undo, Today, NullDate }
	/// <summary>
	/// How a look-up editor takes typed text: AutoComplete completes it from the first row it
	/// starts; AutoFilter also shows only the rows it starts.
	/// </summary>
	public enum SearchMode { AutoComplete, AutoFilter }
	public enum TimeFormat { HourMinSec, HourMin, Hour }
	/// <summary>
	/// Default follows the culture's long time pattern.
	/// </summary>
	public enum HourFormat { Default, Hour12, Hour24 }
	/// <summary>
	/// Broken fills with separate blocks, Solid with one bar.
	/// </summary>
	public enum ProgressViewStyle { Broken, Solid }
	public enum ProgressKind { Horizontal, Vertical }
	/// <summary>
	/// The keys of the calculator: digits, point, the four operators, equals, percent, square root,
	/// reciprocal, sign, clear, clear entry, back and the memory keys (clear, recall, store, add).
	/// </summary>
	public enum CalcButtonType { None, D0, D1, D2, D3, D4, D5, D6, D7, D8, D9, Point, Add, Sub, Mul, Div, Equal, Percent, Sqrt, Reciprocal, Sign, Clear, ClearEntry, Back, MC, MR, MS, MAdd }
}
