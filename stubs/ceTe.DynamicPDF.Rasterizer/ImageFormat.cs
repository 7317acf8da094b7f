// Stand-in for ceTe.DynamicPDF.Rasterizer.ImageFormat (commercial, not available here):
// the output encoding of RasterizerPage.Draw.
namespace ceTe.DynamicPDF.Rasterizer {
	public class ImageFormat {
		private static readonly ImageFormat _jpeg = new ImageFormat(System.Drawing.Imaging.ImageFormat.Jpeg);
		private readonly System.Drawing.Imaging.ImageFormat _gdiFormat;

		private ImageFormat(System.Drawing.Imaging.ImageFormat gdiFormat) {
			_gdiFormat = gdiFormat;
		}

		public static ImageFormat Jpeg { get { return _jpeg; } }

		internal System.Drawing.Imaging.ImageFormat GdiFormat { get { return _gdiFormat; } }
	}
}
