using System;
using System.Collections;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Image = System.Drawing.Image;
using DevExpress.SolriNex.Controls.XtraPrinting;
using DevExpress.SolriNex.Controls.XtraPrinting.Export;

namespace DevExpress.SolriNex.Controls.XtraPrinting.Export.Web
{
	/// <summary>
	/// Writes compact HTML: it emits no line breaks or indentation and leaves out redundant colspan
	/// attributes.
	/// </summary>
	public class CompressedHtmlTextWriter : HtmlTextWriter
	{
		public CompressedHtmlTextWriter( TextWriter writer ) : base( writer )
		{
			// With an empty NewLine, every WriteLine call adds nothing after its text.
			NewLine = "";
		}

		protected override void OutputTabs()
		{
		}

		public override void WriteAttribute(string name, string value, bool fEncode)
		{
			// A colspan of 1 is the HTML default, so the attribute is dropped to shorten the
			// output.
			if( name == "colspan" && value == "1" )
			{
				return;
			}
			base.WriteAttribute (name, value, fEncode);
		}
	}

	public class HTMLExport
	{
		public static HtmlTable BuildLayoutControlTable( IList layoutControls )
		{
			MegaTable table = new MegaTable( layoutControls, false );
			HtmlTableLayoutBuilder tableBuilder = new HtmlTableLayoutBuilder();
			return tableBuilder.BuildLayoutControlTable( table );
		}
	}

	public class HtmlPSControl : HtmlTable
	{
		private HtmlTableCell contentCell;

		public HtmlTableCell ContentCell
		{
			get{ return contentCell; }
		}

		public HtmlPSControl( Size size )
		{
			Initialize( size );
		}
		
		public HtmlPSControl( Size size, string className )
		{
			Initialize( size );
			if( className != null && className.Length != 0 )
			{
				Attributes.Add( "class", className );
			}
		}

		/// <summary>
		/// Builds a borderless single-row, single-cell table whose cell is exposed as ContentCell.
		/// </summary>
		private void Initialize( Size size )
		{
			CellPadding = 0;
			CellSpacing = 0;
			Border = 0;
			// Size.Empty leaves width and height unset, so the table sizes to its content.
			if( size != Size.Empty )
			{
				Width = HtmlConvert.ToHtml( size.Width );
				Height = HtmlConvert.ToHtml( size.Height );
			}
			HtmlTableRow row = new HtmlTableRow();
			contentCell = new HtmlTableCell();
			row.Cells.Add( contentCell );
			this.Rows.Add( row );
		}
	}
	
	[System.ComponentModel.ToolboxItem( false )]
	public class PSWebControl : WebControl
	{
		private Document source;
		private WebStyleControl styleControl;
		private ScriptBlockControl scriptControl;
	
		public PSWebControl( Document source )
		{
			this.source = source;
			styleControl = new WebStyleControl();
			scriptControl = new ScriptBlockControl( styleControl );
		}

		public void WriteTo( HtmlTextWriter writer )
		{
			// Builds the children and renders only their content, without the outer tag of the
			// control.
			CreateChildControls();
			RenderContents( writer );
		}

		protected override void Render( HtmlTextWriter writer )
		{
			// Calling RenderContents instead of Render keeps WebControl from emitting its own
			// wrapping element.
			base.RenderContents( writer );
		}

		protected override void CreateChildControls ()
		{
			Controls.Clear();
			// An empty or missing document produces no children at all.
			if( source == null || source.PageCount == 0 )
			{
				return;
			}
			// Both registries are emptied before the bricks register again. Otherwise a rebuild
			// would keep stale entries, and Hashtable.Add would throw on a repeated script key.
			styleControl.ClearContent();
			scriptControl.ClearContent();

			ArrayList headerLayoutControls = CreateLayoutControls( source.FirstPage.PageHeadBricks );
			HtmlTable headerTable = HTMLExport.BuildLayoutControlTable( headerLayoutControls );

			ArrayList contentLayoutControls	= CreateLayoutControls( source.Bricks );				
			HtmlTable contentTable = HTMLExport.BuildLayoutControlTable( contentLayoutControls );	

			ArrayList footerLayoutControls = CreateLayoutControls( source.LastPage.PageFootBricks );
			HtmlTable footerTable = HTMLExport.BuildLayoutControlTable( footerLayoutControls );

			// The script and style blocks come before the tables in the output. They are rendered
			// after every brick has registered, so they hold everything the tables need.
			Controls.Add( scriptControl );
			Controls.Add( styleControl );

			if( headerTable != null )
			{
				Controls.Add( headerTable );
			}
			if( contentTable != null )
			{
				Controls.Add( contentTable );
			}
			if( footerTable != null )
			{
				Controls.Add( footerTable );
			}
		}

		private ArrayList CreateLayoutControls( ICollection bricks )
		{
			ArrayList layoutControls = new ArrayList( 2000 );
			foreach( Brick brick in bricks )
			{
				LayoutControl layoutControl = CreateLayoutControl( brick );
				if( layoutControl != null )
				{
					layoutControls.Add( layoutControl );
				}
			}
			return layoutControls;
		}		
	
		private LayoutControl CreateLayoutControl( Brick brick )
		{
			// Each brick gets the script container and its rectangle converted to pixels. A null
			// control means the brick produces no HTML and is skipped.
			System.Web.UI.Control htmlControl = brick.GetHtmlControl( scriptControl, DocToPixelConverter.Convert( brick.Rect ) );
			if( htmlControl == null )
			{
				return null;
			}
			return new LayoutControl( DocToPixelConverter.Convert( brick.Rect ), htmlControl );
		}

