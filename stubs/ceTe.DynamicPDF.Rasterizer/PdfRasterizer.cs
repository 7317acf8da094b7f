// Stand-in for ceTe.DynamicPDF.Rasterizer.PdfRasterizer (commercial, not available here):
// opens a PDF file and exposes its pages; rendering is done by Docnet.Core (PDFium).
using System;
using Docnet.Core;
using Docnet.Core.Models;
using Docnet.Core.Readers;

namespace ceTe.DynamicPDF.Rasterizer {
	public class PdfRasterizer {
		private readonly string _path;
		private readonly RasterizerPageList _pages;

		public PdfRasterizer(string path) {
			_path = path;
			int count;
			// Opened once to count the pages (and to fail here on a missing or broken file).
			using (IDocReader reader = DocLib.Instance.GetDocReader(path, new PageDimensions(1.0))) {
				count = reader.GetPageCount();
			}
			_pages = new RasterizerPageList(this, count);
		}

		public RasterizerPageList Pages { get { return _pages; } }

		internal string Path { get { return _path; } }

		public void Dispose() {
		}
	}
}
