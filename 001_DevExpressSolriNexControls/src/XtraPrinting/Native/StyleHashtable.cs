/*
 * Pools shared InnerBrickStyle objects with reference counts, keyed by the hash code of a
 * BrickStyle. ChangeStyle releases the caller's old style, then either adds a reference to the
 * pooled entry for the new style or creates one through AddStyle. ReleaseStyle drops an entry once
 * Release reports no references left.
 */
using System.Collections;

using DevExpress.SolriNex.Controls.XtraPrinting;

namespace DevExpress.SolriNex.Controls.XtraPrinting.Native {
	public class StyleHashtable : Hashtable {
		public InnerBrickStyle this[object key] {
			get {
				return (InnerBrickStyle)base[key];
			}
			set {
				base[key] = value;
			}
		}
		public void ReleaseStyle(InnerBrickStyle style) {
			// A null style is ignored.
			if (style != null && style.Release() <= 0) {
				Remove(GetStyleKey(style));
			}
		}
		public InnerBrickStyle ChangeStyle(InnerBrickStyle style, BrickStyle newStyle) {
			ReleaseStyle(style);
			object key = GetStyleKey(newStyle);
			InnerBrickStyle iStyle = this[key];
			if (iStyle != null) {
				iStyle.AddRef();
				return iStyle;
			}
			return AddStyle(newStyle, key);
		}
		private InnerBrickStyle AddStyle(BrickStyle style, object key) {
			InnerBrickStyle iStyle = new InnerBrickStyle(style);
			this.Add(key, iStyle);
			iStyle.AddRef();
			return iStyle;
		}
		private object GetStyleKey(BrickStyle style) {
			return style.GetHashCode();
		}
	}
}
