using System;
using System.Collections;
using System.IO;
using PdfSharp.Fonts;

namespace DevExpress.SolriNex.Controls.XtraPrinting.Export.Pdf {
	/// <summary>
	/// Finds the TrueType file of a font for the PDF writer where it finds none itself (off
	/// Windows): the file in the system's font folders whose name is the family's without spaces,
	/// with -Bold, -Oblique/-Italic or both for the style; a family with no file of its own takes
	/// DejaVu Sans, as the desktop does.
	/// </summary>
	class PdfFontResolver : IFontResolver {
		const string fallbackFamily = "DejaVuSans";
		static readonly string[] folders = new string[] { "/usr/share/fonts", "/usr/local/share/fonts", Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), ".fonts") };
		Hashtable files;
		public static void Register() {
			if(Environment.OSVersion.Platform == PlatformID.Unix && GlobalFontSettings.FontResolver == null)
				GlobalFontSettings.FontResolver = new PdfFontResolver();
		}
		/// <summary>
		/// The font files by lower-case name without extension.
		/// </summary>
		Hashtable Files {
			get {
				if(files == null) {
					files = new Hashtable();
					foreach(string folder in folders)
						if(Directory.Exists(folder))
							foreach(string file in Directory.GetFiles(folder, "*.ttf", SearchOption.AllDirectories))
								files[Path.GetFileNameWithoutExtension(file).ToLowerInvariant()] = file;
				}
				return files;
			}
		}
		string FindFile(string family, bool bold, bool italic) {
			string name = family.Replace(" ", "").ToLowerInvariant();
			string[] styles = bold && italic ? new string[] { "-boldoblique", "-bolditalic" } : bold ? new string[] { "-bold" } : italic ? new string[] { "-oblique", "-italic" } : new string[] { "", "-regular" };
			foreach(string style in styles)
				if(Files.ContainsKey(name + style)) return (string)Files[name + style];
			return null;
		}
		public FontResolverInfo ResolveTypeface(string familyName, bool bold, bool italic) {
			string file = FindFile(familyName, bold, italic);
			if(file == null) file = FindFile(fallbackFamily, bold, italic);
			if(file == null) file = FindFile(fallbackFamily, false, false);
			return file == null ? null : new FontResolverInfo(file);
		}
		public byte[] GetFont(string faceName) {
			return File.ReadAllBytes(faceName);
		}
	}
}
