// Stand-in for ceTe.DynamicPDF.Rasterizer.ImageSize (commercial, not available here):
// the resolution RasterizerPage.Draw renders at.
namespace ceTe.DynamicPDF.Rasterizer {
	public class ImageSize {
		private static readonly ImageSize _dpi96 = new ImageSize(96);
		private readonly int _dpi;

		private ImageSize(int dpi) {
			_dpi = dpi;
		}

		public static ImageSize Dpi96 { get { return _dpi96; } }

		internal int Dpi { get { return _dpi; } }
	}
}
