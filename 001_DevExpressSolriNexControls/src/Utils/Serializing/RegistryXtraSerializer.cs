using System.Collections;
using Microsoft.Win32;

namespace DevExpress.SolriNex.Controls.Utils.Serializing {
	/// <summary>
	/// Keeps the texts in the current user's registry: the key is the path with the name
	/// appended, one string value per property (Mono keeps the registry in files under
	/// ~/.mono/registry).
	/// </summary>
	public class RegistryXtraSerializer : XtraSerializer {
		static string GetKeyName(string path, string name) {
			return (path + name).Trim('\\');
		}
		protected override void SaveValues(Hashtable values, string path, string name) {
			using(RegistryKey key = Registry.CurrentUser.CreateSubKey(GetKeyName(path, name))) {
				foreach(DictionaryEntry entry in values)
					if(entry.Value != null) key.SetValue((string)entry.Key, entry.Value);
			}
		}
		protected override Hashtable LoadValues(string path, string name) {
			using(RegistryKey key = Registry.CurrentUser.OpenSubKey(GetKeyName(path, name))) {
				if(key == null) return null;
				Hashtable values = new Hashtable();
				foreach(string valueName in key.GetValueNames())
					values[valueName] = key.GetValue(valueName) as string;
				return values;
			}
		}
	}
}
