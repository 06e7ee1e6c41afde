using System;
using System.ComponentModel;
using System.Reflection;

namespace DevExpress.SolriNex.Controls.Utils.Design {
	/// <summary>
	/// Shows an object's properties in the property grid.
	/// </summary>
	public class UniversalTypeConverterEx : ExpandableObjectConverter { }
	public class UniversalTypeConverter : ExpandableObjectConverter {
		/// <summary>
		/// True when some public property of the object differs from its DefaultValue or its
		/// ShouldSerialize method says so.
		/// </summary>
		public static bool ShouldSerializeObject(object obj) {
			if(obj == null) return false;
			foreach(PropertyDescriptor pd in TypeDescriptor.GetProperties(obj))
				if(!pd.IsReadOnly && pd.ShouldSerializeValue(obj)) return true;
			return false;
		}
	}
}
