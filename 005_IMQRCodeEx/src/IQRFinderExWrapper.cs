/*
 * Exposes a QRFinderEx to COM callers through a registered interface and class. The wrapper holds
 * one finder, created by the first Load and reused by later Loads; IsCode and ContainsCode answer
 * false until Load has run, and again after Unload. createBarCode, PrintBarCode and
 * CheckTextLengthInBarCode ignore the held finder: the first calls a static QRFinderEx method, the
 * other two build a throwaway finder with an empty path, so no image is loaded. Exceptions in
 * those three are caught and turned into false or -1.
 */
using System;
using System.Drawing.Printing;
using System.Runtime.InteropServices;

namespace IMQRCodeEx {
	/// <summary>
	/// The fixed Guid keeps the interface's COM identity the same across builds, so registered
	/// clients keep binding to it.
	/// </summary>
	[ComVisible(true),
		Guid("8df6cd5f-ea13-499d-987a-d6d9f45edab7")
	]
	public interface IQRFinderExWrapper {
		void Load(string path, string extention = "");
		Boolean IsCode(string str);
		void Dispose();
		void Unload();
		bool createBarCode(string strFile, String strTextToEncode, int imageHeight, int imageWidth, int BarCodeType, Boolean bPrintWithText, int _QRCodeErrorCorrection = 4, String strTextToAdd = "");
		bool ContainsCode(string str, int barcodetype, Boolean bCheckWithFindNoCase, ref uint indexIncrement);
		bool PrintBarCode(double PageWidth,
			double PageHeight,
			double PageMarginTop,
			double PageMarginBottom,
			double PageMarginLeft,
			double PageMarginRight,
			int nbImagePerColumn,
			int nbImagePerRow,
			String strTextToEncode,
			ref int nIncrement,
			int BarCodeType,
			Boolean bPrintWithText,
			int nbPageToPrint,
			int QRCodeErrorCorrection = 4,
			String strTextToAdd = "");
		
		int CheckTextLengthInBarCode(double PageWidth,
			double PageHeight,
			double PageMarginTop,
			double PageMarginBottom,
			double PageMarginLeft,
			double PageMarginRight,
			int nbImagePerColumn,
			int nbImagePerRow,
			String strTextToEncode,
			ref int nIncrement,
			int BarCodeType,
			Boolean bPrintWithText,
			int QRCodeErrorCorrection = 4,
			String strTextToAdd = "");
		
		/// <summary>
		/// Cleared at the start of each PrintBarCode call and then filled from the temporary
		/// finder's message, so it only describes the latest print.
		/// </summary>
		string PrintErrorMsg { get; set; }
		
		void Test();
	}
	[ComVisible(true),
		Guid("91cc4d74-41ba-4714-af56-5d10816eb323")
	]
	public class QRFinderExWrapper : IQRFinderExWrapper {
		/// <summary>
		/// Null until the first Load and again after Unload; every lookup method checks it before
		/// delegating.
		/// </summary>
		private QRFinderEx _QRFinderEx;
		private String _strPrintErrorMsg = "";
		public string PrintErrorMsg { get { return _strPrintErrorMsg; } set { _strPrintErrorMsg = value; } }
		public QRFinderExWrapper() {
		}

		public void Test() {
		}

		/// <summary>
		/// Drops the reference only, so IsCode and ContainsCode fall back to false until the next
		/// Load.
		/// </summary>
		public void Unload() {
			if (_QRFinderEx != null) {
				_QRFinderEx = null;
			}
		}

		/// <summary>
		/// On the first call the constructor loads only when path is non-empty, so an empty path
		/// leaves a finder with no image. Later calls reuse the same instance, whose Load releases
		/// the previous image before reading the new one.
		/// </summary>
		public void Load(string path, string extention = "") {
			if (_QRFinderEx == null) {
				_QRFinderEx = new QRFinderEx(path, extention);
			} else {
				_QRFinderEx.Load(path, extention);
			}
		}

