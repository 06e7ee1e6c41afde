namespace DevExpress.SolriNex.Controls.XtraPrinting {
	/// <summary>
	/// The rarely set values of a brick. The Change methods return the data with one value
	/// changed.
	/// </summary>
	public class BrickData {
		string url = "";
		string hint = "";
		string id = "";
		object value;
		bool printed = true;
		public string Url { get { return url; } }
		public string Hint { get { return hint; } }
		public string ID { get { return id; } }
		public object Value { get { return value; } }
		public bool Printed { get { return printed; } }
		/// <summary>
		/// The Change methods alter the instance passed in and return that same instance, so
		/// everyone holding it sees the change.
		/// </summary>
		public static BrickData ChangeUrl(BrickData data, string url) {
			data.url = url;
			return data;
		}
		public static BrickData ChangeHint(BrickData data, string hint) {
			data.hint = hint;
			return data;
		}
		public static BrickData ChangeID(BrickData data, string id) {
			data.id = id;
			return data;
		}
		public static BrickData ChangeValue(BrickData data, object value) {
			data.value = value;
			return data;
		}
		public static BrickData ChangePrinted(BrickData data, bool printed) {
			data.printed = printed;
			return data;
		}
	}
}
