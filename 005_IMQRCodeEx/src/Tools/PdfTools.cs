/*
 * Turns the first page of a PDF into a Bitmap: the DynamicPDF rasterizer draws it as JPEG bytes at
 * 96 DPI, and System.Drawing decodes them. Argument and system exceptions while rasterizing, and
 * any failure while decoding, give null.
 */
using System.IO;
using System;
using System.Drawing;
using System.Drawing.Printing;

using ceTe.DynamicPDF.Rasterizer;

namespace IMQRCodeEx.Tools {
	public class PdfTools {
		public static System.Drawing.Bitmap GetBitmapFromPDF(string pdf) {
			PdfRasterizer rasterizer = null;
			try {
				rasterizer = new PdfRasterizer(pdf);
				
				// A PDF with no pages falls through to the null return.
				if(rasterizer.Pages.Count>0) {
					return BytesToBitmap(rasterizer.Pages[0].Draw(ImageFormat.Jpeg, ImageSize.Dpi96));
				}
			} catch(System.ArgumentException) {
				
			}catch (System.SystemException) {
				
			} finally {
				if (rasterizer != null) {
					// Runs in finally, so the rasterizer is released even on the early return.
					rasterizer.Dispose();
				}
			}
			return null;
		}
		public static Bitmap BytesToBitmap(byte[] byteArray) {
			Bitmap img = null;

			try {
				img = (System.Drawing.Bitmap)System.Drawing.Image.FromStream(new MemoryStream(byteArray));
			} catch {}

			return img;
		}
	}
	
}