		public Boolean IsCode(string str) {
			if (_QRFinderEx != null) {
				return _QRFinderEx.IsCode(str);
			}
			return false;
		}
		public bool ContainsCode(String str, int barcodetype, Boolean bCheckWithFindNoCase, ref uint indexIncrement) {
			if (_QRFinderEx != null) {
				return _QRFinderEx.ContainsCode(str, barcodetype,bCheckWithFindNoCase, ref indexIncrement);
			}
			return false;
		}
		
		/// <summary>
		/// Releases the finder's current image but keeps the finder, so a later Load reuses it
		/// instead of constructing a new one.
		/// </summary>
		public void Dispose() {
			if (_QRFinderEx != null) {
				_QRFinderEx.Dispose();
			}
		}
		
		/// <summary>
		/// Does not need Load: the static call works straight from the arguments, and any exception
		/// it throws becomes false.
		/// </summary>
		public bool createBarCode(String strFile, String strTextToEncode, int imageHeight, int imageWidth, int BarCodeType, Boolean bPrintWithText, int _QRCodeErrorCorrection = 4, String strTextToAdd = "") {
			try {
				return QRFinderEx.createBarCode(strFile, strTextToEncode, imageHeight, imageWidth, BarCodeType, bPrintWithText, _QRCodeErrorCorrection, strTextToAdd);
			} catch {}
			
			return false;
		}
		
		public bool PrintBarCode(double PageWidth,
			double PageHeight,
			double PageMarginTop,
			double PageMarginBottom,
			double PageMarginLeft,
			double PageMarginRight,
			int nbImagePerColumn,
			int nbImagePerRow,
			String strTextToEncode,
			ref int nIncrement,
			int BarCodeType,
			Boolean bPrintWithText,
			int nbPageToPrint,
			int QRCodeErrorCorrection = 4,
			String strTextToAdd = "")
		{
			
			try {
				// Cleared first so that a message from an earlier call does not remain when this
				// call throws before the finder reports.
				PrintErrorMsg="";
				// An empty path makes the constructor skip Load, so this finder carries no image
				// and serves only the print call.
				QRFinderEx finder = new QRFinderEx("");
				bool bRes=finder.PrintBarCode( PageWidth,
				                                                       PageHeight,
				                                                       PageMarginTop,
				                                                       PageMarginBottom,
				                                                       PageMarginLeft,
				                                                       PageMarginRight,
				                                                       nbImagePerColumn,
				                                                       nbImagePerRow,
				                                                       strTextToEncode,
				                                                       ref nIncrement,
				                                                       BarCodeType,
				                                                       bPrintWithText,
				                                                       nbPageToPrint,
				                                                       QRCodeErrorCorrection,
				                                                       strTextToAdd);
				// Copies the finder's message onto the wrapper so callers can read it after this
				// temporary instance has been disposed.
				PrintErrorMsg=finder.PrintErrorMsg;
				finder.Dispose();
				
				return bRes;
			} catch {}
			return false;
		}
		public int CheckTextLengthInBarCode(double PageWidth,
			double PageHeight,
			double PageMarginTop,
			double PageMarginBottom,
			double PageMarginLeft,
			double PageMarginRight,
			int nbImagePerColumn,
			int nbImagePerRow,
			String strTextToEncode,
			ref int nIncrement,
			int BarCodeType,
			Boolean bPrintWithText,
			int QRCodeErrorCorrection = 4,
			String strTextToAdd = "")
		{
			try {
				// As in PrintBarCode, the empty path means no image is loaded; the finder exists
				// only for this calculation.
				QRFinderEx finder = new QRFinderEx("");
				
				int nRes = finder.CheckTextLengthInBarCode( PageWidth,
				                                                       PageHeight,
				                                                       PageMarginTop,
				                                                       PageMarginBottom,
				                                                       PageMarginLeft,
				                                                       PageMarginRight,
				                                                       nbImagePerColumn,
				                                                       nbImagePerRow,
				                                                       strTextToEncode,
				                                                       ref nIncrement,
				                                                       BarCodeType,
				                                                       bPrintWithText,
				                                                       QRCodeErrorCorrection,
				                                                       strTextToAdd);
				finder.Dispose();
				
				return nRes;
			} catch {}
			// -1 is returned whenever constructing the finder or the length check throws.
			return -1;
		}
	}
}