		protected class WebStyleControl : WebControl
		{
			/// <summary>
			/// A SortedList emits the CSS classes in key order, whatever order they were registered
			/// in.
			/// </summary>
			SortedList styleHT;

			public WebStyleControl() : base()
			{
				styleHT = new SortedList();
			}

			public void ClearContent()
			{
				styleHT.Clear();
			}

			protected override void Render ( HtmlTextWriter writer )
			{
				if( styleHT.Count > 0 )
				{
					writer.WriteLine( "<style type=\"text/css\"> <!--" );
				 
					foreach( string key in styleHT.Keys )
					{
						// The braces are escaped, so the key "a" with the value "color:red"
						// becomes ".a{color:red}".
						writer.WriteLine( string.Format( ".{0}{{{1}}}", key, styleHT[key] ) );
					}			

					writer.WriteLine( "--> </style>" );		
				}
			}

			public bool IsCssClassRegistered( string className )
			{
				return styleHT.ContainsKey( className );
			}

			public void RegisterStyle( string className, string style )
			{
				// Using the indexer instead of Add means registering a class again replaces its
				// style rather than throwing.
				styleHT[ className ] = style;
			}
		}

		protected class ScriptBlockControl : WebControl, IScriptContainer
		{
			Hashtable scriptHT = new Hashtable();

			private const string clientScriptStart = "<script language=\"javascript\">\r\n<!--";
			private const string clientScriptEnd = "// -->\r\n</script>";

			WebStyleControl styleControl;

			public ScriptBlockControl( WebStyleControl styleControl )
			{
				this.styleControl = styleControl;
			}

			public void ClearContent()
			{
				scriptHT.Clear();
				styleControl.ClearContent();
			}

			public bool IsClientScriptBlockRegistered( string key )
			{ 
				return scriptHT.ContainsKey( key );
			}

			public void RegisterClientScriptBlock( string key, string script )
			{
				// Null or empty scripts are ignored. Hashtable.Add throws on a duplicate key, so
				// callers need to check IsClientScriptBlockRegistered first.
				if( script != null && script.Length > 0 )
				{
					scriptHT.Add( key, script );
				}
			}	

			public bool IsCssClassRegistered(string className)
			{
				return styleControl.IsCssClassRegistered( className );
			}

			public void RegisterCssClass(string className, string value)
			{
				styleControl.RegisterStyle( className, value );
			}

			protected override void Render ( HtmlTextWriter writer )
			{
				RenderScripts( writer );
			}

			protected void RenderScripts( HtmlTextWriter writer )
			{
				if( scriptHT.Values.Count == 0 )
				{
					return;
				}
				
				writer.WriteLine( clientScriptStart );

				// Hashtable does not define an enumeration order, so scripts may come out in any
				// order.
				foreach( string script in scriptHT.Values )
				{
					writer.WriteLine( script );
				}

				writer.WriteLine( clientScriptEnd );
			}
		}
	}
	public class PSImageRepository : ImageRepositoryBase
	{
		string rootPath = "";
		string imagePath = "";

		public PSImageRepository( string rootPath, string imagePath ) : base()
		{
			this.rootPath = rootPath;
			this.imagePath = imagePath;
		}

		protected override string FormatImageURL( string imageFileName )
		{
			// For example, imagePath "img" and the file "a.png" give "img/a.png". An empty
			// imagePath leaves the bare file name.
			return imagePath.Length == 0 ? imageFileName : imagePath + "/" + imageFileName;
		}

		protected override void SaveImage( Image image, string fileName )
		{
			ImageFormat format = HtmlHelper.GetImageFormat( image );
			// The file is written to rootPath/imagePath/fileName, while the URL above leaves out
			// rootPath.
			string filePath = Path.Combine( rootPath, imagePath );
			image.Save( Path.Combine( filePath, fileName), format );
		}

		protected override void AddImageToTable( Image image, object key, string url )
		{
			// imageHT is inherited from the base class. This repository stores the plain URL
			// string, which GetUrl casts back.
			imageHT.Add( key, url );
		}

		protected override string GetUrl( object key )
		{
			return ( string )imageHT[ key ];
		}
	}

	public class ImageUrlPair
	{
		private Image image;
		private string url;

		public Image Image
		{
			get{ return image; }
		}
		
		public string Url
		{
			get{ return url; }
		}

		public ImageUrlPair( Image img, string url )
		{
			image = img;
			this.url = url;
		}
	}

	public class MHTImageRepository : ImageRepositoryBase
	{
		public Hashtable ImagesTable
		{
			get{ return imageHT; }
		}

		public MHTImageRepository()
		{
		}

		protected override string FormatImageURL( string imageFileName )
		{
			return  "file://" + imageFileName;
		}

		/// <summary>
		/// Nothing is written to disk, and the image objects stay reachable through ImagesTable
		/// instead.
		/// </summary>
		protected override void SaveImage( Image image, string fileName )
		{
		}

		protected override void AddImageToTable( Image image, object key, string url )
		{
			// Storing the image together with its URL lets a caller of ImagesTable read both,
			// while GetUrl returns only the URL.
			imageHT.Add( key, new ImageUrlPair( image, url ) );
		}

		protected override string GetUrl( object key )
		{
			return ( ( ImageUrlPair )imageHT[ key ] ).Url;
		}
	}
}
