namespace DevExpress.SolriNex.Proxies {
	using System;
	using System.Reflection;
	[Serializable]
	public class AssemblyInfo {
		private string _StringInfo;
		private string _CodeBase;
		private string _EscapedCodeBase;
		private string _FullName;
		private string _Location;
		public AssemblyInfo(Assembly assembly) {
			if (assembly == null) {
				throw new ArgumentNullException("assembly");
			}
			_CodeBase = assembly.CodeBase;
			_EscapedCodeBase = assembly.EscapedCodeBase;
			_FullName = assembly.FullName;
			_Location = assembly.Location;
			_StringInfo = assembly.ToString();
		}
		public override string ToString() {
			return _StringInfo;
		}
		public string CodeBase {
			get { return _CodeBase; }
		}
		public string EscapedCodeBase {
			get { 
				return _EscapedCodeBase; 
			}		  
		}
		public string FullName {
			get { 
				return _FullName; 
			}		  
		}
		public string Location {
			get { 
				return _Location; 
			}		  
		}
	}
}
