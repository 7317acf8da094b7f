using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.IO;
using ZXing;
using ZXing.Common;
using ZXing.QrCode.Internal;

namespace IMQRCode {
	/// <summary>
	/// Finds QR/barcodes in a loaded image, writes barcode images and prints label sheets.
	/// BarCodeType is the int value of ZXing.BarcodeFormat (ZXing.Net 0.16.11): QR_CODE=2048,
	/// CODE_128=16, CODE_39=4, EAN_13=128, EAN_8=64, DATA_MATRIX=32, PDF_417=1024, AZTEC=1,
	/// ITF=256, CODABAR=2. QR error correction 1..4 = L, M, Q, H.
	/// </summary>
	public class QRFinder {
		// Smallest printed module (bar / square) taken as readable, in mm.
		private const double MinModuleMm = 0.25;
		// Resolution a label cell is rendered at before it is drawn on the page.
		private const double PrintDpi = 300.0;

		protected Bitmap _bmp;
		protected string _strFileName;

		private string _strPrintErrorMsg = "";
		public string PrintErrorMsg { get { return _strPrintErrorMsg; } set { _strPrintErrorMsg = value; } }

		public QRFinder() {
		}

		/// <summary>
		/// True when a QR code in the loaded image holds exactly str.
		/// </summary>
		public bool IsCode(string str) {
			foreach (Result res in Decode(BarcodeFormat.QR_CODE)) {
				if (res.Text == str) {
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// True when a code of type barcodetype in the loaded image contains str (case-insensitive
		/// when bCheckWithFindNoCase); the number that follows str there goes to indexIncrement.
		/// </summary>
		public bool ContainsCode(string str, int barcodetype, bool bCheckWithFindNoCase, ref uint indexIncrement) {
			StringComparison cmp = bCheckWithFindNoCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal;
			foreach (Result res in Decode((BarcodeFormat)barcodetype)) {
				int pos = res.Text.IndexOf(str, cmp);
				if (pos < 0) {
					continue;
				}
				int start = pos + str.Length;
				int end = start;
				while (end < res.Text.Length && Char.IsDigit(res.Text[end])) {
					end++;
				}
				uint index;
				if (end > start && UInt32.TryParse(res.Text.Substring(start, end - start), out index)) {
					indexIncrement = index;
				}
				return true;
			}
			return false;
		}

		/// <summary>
		/// Writes strTextToEncode as a barcode image of imageWidth x imageHeight pixels to strFile,
		/// in the format of its extension (PNG by default). bPrintWithText puts the text under the
		/// code; strTextToAdd is an extra caption line that is not encoded.
		/// </summary>
		public static bool createBarCode(string strFile, string strTextToEncode, int imageHeight, int imageWidth, int BarCodeType, bool bPrintWithText, int _QRCodeErrorCorrection = 4, string strTextToAdd = "") {
			using (Bitmap bmp = RenderLabel(strTextToEncode, imageWidth, imageHeight, (BarcodeFormat)BarCodeType, bPrintWithText, _QRCodeErrorCorrection, strTextToAdd)) {
				bmp.Save(strFile, FileImageFormat(strFile));
			}
			return true;
		}

		/// <summary>
		/// Prints nbPageToPrint pages on the default printer. Page size and margins are taken as mm
		/// (the callers state no unit).
		/// Each page holds nbImagePerRow codes across and nbImagePerColumn down; each code encodes
		/// strTextToEncode followed by the counter, which then goes up by one. On success
		/// nIncrement is the next counter; on failure it is unchanged and PrintErrorMsg tells why.
		/// </summary>
		public bool PrintBarCode(double PageWidth, double PageHeight, double PageMarginTop, double PageMarginBottom, double PageMarginLeft, double PageMarginRight, int nbImagePerColumn, int nbImagePerRow, string strTextToEncode, ref int nIncrement, int BarCodeType, bool bPrintWithText, int nbPageToPrint, int QRCodeErrorCorrection = 4, string strTextToAdd = "") {
			PrintErrorMsg = "";
			double cellWidth = (PageWidth - PageMarginLeft - PageMarginRight) / nbImagePerRow;
			double cellHeight = (PageHeight - PageMarginTop - PageMarginBottom) / nbImagePerColumn;
			int counter = nIncrement;
			int page = 0;
			try {
				using (PrintDocument doc = new PrintDocument()) {
					// PaperSize is in hundredths of an inch.
					doc.DefaultPageSettings.PaperSize = new PaperSize("Custom", MmToHundredths(PageWidth), MmToHundredths(PageHeight));
					doc.DefaultPageSettings.Margins = new Margins(0, 0, 0, 0);
					doc.PrintPage += delegate(object sender, PrintPageEventArgs e) {
						e.Graphics.InterpolationMode = InterpolationMode.NearestNeighbor;
						for (int row = 0; row < nbImagePerColumn; row++) {
							for (int col = 0; col < nbImagePerRow; col++) {
								int w = (int)Math.Round(cellWidth / 25.4 * PrintDpi);
								int h = (int)Math.Round(cellHeight / 25.4 * PrintDpi);
								using (Bitmap cell = RenderLabel(strTextToEncode + counter, w, h, (BarcodeFormat)BarCodeType, bPrintWithText, QRCodeErrorCorrection, strTextToAdd)) {
									RectangleF rect = new RectangleF(
										(float)((PageMarginLeft + col * cellWidth) * 100.0 / 25.4),
										(float)((PageMarginTop + row * cellHeight) * 100.0 / 25.4),
										(float)(cellWidth * 100.0 / 25.4),
										(float)(cellHeight * 100.0 / 25.4));
									e.Graphics.DrawImage(cell, rect);
								}
								counter++;
							}
						}
						page++;
						e.HasMorePages = page < nbPageToPrint;
					};
					doc.Print();
				}
			} catch (Exception e) {
				PrintErrorMsg = e.Message;
				return false;
			}
			nIncrement = counter;
			return true;
		}

		/// <summary>
		/// Same layout as PrintBarCode (mm), nothing printed. Returns how many characters of
		/// strTextToEncode followed by the largest counter of a page a cell can hold: the full
		/// length when it fits, 0 when nothing fits. A code fits when it can be encoded and its
		/// modules come out at least 0.25 mm wide in the cell.
		/// </summary>
		public int CheckTextLengthInBarCode(double PageWidth, double PageHeight, double PageMarginTop, double PageMarginBottom, double PageMarginLeft, double PageMarginRight, int nbImagePerColumn, int nbImagePerRow, string strTextToEncode, ref int nIncrement, int BarCodeType, bool bPrintWithText, int QRCodeErrorCorrection = 4, string strTextToAdd = "") {
			double cellWidth = (PageWidth - PageMarginLeft - PageMarginRight) / nbImagePerRow;
			double cellHeight = (PageHeight - PageMarginTop - PageMarginBottom) / nbImagePerColumn;
			string text = strTextToEncode + (nIncrement + nbImagePerColumn * nbImagePerRow - 1);
			for (int len = text.Length; len > 0; len--) {
				if (Fits(text.Substring(0, len), cellWidth, cellHeight, (BarcodeFormat)BarCodeType, bPrintWithText, QRCodeErrorCorrection, strTextToAdd)) {
					return len;
				}
			}
			return 0;
		}

		// The results of the codes of this type found in _bmp; none without an image.
		private IList<Result> Decode(BarcodeFormat format) {
			List<Result> found = new List<Result>();
			if (_bmp == null) {
				return found;
			}
			try {
				BarcodeReader reader = new BarcodeReader();
				reader.Options.TryHarder = true;
				reader.Options.PossibleFormats = new List<BarcodeFormat> { format };
				Result[] results = reader.DecodeMultiple(_bmp);
				if (results != null) {
					found.AddRange(results);
				}
			} catch (Exception) {
				// A disposed or unreadable image holds no code.
			}
			return found;
		}

		// The code, with the text under it where asked, and the caption line, on a white image.
		private static Bitmap RenderLabel(string text, int width, int height, BarcodeFormat format, bool withText, int errorCorrection, string textToAdd) {
			// ZXing writes the text itself under 1D codes only.
			bool drawText = withText && !Is1D(format);
			int lines = (drawText ? 1 : 0) + (string.IsNullOrEmpty(textToAdd) ? 0 : 1);
			int lineHeight = height / 10;
			int codeHeight = height - lines * lineHeight;

			BarcodeWriter writer = new BarcodeWriter();
			writer.Format = format;
			writer.Options = CodeOptions(format, width, codeHeight, withText, errorCorrection);

			Bitmap label = new Bitmap(width, height, PixelFormat.Format24bppRgb);
			using (Graphics g = Graphics.FromImage(label)) {
				g.Clear(Color.White);
				using (Bitmap code = writer.Write(text)) {
					g.DrawImage(code, 0, 0, code.Width, code.Height);
				}
				if (lines > 0) {
					using (Font font = new Font(FontFamily.GenericSansSerif, Math.Max(1, lineHeight * 0.7f), GraphicsUnit.Pixel))
					using (StringFormat center = new StringFormat()) {
						center.Alignment = StringAlignment.Center;
						center.LineAlignment = StringAlignment.Center;
						float y = codeHeight;
						if (drawText) {
							g.DrawString(text, font, Brushes.Black, new RectangleF(0, y, width, lineHeight), center);
							y += lineHeight;
						}
						if (!string.IsNullOrEmpty(textToAdd)) {
							g.DrawString(textToAdd, font, Brushes.Black, new RectangleF(0, y, width, lineHeight), center);
						}
					}
				}
			}
			return label;
		}

		// Whether text, encoded as in a label cell of cellWidth x cellHeight mm, keeps modules of
		// MinModuleMm or more.
		private static bool Fits(string text, double cellWidth, double cellHeight, BarcodeFormat format, bool withText, int errorCorrection, string textToAdd) {
			bool drawText = withText && !Is1D(format);
			int lines = (drawText ? 1 : 0) + (string.IsNullOrEmpty(textToAdd) ? 0 : 1);
			double codeHeight = cellHeight - lines * (cellHeight / 10);
			BitMatrix matrix;
			try {
				BarcodeWriter writer = new BarcodeWriter();
				writer.Format = format;
				// Width and height 1: the matrix comes out at one pixel per module.
				writer.Options = CodeOptions(format, 1, 1, false, errorCorrection);
				matrix = writer.Encode(text);
			} catch (Exception) {
				return false;
			}
			double module = cellWidth / matrix.Width;
			if (!Is1D(format)) {
				module = Math.Min(module, codeHeight / matrix.Height);
			}
			return module >= MinModuleMm;
		}

		private static EncodingOptions CodeOptions(BarcodeFormat format, int width, int height, bool withText, int errorCorrection) {
			EncodingOptions options = new EncodingOptions();
			options.Width = width;
			options.Height = height;
			options.PureBarcode = !withText;
			if (format == BarcodeFormat.QR_CODE) {
				options.Hints[EncodeHintType.ERROR_CORRECTION] = QRErrorCorrection(errorCorrection);
			}
			return options;
		}

		private static ErrorCorrectionLevel QRErrorCorrection(int level) {
			switch (level) {
				case 1: return ErrorCorrectionLevel.L;
				case 2: return ErrorCorrectionLevel.M;
				case 3: return ErrorCorrectionLevel.Q;
				default: return ErrorCorrectionLevel.H;
			}
		}

		private static bool Is1D(BarcodeFormat format) {
			return (format & BarcodeFormat.All_1D) != 0;
		}

		private static ImageFormat FileImageFormat(string file) {
			switch (Path.GetExtension(file).ToUpperInvariant()) {
				case ".JPG":
				case ".JPEG": return ImageFormat.Jpeg;
				case ".BMP": return ImageFormat.Bmp;
				case ".GIF": return ImageFormat.Gif;
				case ".TIF":
				case ".TIFF": return ImageFormat.Tiff;
				default: return ImageFormat.Png;
			}
		}

		private static int MmToHundredths(double mm) {
			return (int)Math.Round(mm * 100.0 / 25.4);
		}
	}
}
