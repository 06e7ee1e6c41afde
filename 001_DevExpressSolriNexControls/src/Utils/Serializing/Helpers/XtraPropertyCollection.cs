using System;
using System.Collections;

namespace DevExpress.SolriNex.Controls.Utils.Serializing.Helpers {
	/// <summary>
	/// One stored property: a value written as text, or child properties (content and items).
	/// </summary>
	public class XtraPropertyInfo {
		string name;
		object value;
		XtraPropertyCollection childProperties;
		public XtraPropertyInfo(string name, object value) {
			this.name = name;
			this.value = value;
			this.childProperties = new XtraPropertyCollection();
		}
		public string Name { get { return name; } }
		public object Value { get { return value; } set { this.value = value; } }
		public XtraPropertyCollection ChildProperties { get { return childProperties; } }
	}
	public class XtraPropertyCollection : CollectionBase {
		public void Add(XtraPropertyInfo info) { List.Add(info); }
		public XtraPropertyInfo this[int index] { get { return (XtraPropertyInfo)List[index]; } }
		/// <summary>
		/// Null when no property has that name.
		/// </summary>
		public XtraPropertyInfo this[string name] {
			get {
				foreach(XtraPropertyInfo info in List)
					if(info.Name == name) return info;
				return null;
			}
		}
	}
}
