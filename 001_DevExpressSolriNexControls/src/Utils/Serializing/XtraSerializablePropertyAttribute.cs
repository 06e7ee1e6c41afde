using System;

namespace DevExpress.SolriNex.Controls.Utils.Serializing {
	/// <summary>
	/// How a marked property is written: Visible writes its value, Content writes the properties of
	/// the object it holds, Collection writes each item of the collection it holds.
	/// </summary>
	public enum XtraSerializationVisibility { Hidden, Visible, Content, Collection }
	/// <summary>
	/// Marks a property that the layout serializer writes and reads. The three flags of the last
	/// constructor are: the property is a collection, its items are created by the owner's
	/// XtraCreate&lt;Property&gt;Item method, and the collection is cleared before it is read.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property)]
	public class XtraSerializablePropertyAttribute : Attribute {
		XtraSerializationVisibility visibility;
		bool useCreateItem, clearCollection;
		public XtraSerializablePropertyAttribute() : this(XtraSerializationVisibility.Visible) { }
		public XtraSerializablePropertyAttribute(XtraSerializationVisibility visibility) {
			this.visibility = visibility;
		}
		public XtraSerializablePropertyAttribute(bool isCollection, bool useCreateItem, bool clearCollection)
			: this(isCollection ? XtraSerializationVisibility.Collection : XtraSerializationVisibility.Visible) {
			this.useCreateItem = useCreateItem;
			this.clearCollection = clearCollection;
		}
		public XtraSerializationVisibility Visibility { get { return visibility; } }
		public bool UseCreateItem { get { return useCreateItem; } }
		public bool ClearCollection { get { return clearCollection; } }
	}
}
