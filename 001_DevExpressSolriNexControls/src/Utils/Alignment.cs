namespace DevExpress.SolriNex.Controls.Utils {
	/// <summary>
	/// Default takes the alignment of the style's parent, or Near when there is none.
	/// </summary>
	public enum HorzAlignment { Default, Near, Center, Far }
	public enum VertAlignment { Default, Top, Center, Bottom }
	public enum WordWrap { Default, Wrap, NoWrap }
	public enum Trimming { Default, None, Character, Word, EllipsisCharacter, EllipsisWord }
	/// <summary>
	/// Flags telling which of a style's own values apply; an unset value is taken from RealParent.
	/// </summary>
	[System.Flags]
	public enum StyleOptions { None = 0, StyleEnabled = 1, UseBackColor = 2, UseForeColor = 4, UseFont = 8, UseBorderColor = 16, UseTextOptions = 32 }
}
