/*
 * Tests the finder wrapper end to end. It loads images from files and from bytes, matches codes
 * exactly or by prefix, writes label images, measures how much text fits a label, and releases
 * images. Input images come from Images.Code, and outputs are checked by decoding them with ZXing
 * or by scanning their pixels. xUnit builds a new class instance for each test, so each test gets
 * its own folder in _dir.
 */
using System.Drawing;
using System.IO;
using Xunit;
using ZXing;

namespace IMQRCodeEx.Tests {
	public class JobTests {
		private readonly string _dir = Images.TempDir();

		[Fact]
		public void J1_J2_LoadImageThenIsCode() {
			string png = Images.Code(_dir, "qr.png", BarcodeFormat.QR_CODE, "IMQR-000042");
			IQRFinderExWrapper qr = new QRFinderExWrapper();
			qr.Load(png);
			Assert.True(qr.IsCode("IMQR-000042"));
			// IsCode needs the whole text: a prefix of it is false.
			Assert.False(qr.IsCode("IMQR-00004"));
		}

		[Fact]
		public void J1_LoadFromByte() {
			string png = Images.Code(_dir, "qr.png", BarcodeFormat.QR_CODE, "IMQR-7");
			QRFinderEx finder = new QRFinderEx("");
			finder.LoadFromByte(File.ReadAllBytes(png));
			Assert.True(finder.IsCode("IMQR-7"));
		}

		// The counter after the searched text comes back by ref; idx starts at 5.
		[Theory]
		[InlineData(BarcodeFormat.QR_CODE, "IMQR-000042", "imqr-", true, true, 42u)]
		[InlineData(BarcodeFormat.QR_CODE, "IMQR-000042", "imqr-", false, false, 5u)]
		[InlineData(BarcodeFormat.CODE_128, "IMQR-000043", "IMQR-", false, true, 43u)]
		[InlineData(BarcodeFormat.CODE_128, "Lot A-17 box", "a-", true, true, 17u)]
		[InlineData(BarcodeFormat.CODE_128, "IMQR-", "IMQR-", false, true, 5u)]
		[InlineData(BarcodeFormat.CODE_128, "IMQR-000043", "XYZ-", true, false, 5u)]
		public void J2_ContainsCode(BarcodeFormat format, string encoded, string search, bool noCase, bool found, uint idx) {
			// The number that follows the search text is read up to the first non-digit.
			// "IMQR-000042" gives 42, and "Lot A-17 box" with "a-" and noCase gives 17. When
			// nothing is found, or no digits follow the search text, index keeps its 5. The type
			// is the ZXing BarcodeFormat value cast to int.
			IQRFinderExWrapper qr = new QRFinderExWrapper();
			qr.Load(Images.Code(_dir, "code.png", format, encoded));
			uint index = 5;
			Assert.Equal(found, qr.ContainsCode(search, (int)format, noCase, ref index));
			Assert.Equal(idx, index);
		}

		[Fact]
		public void J2_ContainsCode_OtherTypeNotFound() {
			IQRFinderExWrapper qr = new QRFinderExWrapper();
			qr.Load(Images.Code(_dir, "code.png", BarcodeFormat.CODE_128, "IMQR-000043"));
			uint index = 5;
			// The text matches, but the image holds a CODE_128 code, so a search restricted to the
			// QR type is expected to fail.
			Assert.False(qr.ContainsCode("IMQR-", (int)BarcodeFormat.QR_CODE, true, ref index));
		}

		[Theory]
		[InlineData(2048, "label.png")]
		[InlineData(16, "label.jpg")]
		[InlineData(32, "label.bmp")]
		public void J3_CreateBarCode_Decodes(int type, string name) {
			string file = Path.Combine(_dir, name);
			IQRFinderExWrapper qr = new QRFinderExWrapper();
			// Each type and file extension pair must yield a file that ZXing decodes back to the
			// encoded text.
			Assert.True(qr.createBarCode(file, "IMQR-000042", 300, 300, type, true, 4, "Invoice 42"));
			Assert.Equal("IMQR-000042", Images.DecodeFile(file));
		}

		// Text and caption lines go under the code: the bottom band of a QR label is blank without them.
		[Theory]
		[InlineData(false, "", false)]
		[InlineData(true, "", true)]
		[InlineData(false, "Invoice 42", true)]
		public void J3_CreateBarCode_TextUnderCode(bool withText, string caption, bool inked) {
			string file = Path.Combine(_dir, "label.png");
			Assert.True(new QRFinderExWrapper().createBarCode(file, "IMQR-000042", 300, 300, 2048, withText, 4, caption));
			bool dark = false;
			using (Bitmap bmp = new Bitmap(file)) {
				// Scans the bottom 25 rows of the 300-pixel label for any pixel darker than half
				// brightness.
				for (int y = 275; y < 300; y++) {
					for (int x = 0; x < 300; x++) {
						dark |= bmp.GetPixel(x, y).GetBrightness() < 0.5f;
					}
				}
			}
			Assert.Equal(inked, dark);
		}

