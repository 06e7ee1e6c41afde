/*
 * Round-trips images through ByteImageConverter: a 7×5 PNG built in memory by PngBytes is turned
 * into bytes and decoded back, a 78-byte header in front of the image data is skipped, and bytes
 * that decode to nothing give null. The object overload of ToByteArray passes a byte array through
 * as the same instance and gives null for anything else, including null.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using DevExpress.SolriNex.Controls.XtraEditors.Controls;
using Xunit;

namespace Tests.EditorUtilities {
	public class ByteImageConverterTests {
		static byte[] PngBytes() {
			using(Bitmap bmp = new Bitmap(7, 5))
			using(MemoryStream ms = new MemoryStream()) {
				bmp.Save(ms, ImageFormat.Png);
				return ms.ToArray();
			}
		}

		[Fact]
		public void ImageGoesToBytesAndBack() {
			using(Image png = Image.FromStream(new MemoryStream(PngBytes()))) {
				byte[] bytes = ByteImageConverter.ToByteArray(png, ImageFormat.Jpeg);
				Image back = ByteImageConverter.FromByteArray(bytes);
				Assert.Equal(new Size(7, 5), back.Size);
				// Though Jpeg is asked for, the decoded image still reports PNG as its raw format.
				Assert.Equal(ImageFormat.Png, back.RawFormat);
			}
			Assert.Null(ByteImageConverter.ToByteArray(null, ImageFormat.Jpeg));
			Assert.Null(ByteImageConverter.FromByteArray(null));
		}

		[Fact]
		public void OleHeaderIsSkippedAndUndecodableBytesGiveNull() {
			byte[] png = PngBytes();
			byte[] ole = new byte[78 + png.Length];
			ole[0] = 21;
			ole[1] = 28;
			png.CopyTo(ole, 78);
			Assert.Equal(new Size(7, 5), ByteImageConverter.FromByteArray(ole).Size);
			Assert.Null(ByteImageConverter.FromByteArray(new byte[] { 1, 2, 3, 4 }));
		}

		[Fact]
		public void OnlyByteArraysPassAsStoredValues() {
			byte[] bytes = { 1, 2 };
			Assert.Same(bytes, ByteImageConverter.ToByteArray((object)bytes));
			Assert.Null(ByteImageConverter.ToByteArray((object)"not bytes"));
			Assert.Null(ByteImageConverter.ToByteArray((object)null));
		}
	}
}
