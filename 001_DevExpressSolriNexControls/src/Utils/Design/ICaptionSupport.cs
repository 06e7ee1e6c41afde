namespace DevExpress.SolriNex.Controls.Utils.Design {
	/// <summary>
	/// An item that names itself for designers and lists.
	/// </summary>
	public interface ICaptionSupport {
		string Caption { get; }
	}
}
