using System.Collections;
using System.ComponentModel;
using System.Globalization;

namespace DevExpress.SolriNex.Controls.Utils.Serializing {
	/// <summary>
	/// Writes and reads the properties of an object marked XtraSerializableProperty (Visible), each as
	/// invariant text made by its type converter; a store (the registry, say) holds the texts
	/// under a path and a name.
	/// </summary>
	public abstract class XtraSerializer {
		public void SerializeObject(object obj, string path, string name) {
			IXtraSerializable xs = obj as IXtraSerializable;
			if(xs != null) xs.OnStartSerializing();
			Hashtable values = new Hashtable();
			foreach(PropertyDescriptor prop in GetProperties(obj))
				values[prop.Name] = prop.Converter.ConvertToString(null, CultureInfo.InvariantCulture, prop.GetValue(obj));
			SaveValues(values, path, name);
			if(xs != null) xs.OnEndSerializing();
		}
		/// <summary>
		/// Properties with no stored text keep their values; nothing stored leaves the object as
		/// it is.
		/// </summary>
		public void DeserializeObject(object obj, string path, string name) {
			Hashtable values = LoadValues(path, name);
			if(values == null) return;
			IXtraSerializable xs = obj as IXtraSerializable;
			if(xs != null) xs.OnStartDeserializing();
			foreach(PropertyDescriptor prop in GetProperties(obj)) {
				string text = values[prop.Name] as string;
				if(text != null) prop.SetValue(obj, prop.Converter.ConvertFromString(null, CultureInfo.InvariantCulture, text));
			}
			if(xs != null) xs.OnEndDeserializing();
		}
		static ArrayList GetProperties(object obj) {
			ArrayList res = new ArrayList();
			foreach(PropertyDescriptor prop in TypeDescriptor.GetProperties(obj))
				foreach(System.Attribute attr in prop.Attributes)
					if(attr is XtraSerializablePropertyAttribute && ((XtraSerializablePropertyAttribute)attr).Visibility == XtraSerializationVisibility.Visible) {
						res.Add(prop);
						break;
					}
			return res;
		}
		protected abstract void SaveValues(Hashtable values, string path, string name);
		/// <summary>
		/// Returns null when nothing is stored under the path and name.
		/// </summary>
		protected abstract Hashtable LoadValues(string path, string name);
	}
}
