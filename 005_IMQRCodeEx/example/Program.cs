/*
 * Runs the QR wrapper end to end: writes a QR and a CODE_128 label into the output directory,
 * reloads each and searches it, checks how much text fits on an A4 sheet, prints two pages and
 * searches the printed PDF. It exits with 2 when no output directory is given, 1 when no PDF turns
 * up and 0 otherwise.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using IMQRCodeEx;

namespace IMQRCodeExExample {
	/// <summary>
	/// Runs each job of the library as a COM client would: mono IMQRCodeExExample.exe outdir [pdf]
	/// (pdf: a PDF to load instead of the one the default printer writes to $HOME/PDF).
	/// </summary>
	class Program {
		static int Main(string[] args) {
			if (args.Length < 1) {
				Console.WriteLine("usage: IMQRCodeExExample.exe outdir [pdf]");
				return 2;
			}
			string outdir = args[0];
			Directory.CreateDirectory(outdir);
			IQRFinderExWrapper qr = new QRFinderExWrapper();

			string label = Path.Combine(outdir, "label.png");
			// 2048 is QR_CODE and 4 the H error correction in the QRFinder table; the caption line
			// is drawn but not encoded.
			Console.WriteLine("createBarCode QR -> " + label + ": " + qr.createBarCode(label, "IMQR-000042", 300, 300, 2048, true, 4, "Invoice 42"));
			qr.Load(label);
			Console.WriteLine("IsCode(\"IMQR-000042\"): " + qr.IsCode("IMQR-000042"));
			Console.WriteLine("IsCode(\"other\"): " + qr.IsCode("other"));
			uint idx = 0;
			// Case-insensitive prefix search; idx gets the digits after the prefix, 42 for
			// IMQR-000042.
			Console.WriteLine("ContainsCode(\"imqr-\", QR, nocase): " + qr.ContainsCode("imqr-", 2048, true, ref idx) + ", index " + idx);

			string label128 = Path.Combine(outdir, "label128.png");
			// 16 is CODE_128; height comes before width, so the image is 400 pixels wide and 150
			// high.
			Console.WriteLine("createBarCode CODE_128 -> " + label128 + ": " + qr.createBarCode(label128, "IMQR-000043", 150, 400, 16, true));
			qr.Load(label128);
			Console.WriteLine("ContainsCode(\"imqr-\", CODE_128, nocase): " + qr.ContainsCode("imqr-", 16, true, ref idx) + ", index " + idx);

			// A4, 10 mm margins, 3 labels across and 8 down
			int n = 100;
			// Checks the prefix plus the largest counter of a page: 100 + 8 * 3 - 1 = 123, so
			// IMQR-123; n is not changed.
			Console.WriteLine("CheckTextLengthInBarCode(\"IMQR-\", from 100): " + qr.CheckTextLengthInBarCode(210, 297, 10, 10, 10, 10, 8, 3, "IMQR-", ref n, 2048, true, 4, ""));
			// Set one second back so a PDF whose timestamp lands just before this call still
			// counts as new.
			DateTime before = DateTime.Now.AddSeconds(-1);
			// On success n becomes 100 + 2 pages * 24 labels = 148.
			bool printed = qr.PrintBarCode(210, 297, 10, 10, 10, 10, 8, 3, "IMQR-", ref n, 2048, true, 2, 4, "");
			Console.WriteLine("PrintBarCode 2 pages from 100: " + printed + ", next counter " + n + ", PrintErrorMsg \"" + qr.PrintErrorMsg + "\"");

			string pdf = args.Length > 1 ? args[1] : WaitForPdf(before);
			if (pdf == null) {
				Console.WriteLine("no printed PDF found in " + PdfFolder());
				return 1;
			}
			qr.Load(pdf);
			idx = 0;
			Console.WriteLine("Load " + pdf + "; ContainsCode(\"IMQR-\", QR, nocase): " + qr.ContainsCode("IMQR-", 2048, true, ref idx) + ", index " + idx);

			qr.Dispose();
			qr.Unload();
			Console.WriteLine("IsCode after Dispose/Unload: " + qr.IsCode("IMQR-000042"));
			return 0;
		}

		static string PdfFolder() {
			// With HOME unset this is the relative folder PDF.
			return Path.Combine(Environment.GetEnvironmentVariable("HOME") ?? "", "PDF");
		}

		// The newest PDF the CUPS PDF printer wrote after 'after', once its size stops changing.
		static string WaitForPdf(DateTime after) {
			// Polls in 500 ms steps for at least 30 seconds; a file is accepted once two readings
			// half a second apart give the same non-zero size.
			for (int i = 0; i < 60; i++) {
				Thread.Sleep(500);
				if (!Directory.Exists(PdfFolder())) {
					continue;
				}
				FileInfo newest = new DirectoryInfo(PdfFolder()).GetFiles("*.pdf")
					.Where(f => f.LastWriteTime >= after)
					.OrderByDescending(f => f.LastWriteTime).FirstOrDefault();
				if (newest != null && newest.Length > 0) {
					long size = newest.Length;
					Thread.Sleep(500);
					newest.Refresh();
					if (newest.Length == size) {
						return newest.FullName;
					}
				}
			}
			return null;
		}
	}
}
