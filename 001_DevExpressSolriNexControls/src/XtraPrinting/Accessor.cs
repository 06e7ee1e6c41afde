using System;
using System.Collections;
using System.Reflection;

namespace DevExpress.SolriNex.Controls.XtraPrinting {
	/// <summary>
	/// Reads, writes and calls the public members of an object by name.
	/// </summary>
	public interface IAccessible {
		object GetProperty(string name);
		void SetProperty(string name, object value);
		object InvokeMethod(string name, object[] args);
	}
	public class Accessor {
		const BindingFlags flags = BindingFlags.Public | BindingFlags.Instance;
		/// <summary>
		/// Adds every readable public property without index parameters to the table.
		/// </summary>
		public static void GetProperties(object obj, Hashtable properties) {
			foreach(PropertyInfo pi in obj.GetType().GetProperties(flags)) {
				if(pi.CanRead && pi.GetIndexParameters().Length == 0)
					properties[pi.Name] = pi.GetValue(obj, null);
			}
		}
		public static void SetProperties(object obj, Hashtable properties) {
			foreach(DictionaryEntry entry in properties)
				SetProperty(obj, (string)entry.Key, entry.Value);
		}
		/// <summary>
		/// Each row holds a name and its value: { { "Text", "a" }, { "Url", "b" } }.
		/// </summary>
		public static void SetProperties(object obj, object[,] properties) {
			for(int i = 0; i < properties.GetLength(0); i++)
				SetProperty(obj, (string)properties[i, 0], properties[i, 1]);
		}
		public static object GetProperty(object obj, string name) {
			return GetPropertyInfo(obj, name).GetValue(obj, null);
		}
		public static void SetProperty(object obj, string name, object value) {
			GetPropertyInfo(obj, name).SetValue(obj, value, null);
		}
		public static object InvokeMethod(object obj, string name, object[] args) {
			return obj.GetType().InvokeMember(name, BindingFlags.InvokeMethod | flags, null, obj, args);
		}
		static PropertyInfo GetPropertyInfo(object obj, string name) {
			PropertyInfo pi = obj.GetType().GetProperty(name, flags);
			if(pi == null) throw new ArgumentException(string.Format("{0} has no property {1}", obj.GetType().Name, name));
			return pi;
		}
	}
}
