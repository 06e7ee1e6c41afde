namespace DevExpress.SolriNex.Controls.Utils.Serializing {
	/// <summary>
	/// An object that an XtraSerializer tells when it starts and ends writing or reading it.
	/// </summary>
	public interface IXtraSerializable {
		void OnStartSerializing();
		void OnEndSerializing();
		void OnStartDeserializing();
		void OnEndDeserializing();
	}
}
