// Stand-in for a page of ceTe.DynamicPDF.Rasterizer (commercial, not available here):
// Draw renders the page with PDFium (Docnet.Core) at the DPI of the size and encodes it in the format.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;
using Docnet.Core;
using Docnet.Core.Converters;
using Docnet.Core.Models;
using Docnet.Core.Readers;

namespace ceTe.DynamicPDF.Rasterizer {
	public class RasterizerPage {
		private readonly PdfRasterizer _rasterizer;
		private readonly int _index;

		internal RasterizerPage(PdfRasterizer rasterizer, int index) {
			_rasterizer = rasterizer;
			_index = index;
		}

		public byte[] Draw(ImageFormat format, ImageSize size) {
			// PDF user space is 72 units per inch.
			double scale = size.Dpi / 72.0;
			using (IDocReader reader = DocLib.Instance.GetDocReader(_rasterizer.Path, new PageDimensions(scale)))
			using (IPageReader page = reader.GetPageReader(_index)) {
				int width = page.GetPageWidth();
				int height = page.GetPageHeight();
				// BGRA, transparent where nothing is drawn: flattened on white paper.
				byte[] bgra = page.GetImage(new NaiveTransparencyRemover(255, 255, 255));
				using (Bitmap bmp = new Bitmap(width, height, PixelFormat.Format32bppArgb)) {
					BitmapData data = bmp.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.WriteOnly, PixelFormat.Format32bppArgb);
					try {
						for (int y = 0; y < height; y++) {
							Marshal.Copy(bgra, y * width * 4, IntPtr.Add(data.Scan0, y * data.Stride), width * 4);
						}
					} finally {
						bmp.UnlockBits(data);
					}
					bmp.SetResolution(size.Dpi, size.Dpi);
					using (MemoryStream ms = new MemoryStream()) {
						bmp.Save(ms, format.GdiFormat);
						return ms.ToArray();
					}
				}
			}
		}
	}
}
