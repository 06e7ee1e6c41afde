/*
 * Runs the print preview form over a generated document and checks it as a user would see it. Each
 * test goes through Show, which builds the document and form on an STA thread and then hands them
 * to the test body. Actions go through the toolbar's own click handler, through xdotool, or
 * through timers that answer the dialog a click opens. Each action is followed by message pumping,
 * so the asserts see the form after its handlers ran. Output files go to one temporary folder, and
 * each name is cleared before use.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using DevExpress.SolriNex.Controls.XtraPrinting;
using DevExpress.SolriNex.Controls.XtraPrinting.Design;
using DevExpress.SolriNex.Controls.XtraPrinting.Localization;
using DevExpress.SolriNex.Controls.XtraPrinting.Preview;
using NPOI.HSSF.UserModel;
using PdfSharp.Pdf.IO;
using Tests.Editors;
using Xunit;

namespace Tests.Preview {
	/// <summary>
	/// The print preview window under Xvfb over a document of 20-pixel rows: toolbar buttons are
	/// clicked as the mouse clicks them, keys are typed with xdotool, the common dialogs are answered
	/// through their own controls.
	/// </summary>
	public class PreviewTests {
		/// <summary>
		/// Shows the preview of the printable; unless keepLayout, the layout a window saved before
		/// is dropped first.
		/// </summary>
		static void Show(Printable printable, Action<PrintPreviewForm, PrintingSystem, PrintableComponentLink> test, bool keepLayout = false) {
			// Deleting the stored layout key, with no error if it is absent, makes the window
			// start at its default size and zoom. The second Show in the layout test passes
			// keepLayout so it can read back what the first one left.
			if(!keepLayout) Microsoft.Win32.Registry.CurrentUser.DeleteSubKeyTree(@"Software\Developer Express\XtraPrinting\PreviewLayout", false);
			Sta.Run(() => {
				PrintingSystem ps = new PrintingSystem();
				PrintableComponentLink link = new PrintableComponentLink(ps);
				link.Component = printable;
				link.CreateDocument();
				using(PrintPreviewForm form = new PrintPreviewForm()) {
					form.PrintingSystem = ps;
					form.Show();
					// Pumping for 300 ms with a condition that never holds lets the form lay out
					// and paint before the test looks at it.
					Sta.Pump(() => false, 300);
					test(form, ps, link);
					form.Close();
				}
			});
		}
		/// <summary>
		/// As a mouse click: a toggle button is pushed first, then the toolbar's click handler runs.
		/// </summary>
		static void Click(ToolBarButton button) {
			if(button.Style == ToolBarButtonStyle.ToggleButton) button.Pushed = !button.Pushed;
			// ToolBar.OnButtonClick is protected, so it is invoked by reflection on the button's
			// parent toolbar, which raises ButtonClick as a real click does.
			typeof(ToolBar).GetMethod("OnButtonClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(button.Parent, new object[] { new ToolBarButtonClickEventArgs(button) });
			// The short pump lets messages posted by the handler be processed before the caller
			// asserts.
			Sta.Pump(() => false, 100);
		}
		static string Status(PrintPreviewForm form, int panel) {
			// Panel 0 holds the current page, 1 the total pages and 2 the zoom factor, as the
			// expected texts in the tests show.
			return form.PrintControl.Controls.OfType<PrintPreviewStatus>().First().Panels[panel].Text;
		}
		static Process Xdotool(string args) {
			// The timeout wrapper ends a hung xdotool call after 10 seconds. Callers wait for the
			// process to exit before pumping for its effect.
			return Process.Start(new ProcessStartInfo("timeout", "10 xdotool " + args) { UseShellExecute = false });
		}
		/// <summary>
		/// Once the common dialog titled so is shown (by the click that follows), puts the text, if any,
		/// into its focused box and presses its accepting button, as Return does, or its Cancel button.
		/// </summary>
		static void WhenShown(string title, string text, bool cancel = false) {
			// A WinForms timer ticks through this thread's message loop, so it still fires while a
			// modal dialog's loop runs. That is how the dialog is answered while the click that
			// opened it has not returned.
			Timer timer = new Timer { Interval = 200 };
			timer.Tick += delegate {
				Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.Text == title);
				// Until a visible form with this title appears, each tick returns and waits for
				// the next one 200 ms later.
				if(dialog == null) return;
				// Disposing the timer first stops further ticks, so the dialog is answered only
				// once.
				timer.Dispose();
				// With null text the focused box is left as it is. Then CancelButton is clicked if
				// cancel is set; otherwise AcceptButton is clicked or, lacking one, the first
				// button captioned OK.
				if(text != null) dialog.ActiveControl.Text = text;
				(cancel ? dialog.CancelButton : dialog.AcceptButton ?? dialog.Controls.OfType<Button>().First(b => b.Text == "OK")).PerformClick();
			};
			timer.Start();
		}
		/// <summary>
		/// The answer is armed before the menu item is clicked, because a modal dialog opened by
		/// the click holds that click until the dialog is answered.
		/// </summary>
		static void SaveAs(ToolBarButton button, int item, string file) {
			WhenShown("Save As", file);
			button.DropDownMenu.MenuItems[item].PerformClick();
			// Waits up to 5 s for the file to appear, then 1.5 s more, so the writing can finish
			// before the file is read.
			Sta.Pump(() => File.Exists(file), 5000);
			Sta.Pump(() => false, 1500);
		}
		static string Temp(string name) {
			string dir = Path.Combine(Path.GetTempPath(), "preview-tests");
			Directory.CreateDirectory(dir);
			string file = Path.Combine(dir, name);
			// Deleting the name first means a file left by an earlier run cannot satisfy a
			// File.Exists wait or an assertion.
			File.Delete(file);
			return file;
		}

		[Fact]
		public void ThePreviewShowsThePagesWithItsToolbarAndStatusAndKeepsItsLayout() {
			Printable printable = new Printable();
			Show(printable, (form, ps, link) => {
				// The default 120 rows of 20 pixels, 2400 pixels in all, take three pages.
				Assert.Equal(3, ps.Document.PageCount);
				Assert.Equal(19, form.PrintPreviewBar.Buttons.OfType<PrintPreviewBarButton>().Count());
				Assert.True(form.PrintPreviewBar.ButtonPrint.Enabled);
				Assert.Equal("Current Page No: 1", Status(form, 0));
				Assert.Equal("Total Page No: 3", Status(form, 1));
				Assert.Equal("Zoom Factor: 100%", Status(form, 2));
				// This size and the 50% zoom are what the second Show, which keeps the layout,
				// expects to find.
				form.Bounds = new Rectangle(40, 30, 700, 500);
				form.PrintControl.Zoom = 0.5f;
				// Shown modally, as a program shows it, the preview has closed when its link hears of the click.
				form.Close();
				using(PrintPreviewForm modal = new PrintPreviewForm { PrintingSystem = ps }) {
					// The timer is armed before ShowDialog blocks. Its tick clicks Close Preview
					// from inside the modal loop.
					Timer timer = new Timer { Interval = 100 };
					Exception error = null;
					timer.Tick += delegate {
						timer.Dispose();
						// The exception is kept so it can be asserted after ShowDialog returns,
						// instead of being thrown inside the modal loop.
						try { Click(modal.PrintPreviewBar.ButtonClosePreview); } catch(Exception e) { error = e; }
					};
					timer.Start();
					modal.ShowDialog();
					Assert.Null(error);
				}
			});
			Show(printable, (form, ps, link) => {
				// The size and zoom come from the layout the first Show left behind, since
				// keepLayout skips deleting it.
				Assert.Equal(new Size(700, 500), form.Size);
				Assert.Equal(0.5f, form.PrintControl.Zoom);
				Assert.Equal("Zoom Factor: 50%", Status(form, 2));
			}, true);
		}

		[Fact]
		public void TheToolbarPagesZoomsAndLaysOutPagesAndTheStatusBarFollows() {
			// With 300 rows there are enough pages that Next, Last, Previous and First each move
			// somewhere.
			Show(new Printable { Rows = 300 }, (form, ps, link) => {
				PrintPreviewBar bar = form.PrintPreviewBar;
				form.Bounds = new Rectangle(0, 0, 900, 700);
				// On the first page Previous is disabled, and on the last page Next is.
				Assert.False(bar.ButtonShowPrevPage.Enabled);
				Click(bar.ButtonShowNextPage);
				Assert.Equal(1, form.SelectedPageIndex);
				Assert.Equal("Current Page No: 2", Status(form, 0));
				Click(bar.ButtonShowLastPage);
				Assert.Equal(ps.Document.PageCount - 1, form.SelectedPageIndex);
				Assert.False(bar.ButtonShowNextPage.Enabled);
				Click(bar.ButtonShowPrevPage);
				Click(bar.ButtonShowFirstPage);
				Assert.Equal("Current Page No: 1", Status(form, 0));

				Click(bar.ButtonZoomIn);
				// Zoom In takes 100% to 150%, and two Zoom Outs from there end at 75%.
				Assert.Equal("Zoom Factor: 150%", Status(form, 2));
				Click(bar.ButtonZoomOut);
				Click(bar.ButtonZoomOut);
				Assert.Equal(0.75f, form.PrintControl.Zoom);
				bar.ButtonZoom.DropDownMenu.MenuItems.Cast<MenuItem>().First(i => i.Text == "500%").PerformClick();
				Assert.Equal("Zoom Factor: 500%", Status(form, 2));

				// The multiple-pages popup, opened by a mouse click, follows the pointer: a click on the
				// third cell of the first row (30-pixel cells 35 apart) picks 1 x 3 and closes it.
				MultiplePagesDialog dialog = (MultiplePagesDialog)typeof(PrintPreviewBar).GetField("pageDialog", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(bar);
				Point button = bar.PointToScreen(bar.ButtonMultiplePageDialog.Rectangle.Location);
				// Clicks 5 pixels inside the button's top-left corner.
				Xdotool("mousemove " + (button.X + 5) + " " + (button.Y + 5) + " click 1").WaitForExit();
				Assert.True(Sta.Pump(() => dialog.Visible, 3000));
				// With cells starting at 0, 35 and 70, x = 85 falls in the third cell (70 to 100),
				// and y = 15 falls in the first row.
				Point cell = dialog.Controls.OfType<Panel>().Single().PointToScreen(new Point(85, 15));
				Xdotool("mousemove " + cell.X + " " + cell.Y + " click 1").WaitForExit();
				Assert.True(Sta.Pump(() => !dialog.Visible, 3000));
				// A Size is width then height, so 3 columns by 1 row reads (3, 1).
				Assert.Equal(new Size(3, 1), new Size(dialog.SelectedColumns, dialog.SelectedRows));

				// Grown by its keys to 2 columns and 3 rows.
				Click(bar.ButtonMultiplePageDialog);
				// HandleKey is private. Invoking it sends keys straight to the dialog, with no
				// focus or xdotool needed.
				MethodInfo key = dialog.GetType().GetMethod("HandleKey", BindingFlags.Instance | BindingFlags.NonPublic);
				foreach(Keys k in new Keys[] { Keys.Right, Keys.Right, Keys.Down, Keys.Down, Keys.Enter })
					key.Invoke(dialog, new object[] { k });
				// After Enter, the toggle button is no longer pushed.
				Assert.False(bar.ButtonMultiplePageDialog.Pushed);
				Size view = form.PrintControl.Controls[0].ClientSize;
				// The page size is converted from document units to pixels, so it can be compared
				// with the view after scaling by the zoom.
				SizeF page = GraphicsUnitConverter.Convert(ps.PageSettings.PageRect.Size, GraphicsUnit.Document, GraphicsUnit.Pixel);
				// Two columns by three rows fit in the view at this zoom, while a fourth row or a
				// third column would not, so the zoom fits this grid.
				Assert.True(3 * page.Height * form.PrintControl.Zoom < view.Height && 2 * page.Width * form.PrintControl.Zoom < view.Width);
				Assert.True(4 * page.Height * form.PrintControl.Zoom > view.Height || 3 * page.Width * form.PrintControl.Zoom > view.Width);

				Click(bar.ButtonHandTool);
				Assert.True(form.PrintControl.HandTool);
				// Choosing the magnifier turns auto zoom on and turns the hand tool off, both in
				// the control and on its button.
				Click(bar.ButtonMagnifier);
				Assert.True(form.PrintControl.AutoZoom);
				Assert.False(form.PrintControl.HandTool || bar.ButtonHandTool.Pushed);

				// The Color dialog is accepted as it opens, and the page background then differs
				// from white.
				WhenShown("Color", null);
				Click(bar.ButtonBackground);
				Assert.NotEqual(Color.White, ps.Graph.PageBackColor);

				// Page Setup selects the paper in use (Letter) as the printer names it.
				string paper = null;
				// This uses its own timer rather than WhenShown, because the combo box texts must
				// be read before Cancel is pressed.
				Timer timer = new Timer { Interval = 200 };
				timer.Tick += delegate {
					Form setup = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.Text == "Page Setup");
					if(setup == null) return;
					timer.Dispose();
					// Joins the texts of all combo boxes in the dialog's group boxes. The
					// assertion expects them to add up to the paper name alone.
					paper = string.Concat(setup.Controls.OfType<GroupBox>().SelectMany(g => g.Controls.OfType<ComboBox>()).Select(c => c.Text));
					setup.Controls.OfType<Button>().First(b => b.Text == "Cancel").PerformClick();
				};
				timer.Start();
				Click(bar.ButtonPageSetup);
				Assert.Equal("US Letter", paper);
			});
		}

		[Fact]
		public void KeysReachThePreviewThroughItsMessageFilter() {
			Show(new Printable(), (form, ps, link) => {
				// windowfocus --sync waits until the preview has keyboard focus, so both Page Down
				// presses reach it and move from page 0 to page 2.
				Xdotool("windowfocus --sync " + form.Handle + " key Next Next").WaitForExit();
				Assert.True(Sta.Pump(() => form.SelectedPageIndex == 2, 3000));
				Xdotool("key Home").WaitForExit();
				Assert.True(Sta.Pump(() => form.SelectedPageIndex == 0, 3000));
				// End goes to the last page and keypad plus zooms from 100% to 150%, so the status
				// then reads page 3.
				Xdotool("key End KP_Add").WaitForExit();
				Assert.True(Sta.Pump(() => form.PrintControl.Zoom == 1.5f, 3000));
				Assert.Equal("Current Page No: 3", Status(form, 0));
			});
		}

		[Fact]
		public void SaveAsWritesEachFormatAndSendMailAttachesTheSavedFile() {
			// 60 rows give 60 lines in the text exports and two pages in the PDF.
			Show(new Printable { Rows = 60 }, (form, ps, link) => {
				// Save As through the toolbar and its dialog; the other formats as its menu hands them on.
				string pdf = Temp("doc.pdf"), txt = Temp("doc.txt"), csv = Temp("doc.csv"), mht = Temp("doc.mht"), xls = Temp("doc.xls"), rtf = Temp("doc.rtf"), bmp = Temp("doc.bmp");
				// Item 2 of the save menu writes the text file read below, and item 1 writes the
				// HTML file.
				SaveAs(form.PrintPreviewBar.ButtonSaveFileDialog, 2, txt);
				string htm = Temp("doc.html");
				SaveAs(form.PrintPreviewBar.ButtonSaveFileDialog, 1, htm);
				// The last row's text between tags shows that every row reached the HTML.
				Assert.Contains(">Row 60<", File.ReadAllText(htm));
				ps.ExportToPdf(pdf);
				// The text export uses the culture's list separator, and the file is read back
				// below as CSV.
				ps.ExportToText(csv, System.Globalization.CultureInfo.CurrentCulture.TextInfo.ListSeparator, true);
				ps.ExportToMht(mht, "Auto");
				ps.ExportToXls(xls, true);
				ps.ExportToRtf(rtf);
				ps.ExportToImage(bmp, System.Drawing.Imaging.ImageFormat.Bmp);

				Assert.Equal(2, PdfReader.Open(pdf, PdfDocumentOpenMode.Import).PageCount);
				string[] lines = File.ReadAllLines(txt);
				Assert.Equal(60, lines.Length);
				// The text export writes one line per row, with a tab between the two cells.
				Assert.Equal("Row 1\t1", lines[0]);
				string sep = System.Globalization.CultureInfo.CurrentCulture.TextInfo.ListSeparator;
				Assert.Equal("Row 60" + sep + "60", File.ReadAllLines(csv)[59]);
				string archive = File.ReadAllText(mht);
				Assert.Contains("multipart/related", archive);
				// In the MHT archive, blank lines split headers from bodies. The third piece is
				// taken as the base64 HTML body and decoded to look for the last row.
				string html = archive.Split(new string[] { "\r\n\r\n" }, StringSplitOptions.None)[2];
				Assert.Contains(">Row 60<", Encoding.UTF8.GetString(Convert.FromBase64String(html)));
				using(FileStream stream = File.OpenRead(xls)) {
					HSSFWorkbook book = new HSSFWorkbook(stream);
					// Row index 1 is the second printed row, so its cells hold the text "Row 2"
					// and the number 2.
					Assert.Equal("Row 2", book.GetSheetAt(0).GetRow(1).GetCell(0).StringCellValue);
					Assert.Equal(2, book.GetSheetAt(0).GetRow(1).GetCell(1).NumericCellValue);
				}
				// In RTF the row's two cells are separated by \tab and the row ends with \par.
				Assert.Contains(@"Row 1\tab 1\par", File.ReadAllText(rtf));
				using(Image image = Image.FromFile(bmp))
					Assert.True(image.Height > image.Width);
				// A PNG written over the larger BMP keeps nothing of it.
				long bmpLength = new FileInfo(bmp).Length;
				ps.ExportToImage(bmp, System.Drawing.Imaging.ImageFormat.Png);
				Assert.True(new FileInfo(bmp).Length < bmpLength);

				string log = Temp("mapi.log"), sent = Temp("sent.txt");
				// The send is checked through the file named by MAPI_LOG, which is expected to
				// record the attachment's path and name.
				Environment.SetEnvironmentVariable("MAPI_LOG", log);
				// Send uses the same Save As dialog: item 2 saves sent.txt and passes it on as an
				// attachment.
				SaveAs(form.PrintPreviewBar.ButtonSendFileDialog, 2, sent);
				string mail = File.ReadAllText(log);
				Assert.Contains("attachment: " + sent + " (sent.txt,", mail);
				// Cancelled, the save dialog leaves no file to send.
				WhenShown("Save As", null, true);
				form.PrintPreviewBar.ButtonSendFileDialog.DropDownMenu.MenuItems[2].PerformClick();
				// The log is unchanged, so nothing was sent.
				Assert.Equal(mail, File.ReadAllText(log));
			});
		}

		[Fact]
		public void PrintingReachesThePrinterAndCustomizeRebuildsTheDocument() {
			Printable printable = new Printable();
			Show(printable, (form, ps, link) => {
				// The test counts the files in the PDF folder under the Personal folder before
				// printing and expects two more afterwards.
				string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "PDF");
				int printed = Directory.Exists(folder) ? Directory.GetFiles(folder).Length : 0;
				// Print Direct is clicked with no dialog armed, and Print then shows the Print
				// dialog, which is answered with OK.
				Click(form.PrintPreviewBar.ButtonPrintDirect);
				WhenShown("Print", null);
				Click(form.PrintPreviewBar.ButtonPrint);
				Assert.True(Sta.Pump(() => Directory.Exists(folder) && Directory.GetFiles(folder).Length == printed + 2, 20000));
				// The newest file is retried until it opens with three pages, since it may still
				// be being written when it first appears.
				string last = Directory.GetFiles(folder).OrderBy(File.GetLastWriteTime).Last();
				Assert.True(Sta.Pump(() => { try { return PdfReader.Open(last, PdfDocumentOpenMode.Import).PageCount == 3; } catch(Exception) { return false; } }, 10000));

				// Customize shows the printable's editor; Apply rebuilds with its value, OK closes.
				link.CreateDocument();
				Assert.True(form.PrintPreviewBar.ButtonCustomize.Visible);
				Timer timer = new Timer { Interval = 200 };
				timer.Tick += delegate {
					Form editor = Application.OpenForms.OfType<ComponentEditorForm>().FirstOrDefault();
					if(editor == null) return;
					timer.Stop();
					// Through its ValueChanged handler, the editor sets Printable.Rows to 300
					// before Apply rebuilds the document.
					printable.RowsEditor.Value = 300;
					Button[] buttons = editor.Controls.OfType<Panel>().Single().Controls.OfType<Button>().ToArray();
					buttons.Single(b => b.Text == "Apply").PerformClick();
					buttons.Single(b => b.Text == "OK").PerformClick();
				};
				timer.Start();
				Click(form.PrintPreviewBar.ButtonCustomize);
				// 300 rows of 20 pixels, 6000 pixels in all, fill seven pages.
				Assert.Equal(7, ps.Document.PageCount);
				Assert.Equal("Total Page No: 7", Status(form, 1));
			});
		}

		[Fact]
		public void TheLocalizerGivesTheResourceTextsOrTheBuiltInOnesAndTellsTheChange() {
			// With no localizer set, Active is the resource-based one.
			Assert.IsType<PreviewResLocalizer>(PreviewLocalizer.Active);
			Assert.Equal("Total Page No:", PreviewLocalizer.GetString(PreviewStringId.SB_TotalPageNo));
			object sender = null;
			EventHandler changed = (s, e) => sender = s;
			PreviewLocalizer.ActiveChanged += changed;
			try {
				PreviewLocalizer english = new PreviewLocalizer();
				// Setting Active raises ActiveChanged with the new localizer as the sender.
				PreviewLocalizer.Active = english;
				Assert.Same(english, sender);
				Assert.Equal("Print Direct", PreviewLocalizer.GetString(PreviewStringId.TB_PrintDirectBtn_ToolTip));
				// Setting null puts a resource-based localizer back and raises the event again.
				PreviewLocalizer.Active = null;
				Assert.IsType<PreviewResLocalizer>(sender);
			} finally {
				// Unhooking in finally keeps the static event from holding this handler into later
				// tests.
				PreviewLocalizer.ActiveChanged -= changed;
			}
		}
	}
}
