/*
 * Exercises EditorButton: which property sets raise Changed, how the caption falls back to the
 * button kind's name, what Assign copies and Reset restores, and how an assigned image is stored.
 * CountChanges subscribes a counter to Changed before running the change, so only events raised by
 * that change are counted.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using DevExpress.SolriNex.Controls.Utils;
using DevExpress.SolriNex.Controls.Utils.Design;
using DevExpress.SolriNex.Controls.XtraEditors.Controls;
using Xunit;

namespace Tests.EditorUtilities {
	public class EditorButtonTests {
		static int CountChanges(EditorButton button, System.Action change) {
			int changes = 0;
			button.Changed += delegate { changes++; };
			change();
			return changes;
		}

		[Fact]
		public void ChangedIsRaisedOnlyForRealChanges() {
			EditorButton button = new EditorButton(ButtonPredefines.Glyph);
			button.Shortcut = new KeyShortcut(Keys.F4);
			// The two changes are the first Caption set and the Style back colour; the repeated
			// caption, the equal shortcut and the Tag add none.
			Assert.Equal(2, CountChanges(button, delegate {
				button.Caption = "Go";
				button.Caption = "Go";
				// A shortcut with the same key is no change, nor is the Tag.
				button.Shortcut = new KeyShortcut(Keys.F4);
				button.Tag = 1;
				button.Style.BackColor = Color.Red;
			}));
		}

		[Fact]
		public void CaptionFallsBackToTheKindName() {
			EditorButton button = new EditorButton(ButtonPredefines.Glyph);
			button.Caption = null;
			Assert.Equal("", button.Caption);
			// The property gives an empty string for null, while ICaptionSupport falls back to the
			// kind's name.
			Assert.Equal("Glyph", ((ICaptionSupport)button).Caption);
			button.Caption = "Open";
			Assert.Equal("Open", ((ICaptionSupport)button).Caption);
		}

		[Fact]
		public void AssignCopiesAndResetRestoresDefaultsButTag() {
			EditorButton source = new EditorButton(ButtonPredefines.Glyph, "Go", 30, false, true, true, HorzAlignment.Far, null, new KeyShortcut(Keys.F2), null, "tip", "tag");
			EditorButton target = new EditorButton();
			target.Assign(source);
			Assert.Equal("Go", target.Caption);
			Assert.Equal(Keys.F2, target.Shortcut.Key);
			Assert.NotSame(source.Shortcut, target.Shortcut);

			// Reset raises Changed once, not once per restored property, and leaves Tag as it was.
			Assert.Equal(1, CountChanges(target, target.Reset));
			Assert.Equal(ButtonPredefines.Ellipsis, target.Kind);
			Assert.False(target.Shortcut.IsExist);
			Assert.True(target.Enabled);
			Assert.Equal("tag", target.Tag);
		}

		[Fact]
		public void ImageIsStoredWithItsBottomLeftColourTransparent() {
			Bitmap glyph = new Bitmap(4, 4, PixelFormat.Format24bppRgb);
			glyph.SetPixel(0, 3, Color.Magenta);
			glyph.SetPixel(2, 1, Color.Blue);
			// The bottom-left pixel (0,3) is magenta, so the other magenta pixel (3,3) turns fully
			// transparent while blue stays as it was.
			glyph.SetPixel(3, 3, Color.Magenta);
			EditorButton button = new EditorButton();
			button.Image = glyph;
			Bitmap stored = (Bitmap)button.Image;
			Assert.Equal(0, stored.GetPixel(3, 3).A);
			Assert.Equal(Color.Blue.ToArgb(), stored.GetPixel(2, 1).ToArgb());
		}
	}
}
