namespace DevExpress.SolriNex.Proxies {
	using System;
	using System.Runtime.Serialization;

	/// <summary>
	/// Thrown by AssemblyLoader inside the loader's domain; serializable so that it reaches
	/// AppDomainHelper in the caller's domain.
	/// </summary>
	[Serializable]
	public class ZenmeRixAssemblyLoaderException : Exception {
		public ZenmeRixAssemblyLoaderException(string message, Exception innerException) : base(message, innerException) {
		}
		protected ZenmeRixAssemblyLoaderException(SerializationInfo info, StreamingContext context) : base(info, context) {
		}
	}
}
