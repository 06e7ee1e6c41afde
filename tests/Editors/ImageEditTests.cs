/*
 * Checks the image editor's popup, which shows the picture, can be resized by its grip and commits
 * changes only through its close button. A subclass overrides popup creation to keep the form
 * instance, and a subclass of the popup form exposes a drag made of down, one move and up. The
 * test follows the size and the image through a cancel and a later reopen.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.SolriNex.Controls.XtraEditors;
using DevExpress.SolriNex.Controls.XtraEditors.Popup;
using Xunit;

namespace Tests.Editors {
	public class ImageEditTests {
		class GripForm : ImagePopupForm {
			public GripForm(ImageEdit edit) : base(edit) { }
			public void Drag(Point from, Point to) {
				OnMouseDown(new MouseEventArgs(MouseButtons.Left, 1, from.X, from.Y, 0));
				OnMouseMove(new MouseEventArgs(MouseButtons.Left, 0, to.X, to.Y, 0));
				OnMouseUp(new MouseEventArgs(MouseButtons.Left, 1, to.X, to.Y, 0));
			}
		}
		class GripImageEdit : ImageEdit {
			public GripForm Popup;
			/// <summary>
			/// Stores each created form so the test can reach the popup without searching the open
			/// windows.
			/// </summary>
			protected override PopupBaseForm CreatePopupForm() { return Popup = new GripForm(this); }
		}

		[Fact]
		public void BoxNamesThePicturePopupShowsItSizesByTheGripAndEscapeKeepsIt() {
			Sta.Run(() => {
				GripImageEdit edit = new GripImageEdit();
				using(Form form = Window.Show(edit)) {
					Bitmap image = new Bitmap(150, 120);
					edit.Image = image;
					// The editor text is a placeholder caption, "(Picture)" with an image and
					// "(Empty)" without one, not image data.
					Assert.Equal("(Picture)", edit.Text);
					edit.ShowPopup();
					GripForm popup = edit.Popup;
					Assert.True(popup.Visible);
					Assert.Same(image, popup.Picture.Image);
					Size size = popup.Size;
					// Aims 3 pixels inside the grip rectangle; dragging by 40 to the right and 30
					// down should grow the popup by exactly that much.
					Point grip = Point.Round(new PointF(popup.ViewInfo.SizeGripRect.X + 3, popup.ViewInfo.SizeGripRect.Y + 3));
					popup.Drag(grip, new Point(grip.X + 40, grip.Y + 30));
					Assert.Equal(new Size(size.Width + 40, size.Height + 30), popup.Size);

					// Clearing the picture and then cancelling keeps the original image, and the
					// reopened popup keeps the enlarged size.
					popup.Picture.EditValue = null;
					edit.ClosePopup(DevExpress.SolriNex.Controls.XtraEditors.Controls.PopupCloseMode.Cancel);
					Assert.Same(image, edit.Image);
					edit.ShowPopup();
					Assert.Equal(new Size(size.Width + 40, size.Height + 30), popup.Size);
					// The same clearing committed through the close button empties the value.
					popup.Picture.EditValue = null;
					popup.CloseButton.PerformClick();
					Assert.False(edit.IsPopupOpen);
					Assert.Null(edit.EditValue);
					Assert.Equal("(Empty)", edit.Text);
				}
			});
		}
	}
}
