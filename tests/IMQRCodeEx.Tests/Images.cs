/*
 * Helper methods for the barcode tests. TempDir makes a unique folder. Code writes text as a
 * barcode PNG using ZXing directly, and DecodeFile reads a saved image back. Test inputs and
 * checks therefore never go through the code under test.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using ZXing;
using ZXing.Common;

namespace IMQRCodeEx.Tests {
	// Test input written with ZXing directly, and a decoder to read output back.
	static class Images {
		public static string TempDir() {
			string dir = Path.Combine(Path.GetTempPath(), "imqr-tests-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			return dir;
		}

		public static string Code(string dir, string name, BarcodeFormat format, string text) {
			// The images are 300 by 150 pixels, whatever the format.
			BarcodeWriter writer = new BarcodeWriter { Format = format, Options = new EncodingOptions { Width = 300, Height = 150 } };
			string path = Path.Combine(dir, name);
			using (Bitmap bmp = writer.Write(text)) {
				bmp.Save(path, ImageFormat.Png);
			}
			return path;
		}

		public static string DecodeFile(string path) {
			using (Bitmap bmp = (Bitmap)Image.FromFile(path)) {
				BarcodeReader reader = new BarcodeReader();
				// TryHarder makes the reader search longer, so labels with text or captions around
				// the code still decode.
				reader.Options.TryHarder = true;
				Result res = reader.Decode(bmp);
				return res == null ? null : res.Text;
			}
		}
	}
}
