/*
 * Stores view styles for a TreeList and calls the tree's OnViewStyleValueChanged when a stored
 * value changes.
 */
using System;
using System.Collections;
using System.ComponentModel.Design.Serialization;
namespace DevExpress.SolriNex.Controls.XtraTreeList {
	[DesignerSerializer("DevExpress.SolriNex.Controls.XtraTreeList.Design.Serializers.ViewStylesCodeDomSerializer, " +
	 "DevExpress.SolriNex.Controls.XtraTreeList.Design", "System.ComponentModel.Design.Serialization.CodeDomSerializer, System.Design")]
	public class StyleHashTable : System.Collections.Hashtable {
		protected TreeList dest;
		public StyleHashTable(TreeList dest) {
			this.dest = dest;
		}
		public override object this[object key] {
			get { return base[key]; }
			set { 
				// A missing key reads as null, so a first assignment compares against null.
				object old = this[key];
				base[key] = value;
				bool invalidate = false;
				// A null old value is compared by reference, since Equals cannot be called on
				// null; assigning null over null sends no notification.
				if( old == null )
					invalidate = old != value;
				else
					invalidate = !old.Equals(value);
				if( invalidate )
					dest.OnViewStyleValueChanged(value);
			}
		}
		public virtual void AddReplace(object key, object value) {
			// Removing first keeps Add from throwing on an existing key; the notification below is
			// sent even when the value is unchanged.
			if(Contains(key)) Remove(key);
			Add(key, value);
			dest.OnViewStyleValueChanged(value);
		}
	}
}
