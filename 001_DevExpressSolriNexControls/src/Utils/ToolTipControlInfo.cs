namespace DevExpress.SolriNex.Controls.Utils {
	/// <summary>
	/// A tooltip a control offers at a point: the object it belongs to, which tells one hint area
	/// from another, and the text to show.
	/// </summary>
	public class ToolTipControlInfo {
		object obj;
		string text;
		public ToolTipControlInfo(object obj, string text) {
			this.obj = obj;
			this.text = text;
		}
		public object Object { get { return obj; } }
		public string Text { get { return text; } }
	}
}
