// Stand-in for the page list of ceTe.DynamicPDF.Rasterizer (commercial, not available here).
using System;

namespace ceTe.DynamicPDF.Rasterizer {
	public class RasterizerPageList {
		private readonly PdfRasterizer _rasterizer;
		private readonly int _count;

		internal RasterizerPageList(PdfRasterizer rasterizer, int count) {
			_rasterizer = rasterizer;
			_count = count;
		}

		public int Count { get { return _count; } }

		public RasterizerPage this[int index] {
			get {
				if (index < 0 || index >= _count) {
					throw new ArgumentOutOfRangeException("index");
				}
				return new RasterizerPage(_rasterizer, index);
			}
		}
	}
}
