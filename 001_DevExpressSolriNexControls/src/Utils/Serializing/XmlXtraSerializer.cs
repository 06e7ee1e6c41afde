/*
 * Saves an object's marked public properties as a nested XML tree and loads them back.
 * SerializeObject walks the object by reflection and writes property elements straight to the
 * stream. DeserializeObject first reads the whole document into an XtraPropertyCollection tree,
 * then walks that tree against the object's properties, so the nesting in the file has to match
 * the object's Content and Collection properties.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Xml;
using DevExpress.SolriNex.Controls.Utils.Serializing.Helpers;

namespace DevExpress.SolriNex.Controls.Utils.Serializing {
	/// <summary>
	/// Writes the XtraSerializableProperty properties of an object to XML and reads them back. A
	/// property is left out when its ShouldSerialize&lt;Name&gt; method says no or it holds its
	/// DefaultValue. Collection items are read through the owner's XtraCreate&lt;Name&gt;Item.
	/// </summary>
	public class XmlXtraSerializer {
		/// <summary>
		/// The writer is flushed but not closed, so the stream stays open for the caller. The root
		/// element carries the application name.
		/// </summary>
		public void SerializeObject(object obj, Stream stream, string appName) {
			XmlTextWriter w = new XmlTextWriter(stream, System.Text.Encoding.UTF8);
			w.Formatting = Formatting.Indented;
			w.WriteStartDocument();
			w.WriteStartElement("XtraSerializer");
			w.WriteAttributeString("application", appName);
			WriteProperties(w, obj);
			w.WriteEndElement();
			w.WriteEndDocument();
			w.Flush();
		}
		/// <summary>
		/// Recurses for Content values and for each collection item, so the XML nesting follows the
		/// object graph. A null value writes no element, and each item's properties are found
		/// through its runtime type.
		/// </summary>
		void WriteProperties(XmlWriter w, object obj) {
			foreach(PropertyInfo p in obj.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance)) {
				XtraSerializablePropertyAttribute a = (XtraSerializablePropertyAttribute)Attribute.GetCustomAttribute(p, typeof(XtraSerializablePropertyAttribute));
				if(a == null || a.Visibility == XtraSerializationVisibility.Hidden || !ShouldSerialize(obj, p)) continue;
				object value = p.GetValue(obj, null);
				if(value == null) continue;
				w.WriteStartElement("property");
				w.WriteAttributeString("name", p.Name);
				if(a.Visibility == XtraSerializationVisibility.Collection) {
					w.WriteAttributeString("iscollection", "true");
					foreach(object item in (IEnumerable)value) {
						w.WriteStartElement("property");
						w.WriteAttributeString("name", "Item");
						WriteProperties(w, item);
						w.WriteEndElement();
					}
				} else if(a.Visibility == XtraSerializationVisibility.Content) {
					w.WriteAttributeString("iskey", "true");
					WriteProperties(w, value);
				} else
					w.WriteString(TypeDescriptor.GetConverter(p.PropertyType).ConvertToInvariantString(value));
				w.WriteEndElement();
			}
		}
		/// <summary>
		/// A parameterless ShouldSerialize&lt;Name&gt; method, public or not, decides alone when
		/// present. Otherwise the property is written unless it equals its DefaultValue: with
		/// DefaultValue(500), a value of 500 is skipped and 499 is written.
		/// </summary>
		static bool ShouldSerialize(object obj, PropertyInfo p) {
			MethodInfo m = obj.GetType().GetMethod("ShouldSerialize" + p.Name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, Type.EmptyTypes, null);
			if(m != null) return (bool)m.Invoke(obj, null);
			DefaultValueAttribute d = (DefaultValueAttribute)Attribute.GetCustomAttribute(p, typeof(DefaultValueAttribute));
			return d == null || !object.Equals(d.Value, p.GetValue(obj, null));
		}
		public void DeserializeObject(object obj, Stream stream, string appName) {
			XmlDocument doc = new XmlDocument();
			doc.Load(stream);
			XtraPropertyCollection props = new XtraPropertyCollection();
			ReadProperties(doc.DocumentElement, props);
			ApplyProperties(obj, props);
		}
		void ReadProperties(XmlNode node, XtraPropertyCollection props) {
			foreach(XmlNode child in node.ChildNodes) {
				// Only element nodes count, so whitespace and comments are ignored. An element
				// marked iscollection or iskey, or named Item, gets a null value and has its
				// children read recursively; any other element keeps its inner text.
				if(child.NodeType != XmlNodeType.Element) continue;
				XmlElement e = (XmlElement)child;
				bool nested = e.GetAttribute("iscollection") == "true" || e.GetAttribute("iskey") == "true" || e.GetAttribute("name") == "Item";
				XtraPropertyInfo info = new XtraPropertyInfo(e.GetAttribute("name"), nested ? null : e.InnerText);
				if(nested) ReadProperties(e, info.ChildProperties);
				props.Add(info);
			}
		}
		void ApplyProperties(object obj, XtraPropertyCollection props) {
			foreach(XtraPropertyInfo info in props) {
				// Matched by name on the runtime type; names with no public property or no marker
				// are passed over.
				PropertyInfo p = obj.GetType().GetProperty(info.Name, BindingFlags.Public | BindingFlags.Instance);
				if(p == null) continue;
				XtraSerializablePropertyAttribute a = (XtraSerializablePropertyAttribute)Attribute.GetCustomAttribute(p, typeof(XtraSerializablePropertyAttribute));
				if(a == null) continue;
				if(a.Visibility == XtraSerializationVisibility.Collection) {
					IList list = p.GetValue(obj, null) as IList;
					// The list is emptied only when the marker asks for it and the property holds
					// an IList. Each stored item then goes to XtraCreate<Name>Item in
					// XtraItemEventArgs. With no such method, or a null result, that item's values
					// are not applied.
					if(a.ClearCollection && list != null) list.Clear();
					MethodInfo create = obj.GetType().GetMethod("XtraCreate" + p.Name + "Item", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
					foreach(XtraPropertyInfo item in info.ChildProperties) {
						object created = create == null ? null : create.Invoke(obj, new object[] { new XtraItemEventArgs(item) });
						if(created != null) ApplyProperties(created, item.ChildProperties);
					}
				} else if(a.Visibility == XtraSerializationVisibility.Content) {
					// Reads into the object the property already holds instead of replacing it, so
					// a null holder leaves the stored values unused.
					object value = p.GetValue(obj, null);
					if(value != null) ApplyProperties(value, info.ChildProperties);
				} else if(p.CanWrite)
					p.SetValue(obj, TypeDescriptor.GetConverter(p.PropertyType).ConvertFromInvariantString((string)info.Value), null);
			}
		}
	}
}
