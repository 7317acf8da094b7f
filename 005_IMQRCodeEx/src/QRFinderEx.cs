using System.IO;
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Runtime.ExceptionServices;
using IMQRCodeEx.Tools;
using ceTe.DynamicPDF.Rasterizer;

namespace IMQRCodeEx {
	public class QRFinderEx : IMQRCode.QRFinder  {
		public QRFinderEx(string path, string extention = "") {
			if (string.IsNullOrEmpty(path)==false) {
				Load(path, extention);
			}
		}
		
		public void LoadFromByte(byte[] imgbyte) {
			Dispose();
			// The Bitmap reads from its stream for as long as it lives, so the stream stays open.
			MemoryStream ms = new MemoryStream(imgbyte);
			ms.Position = 0;
			_bmp = new Bitmap(ms);
		}

		public void Load(string path, string extention = "") {
			_strFileName = path;
			// The previous image is released before it is replaced.
			Dispose();
			_bmp = null;
			// A supplied extension is compared as given, so only exactly "PDF" takes the PDF path;
			// a derived one is upper-cased first.
			if (string.IsNullOrEmpty(extention)) {
				extention =FSTools.GetExtention(path).ToUpperInvariant();
			}
			// Paths ending in .VI$.TMP are rasterized as PDF whatever the extension says.
			if (extention.CompareTo("PDF") == 0 || path.ToUpperInvariant().EndsWith(".VI$.TMP")) {
				try {
					_bmp = PdfTools.GetBitmapFromPDF(path);
				} catch (System.SystemException) {
				} catch (Exception) {
				}
			} else {
				try {
					_bmp = (System.Drawing.Bitmap) Image.FromFile(path);
				} catch(Exception) {
				}
			}
		}
		
		public void Dispose() {
			if (_bmp != null) {
				_bmp.Dispose();
			}
			
		}
	}

}
