/*
 * TextToLines splits text at "\r\n", a lone "\r" or a lone "\n", and LinesToText joins lines back
 * with "\r\n"; ["a","b",""] joins to "a\r\nb\r\n".
 */
using System.Collections;
using System.Text;

namespace DevExpress.SolriNex.Controls.XtraEditors {
	public class LinesConverter {
		public static string[] TextToLines(string text) {
			ArrayList list = new ArrayList();
			for(int i = 0; i < text.Length; ) {
				int j = i;
				for(; j < text.Length; j ++) {
					char c = text[j];
					if(c == '\r' || c == '\n') break;
				}
				string l = text.Substring(i, j - i);
				list.Add(l);
				// Each pair consumes one "\r" and then one "\n", so "\n\r" counts as two breaks
				// and yields an empty line between them.
				if(j < text.Length && text[j] == '\r') j ++;
				if(j < text.Length && text[j] == '\n') j ++;
				i = j;
			}
			// A trailing break adds a final empty line, so "a\r\nb\n" gives ["a","b",""], while an
			// empty string gives an empty array.
			if(text.Length > 0) {
				if(text[text.Length - 1] == '\r' || text[text.Length - 1] == '\n') {
					list.Add("");
				}
			}
			return list.ToArray(typeof(string)) as string[];
		}
		public static string LinesToText(string[] value) {
			if(value != null && value.Length > 0) {
				StringBuilder result = new StringBuilder(value[0]);
				for(int i = 1; i < value.Length; i ++) {
					result.Append("\r\n");
					result.Append(value[i]);
				}
				return result.ToString();
			}
			return "";
		}
	}
}
