/*
 * Checks the picture editor's value forms, its context menu actions and how it draws the image by
 * size mode. A PictureMenu subclass calls the protected click handlers with a null sender, which
 * lets the tests paste, cut and delete without showing the menu. A recording menu manager captures
 * the menu that a right click would show. Solid red bitmaps make store modes and drawn pixels easy
 * to check.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using DevExpress.SolriNex.Controls.Utils.Menu;
using DevExpress.SolriNex.Controls.XtraEditors;
using DevExpress.SolriNex.Controls.XtraEditors.Controls;
using Xunit;

namespace Tests.Editors {
	public class PictureEditTests {
		class MouseEdit : PictureEdit {
			public void RightClick(int x, int y) {
				OnMouseDown(new MouseEventArgs(MouseButtons.Right, 1, x, y, 0));
				OnMouseUp(new MouseEventArgs(MouseButtons.Right, 1, x, y, 0));
			}
		}
		/// <summary>
		/// Keeps the menu that would be shown instead of displaying it, so the test can check
		/// whether one was shown and how many items it has.
		/// </summary>
		class Recorder : IDXMenuManager {
			public DXPopupMenu Shown;
			public void ShowPopupMenu(DXPopupMenu menu, Control control, Point pt) { Shown = menu; }
		}
		class Menu : PictureMenu {
			public Menu(IPictureMenu edit) : base(edit) { }
			public void Delete() { OnClickedDelete(null, EventArgs.Empty); }
			public void Cut() { OnClickedCut(null, EventArgs.Empty); }
			public void Paste() { OnClickedPaste(null, EventArgs.Empty); }
			/// <summary>
			/// Pastes the given image directly instead of reading the clipboard.
			/// </summary>
			public void Paste(Image im) { PasteImage(im); }
		}
		static Bitmap Red(int w, int h) {
			Bitmap b = new Bitmap(w, h);
			using(Graphics g = Graphics.FromImage(b)) g.Clear(Color.Red);
			return b;
		}

		[Fact]
		public void BytesShowAsImageAndPasteKeepsTheStoreMode() {
			Sta.Run(() => {
				using(PictureEdit p = new PictureEdit()) {
					// PNG bytes set as EditValue decode to the original 6x4 image.
					p.EditValue = ByteImageConverter.ToByteArray(Red(6, 4), ImageFormat.Png);
					Assert.Equal(new Size(6, 4), p.Image.Size);
					Menu menu = new Menu(p);
					// A paste keeps the current value form: bytes under the default store mode and
					// a Bitmap under Image mode. Delete sets null.
					menu.Paste(Red(3, 3));
					Assert.IsType<byte[]>(p.EditValue);
					p.Properties.PictureStoreMode = PictureStoreMode.Image;
					menu.Paste(Red(3, 3));
					Assert.IsType<Bitmap>(p.EditValue);
					menu.Delete();
					Assert.Null(p.EditValue);
				}
			});
		}

		[Fact]
		public void CutMovesThePictureThroughTheClipboard() {
			Sta.Run(() => {
				using(PictureEdit a = new PictureEdit())
				using(PictureEdit b = new PictureEdit()) {
					a.Image = Red(5, 5);
					// Cut clears the first editor and passes the picture through the system
					// clipboard, from which the second editor pastes the 5x5 image.
					new Menu(a).Cut();
					Assert.Null(a.EditValue);
					b.Properties.PictureStoreMode = PictureStoreMode.Image;
					new Menu(b).Paste();
					Assert.Equal(new Size(5, 5), b.Image.Size);
				}
			});
		}

		[Fact]
		public void RightClickShowsTheMenuUnlessReadOnlyOrHidden() {
			Sta.Run(() => {
				using(MouseEdit p = new MouseEdit()) {
					Recorder r = new Recorder();
					p.MenuManager = r;
					p.SetBounds(0, 0, 50, 50);
					// No menu appears while ReadOnly is set or ShowMenu is off; otherwise a
					// PictureMenu with six items is expected.
					p.Properties.ReadOnly = true;
					p.RightClick(10, 10);
					Assert.Null(r.Shown);
					p.Properties.ReadOnly = false;
					p.Properties.ShowMenu = false;
					p.RightClick(10, 10);
					Assert.Null(r.Shown);
					p.Properties.ShowMenu = true;
					p.RightClick(10, 10);
					Assert.IsAssignableFrom<PictureMenu>(r.Shown);
					Assert.Equal(6, r.Shown.Items.Count);
				}
			});
		}

		[Fact]
		public void ClipAlignsTheImageAndStretchFillsTheBox() {
			Sta.Run(() => {
				using(PictureEdit p = new PictureEdit()) {
					// No border, no focus frame and a white background keep the box's pixels to
					// the image and the background alone.
					p.BorderStyle = BorderStyles.NoBorder;
					p.Properties.AllowFocused = false;
					p.Properties.Appearance.BackColor = Color.White;
					p.SetBounds(0, 0, 40, 40);
					p.Image = Red(10, 10);
					// Clip with BottomRight puts the 10x10 image at 30..39 on both axes in the
					// 40x40 box, so (35,35) is red and (5,5) and (20,20) stay white.
					p.Properties.SizeMode = PictureSizeMode.Clip;
					p.Properties.PictureAlignment = ContentAlignment.BottomRight;
					using(Bitmap shot = new Bitmap(40, 40)) {
						p.DrawToBitmap(shot, new Rectangle(0, 0, 40, 40));
						Assert.Equal(Color.Red.ToArgb(), shot.GetPixel(35, 35).ToArgb());
						Assert.Equal(Color.White.ToArgb(), shot.GetPixel(5, 5).ToArgb());
						Assert.Equal(Color.White.ToArgb(), shot.GetPixel(20, 20).ToArgb());
					}
					// Stretch scales the image over the whole box, so (5,5) turns red.
					p.Properties.SizeMode = PictureSizeMode.Stretch;
					using(Bitmap shot = new Bitmap(40, 40)) {
						p.DrawToBitmap(shot, new Rectangle(0, 0, 40, 40));
						Assert.Equal(Color.Red.ToArgb(), shot.GetPixel(5, 5).ToArgb());
					}
				}
			});
		}
	}
}
