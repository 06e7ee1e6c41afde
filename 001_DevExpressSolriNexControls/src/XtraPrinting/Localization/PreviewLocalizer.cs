/*
 * Supplies the preview UI's text for each PreviewStringId through one shared localizer. The static
 * Active localizer is a resource-backed PreviewResLocalizer unless a caller replaces it, and
 * GetString always routes through it. Assigning null to Active puts a fresh default back. Every
 * assignment raises ActiveChanged with the new localizer as sender. The base class holds a fixed
 * English table, while the subclass looks up "PreviewStringId.<member>" in a resource set. Both
 * return an empty string for an id they cannot resolve.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Resources;

namespace DevExpress.SolriNex.Controls.XtraPrinting.Localization {
	[ToolboxItem(false)]
	public class PreviewLocalizer
	{
		/// <summary>
		/// Created on first use of the class, so GetString works with no setup. The default is the
		/// resource-backed subclass, not the English table below.
		/// </summary>
		static PreviewLocalizer active = CreateDefaultLocalizer();
		public static event EventHandler ActiveChanged;
		[Browsable(false)]
		public static PreviewLocalizer Active {
			get { return active; }
			// Active never holds null after a set, because null installs a new default.
			// ActiveChanged fires on every assignment, even when the same instance is assigned
			// again.
			set { 
				if(value == null) {
					active = CreateDefaultLocalizer();
				} else {
					active = value;
				}
				RaiseActiveChanged();
			}
		}
		/// <summary>
		/// This is public, so callers can notify listeners without replacing the localizer. The
		/// sender is whatever Active holds at the time of the call.
		/// </summary>
		public static void RaiseActiveChanged() {
			if(ActiveChanged != null) {
				ActiveChanged(Active, EventArgs.Empty);
			}
		}
		public static PreviewLocalizer CreateDefaultLocalizer() {
			return new PreviewResLocalizer();
		}
		/// <summary>
		/// The base reports a fixed name, while PreviewResLocalizer reports the current UI culture
		/// instead.
		/// </summary>
		public virtual string Language { get { return "English"; } }
		/// <summary>
		/// The result depends on the localizer that is Active at call time. Strings fetched earlier
		/// are not refreshed when Active changes.
		/// </summary>
		public static string GetString(PreviewStringId id) {
			return Active.GetLocalizedString(id);
		}
		/// <summary>
		/// This is a hard-coded English table. Any id without a case falls through to an empty
		/// string rather than throwing.
		/// </summary>
		public virtual string GetLocalizedString(PreviewStringId id) {
			switch(id) {
				case PreviewStringId.Button_Cancel: return "Cancel";
				case PreviewStringId.Button_Ok: return "OK";
				case PreviewStringId.Button_Help: return "Help";
				case PreviewStringId.Button_Apply: return "Apply";
				case PreviewStringId.PPF_Preview_Caption: return "Preview";
				case PreviewStringId.TB_CustomizeBtn_ToolTip: return "Customize";
				case PreviewStringId.TB_PrintBtn_ToolTip: return "Print";
				case PreviewStringId.TB_PrintDirectBtn_ToolTip: return "Print Direct";
				case PreviewStringId.TB_PageSetupBtn_ToolTip: return "Page Setup";
				case PreviewStringId.TB_MagnifierBtn_ToolTip: return "Magnifier";
				case PreviewStringId.TB_ZoomInBtn_ToolTip: return "Zoom In";
				case PreviewStringId.TB_ZoomOutBtn_ToolTip: return "Zoom Out";
				case PreviewStringId.TB_ZoomBtn_ToolTip: return "Zoom";
				case PreviewStringId.TB_FirstPageBtn_ToolTip: return "First Page";
				case PreviewStringId.TB_PreviousPageBtn_ToolTip: return "Previous Page";
				case PreviewStringId.TB_NextPageBtn_ToolTip: return "Next Page";
				case PreviewStringId.TB_LastPageBtn_ToolTip: return "Last Page";
				case PreviewStringId.TB_MultiplePagesBtn_ToolTip: return "Multiple Pages";
				case PreviewStringId.TB_BackGroundBtn_ToolTip: return "BackGround";
				case PreviewStringId.TB_ClosePreviewBtn_ToolTip: return "Close Preview";
				case PreviewStringId.TB_HeadFootBtn_ToolTip: return "Header And Footer";
				case PreviewStringId.TB_HandToolBtn_ToolTip: return "Hand Tool";
				case PreviewStringId.TB_SaveAsBtn_ToolTip: return "Save As ...";
				case PreviewStringId.TB_SendMailBtn_ToolTip: return "Send e-mail ...";
				case PreviewStringId.SB_TotalPageNo: return "Total Page No:";
				case PreviewStringId.SB_CurrentPageNo: return "Current Page No:";
				case PreviewStringId.SB_ZoomFactor: return "Zoom Factor:";
				case PreviewStringId.SB_PageNone: return "none";
				// A format string with two placeholders, meant for string.Format.
				case PreviewStringId.SB_PageInfo_OF: return "{0} of {1}";
				case PreviewStringId.PCE_PageContentEditor_Caption: return "Page Content Editor";
				case PreviewStringId.PCE_PageNumber_ToolTip: return "Page Number";
				case PreviewStringId.PCE_PageOfPages_ToolTip: return "Page # of Pages #";
				case PreviewStringId.PCE_DatePrinted_ToolTip: return "Date Printed";
				case PreviewStringId.PCE_TimePrinted_ToolTip: return "Time Printed";
				case PreviewStringId.PCE_UserName_ToolTip: return "User Name";
				case PreviewStringId.PCE_Image_ToolTip: return "Image";
				case PreviewStringId.PCE_FontButton: return "Font...";
				case PreviewStringId.PCE_FooterLabel: return "Footer";
				case PreviewStringId.PCE_HeaderLabel: return "Header";
				case PreviewStringId.PCE_AlignTops_ToolTip: return "Align Tops";
				case PreviewStringId.PCE_AlignMiddles_ToolTip: return "Align Middles";
				case PreviewStringId.PCE_AlignBottoms_ToolTip: return "Align Bottoms";
				case PreviewStringId.Msg_EmptyDocument: return "The document does not contain any pages.";
				case PreviewStringId.MPE_PagesLabel: return "Pages";
				case PreviewStringId.Msg_NeedPrinter: return "No printers installed.";
				case PreviewStringId.Msg_WrongPageSettings: return "The current printer doesn't support the selected paper size.\nProceed with printing anyway?";
				case PreviewStringId.Msg_CustomDrawWarning: return "Warning!";
				case PreviewStringId.Msg_PageMarginsWarning: return "One or more margins are set outside the printable area of the page. Continue?";
				case PreviewStringId.Margin_Inch: return "Inch";
				case PreviewStringId.Margin_Millimeter: return "mm";
				case PreviewStringId.Margin_TopMargin: return "Top Margin";
				case PreviewStringId.Margin_BottomMargin: return "Bottom Margin";
				case PreviewStringId.Margin_LeftMargin: return "Left Margin";
				case PreviewStringId.Margin_RightMargin: return "Right Margin";
				case PreviewStringId.Page_Scroll: return "Page";
			}
			return "";
		}
	}
	/// <summary>
	/// ResourceManager.GetString without a culture argument uses CurrentUICulture and falls back
	/// toward the neutral resources.
	/// </summary>
	public class PreviewResLocalizer : PreviewLocalizer {
		ResourceManager manager = null;
		public PreviewResLocalizer() {
			// CreateResourceManager is virtual, so an override runs here before a subclass's own
			// constructor body. It cannot rely on fields set in that body.
			CreateResourceManager();
		}
		/// <summary>
		/// Releases the old manager's cached resource sets before replacing it. A repeat call
		/// therefore rebuilds lookups from scratch.
		/// </summary>
		protected virtual void CreateResourceManager() {
			if(manager != null) {
				manager.ReleaseAllResources();
			}
			// GetType() gives the runtime type, so for a subclass the resources are searched in
			// the subclass's assembly under this base name.
			manager = new ResourceManager("DevExpress.SolriNex.Controls.XtraPrinting.LocalizationRes", GetType().Assembly);
		}
		/// <summary>
		/// GetLocalizedString reads through this property, so overriding it changes the lookup
		/// source without touching the field.
		/// </summary>
		protected virtual ResourceManager Manager { get { return manager; } }
		/// <summary>
		/// This is read on every call, so it follows changes to the thread's UI culture.
		/// </summary>
		public override string Language { get { return CultureInfo.CurrentUICulture.Name; } }
		public override string GetLocalizedString(PreviewStringId id) {
			// The key is the enum member name with a prefix; for example, Button_Ok becomes
			// "PreviewStringId.Button_Ok". A value with no named member would give its number as
			// the name.
			string name = "PreviewStringId." + id.ToString();
			string result = Manager.GetString(name);
			// A missing key yields empty text, the same fallback as the base class.
			if(result == null) result = "";
			return result;
		}
	}
}
