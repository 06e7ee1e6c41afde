/*
 * Typed ArrayList and CollectionBase wrappers that cast their elements back to int, string, Color
 * or Font, with linear IndexOf searches for colors and fonts.
 */
namespace DevExpress.SolriNex.Controls.XtraPrinting.Export {
	using System.Drawing;
	using System.Collections;

	public class IntArrayList:ArrayList {
		public IntArrayList(int capacity) : base(capacity) {
		}
		public IntArrayList() {
		}
		/// <summary>
		/// Reads cast the element back to int, so a non-int item added through the base ArrayList
		/// methods throws when it is read.
		/// </summary>
		public int this[int index] {
			get { return (int)base[index]; }
			set { base[index] = value; }
		}
	}

	public class StringArrayList:ArrayList {
		public StringArrayList(int capacity) : base(capacity) {
		}
		public StringArrayList() {
		}
		public string this[int index] {
			get { return (string)base[index]; }
			set { base[index] = value; }
		}
	}

	public class ColorCollection : System.Collections.CollectionBase {
		public ColorCollection() {}
		public int Add(System.Drawing.Color color) {
			return List.Add(color);
		}
		public System.Drawing.Color this[int index] {
			get { return (System.Drawing.Color)List[index]; }
			set { List[index] = value; }
		}
		/// <summary>
		/// Returns the first index whose hash code equals that of the given color, or -1 if none
		/// does.
		/// </summary>
		public int IndexOf(System.Drawing.Color color) {
			for(int i = 0; i < Count; i++) {
				if(this[i].GetHashCode() == color.GetHashCode())
					return i;
			}
			return -1;
		}
	}
	public class FontCollection : System.Collections.CollectionBase {
		public FontCollection() {}
		public int Add(System.Drawing.Font font) {
			return List.Add(font);
		}
		public System.Drawing.Font this[int index] {
			get { return (System.Drawing.Font)List[index]; }
			set { List[index] = value; }
		}
		/// <summary>
		/// Matches by Name alone, so fonts of one family but different size or style all resolve to
		/// the first such index; returns -1 if none matches.
		/// </summary>
		public int IndexOf(System.Drawing.Font font) {
			for(int i = 0; i < Count; i++) {
				if(this[i].Name == font.Name)
					return i;
			}
			return -1;
		}

	}
}
