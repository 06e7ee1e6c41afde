using System.Collections;
using System.Drawing;

namespace DevExpress.SolriNex.Controls.XtraPrinting.Export.Web {
	/// <summary>
	/// Where bricks register the CSS classes and scripts their HTML uses.
	/// </summary>
	public interface IScriptContainer {
		void RegisterCssClass(string className, string value);
		bool IsCssClassRegistered(string className);
		void RegisterClientScriptBlock(string key, string script);
		bool IsClientScriptBlockRegistered(string key);
	}
	/// <summary>
	/// Gives the URL an image is found at in the exported HTML.
	/// </summary>
	public interface IImageRepository {
		string GetImageSource(Image image);
	}
	/// <summary>
	/// Each image once: the first request names it image0.png, image1.gif, ... (by its format),
	/// saves it and records its URL; later requests give the recorded URL.
	/// </summary>
	public abstract class ImageRepositoryBase : IImageRepository {
		protected Hashtable imageHT = new Hashtable();
		int count;
		public string GetImageSource(Image image) {
			if(image == null) return string.Empty;
			if(!imageHT.ContainsKey(image)) {
				string fileName = string.Format("image{0}.{1}", count++, HtmlHelper.GetMimeType(image));
				string url = FormatImageURL(fileName);
				SaveImage(image, fileName);
				AddImageToTable(image, image, url);
			}
			return GetUrl(image);
		}
		protected abstract string FormatImageURL(string imageFileName);
		protected abstract void SaveImage(Image image, string fileName);
		protected abstract void AddImageToTable(Image image, object key, string url);
		protected abstract string GetUrl(object key);
	}
}
