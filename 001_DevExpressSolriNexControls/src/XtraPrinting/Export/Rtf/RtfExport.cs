using System.IO;
using System.Text;

namespace DevExpress.SolriNex.Controls.XtraPrinting.Export.Rtf {
	/// <summary>
	/// Writes a document's text grid as Rich Text: a paragraph for each line with its cells
	/// separated by tabs, and a page break where the document's pages break.
	/// </summary>
	internal class RtfExport {
		RtfExport() {
		}
		public static void Write(TextGrid grid, string fileName) {
			StringBuilder rtf = new StringBuilder(@"{\rtf1\ansi\ansicpg1252\deff0{\fonttbl{\f0\fswiss Arial;}}\f0\fs20" + "\r\n");
			for(int i = 0; i < grid.Lines.Count; i++) {
				if(i > 0 && grid.GetPageOfLine(i) != grid.GetPageOfLine(i - 1)) rtf.Append(@"\page" + "\r\n");
				string[] line = (string[])grid.Lines[i];
				int count = line.Length;
				while(count > 0 && line[count - 1] == null) count--;
				for(int c = 0; c < count; c++) {
					if(c > 0) rtf.Append(@"\tab ");
					AppendText(rtf, line[c]);
				}
				rtf.Append(@"\par" + "\r\n");
			}
			rtf.Append("}");
			File.WriteAllText(fileName, rtf.ToString(), Encoding.ASCII);
		}
		/// <summary>
		/// Escapes the RTF control characters; line breaks become \line and other characters past
		/// ASCII their Unicode control word.
		/// </summary>
		static void AppendText(StringBuilder rtf, string text) {
			if(text == null) return;
			foreach(char ch in text) {
				if(ch == '\\' || ch == '{' || ch == '}') rtf.Append('\\').Append(ch);
				else if(ch == '\n') rtf.Append(@"\line ");
				else if(ch == '\r') continue;
				else if(ch > 127) rtf.Append(@"\u").Append((int)(short)ch).Append('?');
				else rtf.Append(ch);
			}
		}
	}
}