		[Fact]
		public void J3_CreateBarCode_UnwritableFileIsFalse() {
			// The folder does not exist; createBarCode is expected to return false rather than
			// throw.
			Assert.False(new QRFinderExWrapper().createBarCode(Path.Combine(_dir, "no", "such", "label.png"), "IMQR-1", 300, 300, 2048, true));
		}

		// A4, 10 mm margins, 3 x 8 labels from 100: "IMQR-123" fits; a long text only in part; a 2 mm cell holds nothing.
		[Theory]
		[InlineData(3, 300, 303, 303)]
		[InlineData(3, 1000, 1, 1002)]
		[InlineData(95, 300, 0, 0)]
		public void J5_CheckTextLengthInBarCode(int perRow, int prefixLength, int min, int max) {
			int n = 100;
			// The page is 210 by 297 with four 10 mm margins, 8 rows and perRow labels per row. In
			// the first case, 303 is the 300 A's plus the three digits of 100. Measuring must
			// leave the counter n untouched.
			int res = new QRFinderExWrapper().CheckTextLengthInBarCode(210, 297, 10, 10, 10, 10, 8, perRow, new string('A', prefixLength), ref n, 2048, true, 4, "");
			Assert.InRange(res, min, max);
			Assert.Equal(100, n);
		}

		[Fact]
		public void J6_DisposeThenUnload() {
			IQRFinderExWrapper qr = new QRFinderExWrapper();
			qr.Load(Images.Code(_dir, "qr.png", BarcodeFormat.QR_CODE, "IMQR-1"));
			// After Dispose nothing is found. Calling Unload afterwards must not throw and still
			// finds nothing.
			qr.Dispose();
			Assert.False(qr.IsCode("IMQR-1"));
			qr.Unload();
			Assert.False(qr.IsCode("IMQR-1"));
		}

		// Nothing loaded, or only a load that failed: no code is found.
		[Theory]
		[InlineData(null)]
		[InlineData("missing.png")]
		public void NothingLoaded_FindsNothing(string file) {
			IQRFinderExWrapper qr = new QRFinderExWrapper();
			if (file != null) {
				qr.Load(Path.Combine(_dir, file));
			}
			uint index = 5;
			Assert.False(qr.IsCode("IMQR-1"));
			Assert.False(qr.ContainsCode("IMQR-", 2048, true, ref index));
			// A failed search leaves the ref counter as it was.
			Assert.Equal(5u, index);
		}

		// A failed load after a good one must not leave the previous image in place.
		[Theory]
		[InlineData("missing.png", "")]
		[InlineData("missing.pdf", "")]
		[InlineData("notimage.png", "")]
		[InlineData("missing.pdf", "pdf")]
		public void FailedLoadAfterGoodOne_ForgetsPreviousImage(string file, string ext) {
			string png = Images.Code(_dir, "qr.png", BarcodeFormat.QR_CODE, "IMQR-000042");
			// A file that exists but holds text, so this load fails while decoding rather than for
			// want of a file.
			File.WriteAllText(Path.Combine(_dir, "notimage.png"), "not an image");
			IQRFinderExWrapper qr = new QRFinderExWrapper();
			qr.Load(png);
			Assert.True(qr.IsCode("IMQR-000042"));
			// The second argument is the extension, given empty or as "pdf".
			qr.Load(Path.Combine(_dir, file), ext);
			Assert.False(qr.IsCode("IMQR-000042"));
		}

		// Each later load, from a file or from bytes, releases the image it replaces.
		[Fact]
		public void LaterLoad_ReleasesPreviousImage() {
			// The constructor path is the first load; HeldImage exposes the protected _bmp so each
			// image can be checked after it is replaced.
			HeldImage finder = new HeldImage(Images.Code(_dir, "qr.png", BarcodeFormat.QR_CODE, "IMQR-1"));
			Bitmap first = finder.Image;
			finder.LoadFromByte(File.ReadAllBytes(Images.Code(_dir, "qr2.png", BarcodeFormat.QR_CODE, "IMQR-2")));
			Bitmap second = finder.Image;
			finder.Load(Path.Combine(_dir, "qr.png"));
			// A disposed System.Drawing Bitmap throws ArgumentException when a property is read.
			// That shows both earlier images were released.
			Assert.Throws<System.ArgumentException>(() => first.Width);
			Assert.Throws<System.ArgumentException>(() => second.Width);
			Assert.True(finder.IsCode("IMQR-1"));
		}

		/// <summary>
		/// Subclass kept for LaterLoad_ReleasesPreviousImage, to read the image the finder
		/// currently holds.
		/// </summary>
		class HeldImage : QRFinderEx {
			public HeldImage(string path) : base(path) {
			}
			public Bitmap Image { get { return _bmp; } }
		}
	}
}
