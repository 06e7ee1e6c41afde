namespace DevExpress.SolriNex.Diagnostics.Internal {
	using System;
	using System.Diagnostics;

	public sealed class Log {
		private Log() {
		}
		/// <summary>
		/// Writes the exception, with its inner exceptions, to the trace listeners.
		/// </summary>
		public static void SendException(Exception ex) {
			if (ex == null) {
				return;
			}
			Trace.WriteLine(ex.ToString(), "Exception");
		}
	}
}
