/*
 * PrintedSheet is an xUnit class fixture. It prints once and records the result, the next counter,
 * the error message and the PDF found in $HOME/PDF. PrinterTests share that one sheet: they check
 * the page count with pdfinfo and load the PDF back through the finder.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using Xunit;

namespace IMQRCodeEx.Tests {
	// Prints once through the CUPS PDF default printer (setup.sh): 2 A4 pages of 3 x 8 QR labels from 100.
	public class PrintedSheet {
		public readonly bool Printed;
		public readonly int Next;
		public readonly string Error;
		public readonly string Pdf;

		public PrintedSheet() {
			// One second earlier, so a PDF stamped within the same second still counts as newer.
			DateTime before = DateTime.Now.AddSeconds(-1);
			int n = 100;
			IQRFinderExWrapper qr = new QRFinderExWrapper();
			Printed = qr.PrintBarCode(210, 297, 10, 10, 10, 10, 8, 3, "IMQR-", ref n, 2048, true, 2, 4, "");
			Next = n;
			Error = qr.PrintErrorMsg;
			Pdf = WaitForPdf(Path.Combine(Environment.GetEnvironmentVariable("HOME"), "PDF"), before);
		}

		// The newest PDF written after 'after', once its size stops changing.
		static string WaitForPdf(string dir, DateTime after) {
			// Polls for about 30 seconds at most, and returns null if no finished PDF appears.
			for (int i = 0; i < 60; i++) {
				Thread.Sleep(500);
				FileInfo pdf = Directory.Exists(dir) ? new DirectoryInfo(dir).GetFiles("*.pdf").Where(f => f.LastWriteTime >= after).OrderByDescending(f => f.LastWriteTime).FirstOrDefault() : null;
				if (pdf != null && pdf.Length > 0) {
					long size = pdf.Length;
					Thread.Sleep(500);
					pdf.Refresh();
					// A size unchanged over half a second is taken as writing finished.
					if (pdf.Length == size) {
						return pdf.FullName;
					}
				}
			}
			return null;
		}
	}

	/// <summary>
	/// IClassFixture gives every test here the same PrintedSheet, so the printer is used only once.
	/// </summary>
	public class PrinterTests : IClassFixture<PrintedSheet> {
		private readonly PrintedSheet _sheet;

		public PrinterTests(PrintedSheet sheet) {
			_sheet = sheet;
		}

		[Fact]
		public void J4_PrintBarCode_TwoPagesCounterAdvanced() {
			Assert.True(_sheet.Printed);
			Assert.Equal("", _sheet.Error);
			// 100 plus 2 pages of 3 × 8 = 24 labels gives 148.
			Assert.Equal(148, _sheet.Next);
			Assert.NotNull(_sheet.Pdf);
			Process p = Process.Start(new ProcessStartInfo("pdfinfo", "\"" + _sheet.Pdf + "\"") { RedirectStandardOutput = true, UseShellExecute = false });
			string info = p.StandardOutput.ReadToEnd();
			p.WaitForExit();
			Assert.Matches(@"Pages:\s+2\n", info);
		}

		// Page 1 of the printed PDF holds the counters 100-123, also through a .VI$.TMP copy.
		[Theory]
		[InlineData(".pdf")]
		[InlineData(".VI$.TMP")]
		public void J1_J2_LoadPrintedPdf_FindsPageOneCounter(string suffix) {
			string file = Path.Combine(Images.TempDir(), "sheet" + suffix);
			File.Copy(_sheet.Pdf, file);
			IQRFinderExWrapper qr = new QRFinderExWrapper();
			qr.Load(file);
			// ContainsCode reports one counter from page 1, which holds 100 to 123. The 24 labels
			// make 124 the first counter of page 2, so "IMQR-124" must not be found.
			uint index = 0;
			Assert.True(qr.ContainsCode("IMQR-", 2048, true, ref index));
			Assert.InRange(index, 100u, 123u);
			Assert.False(qr.ContainsCode("IMQR-124", 2048, true, ref index));
		}
	}
}
