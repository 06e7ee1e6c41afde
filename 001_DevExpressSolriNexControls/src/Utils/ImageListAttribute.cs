using System;

namespace DevExpress.SolriNex.Controls.Utils {
	/// <summary>
	/// Names the property that holds the image list an image index points into (for designers).
	/// </summary>
	[AttributeUsage(AttributeTargets.Property)]
	public class ImageListAttribute : Attribute {
		string dataMember;
		public ImageListAttribute(string dataMember) {
			this.dataMember = dataMember;
		}
		public string DataMember { get { return dataMember; } }
	}
}
