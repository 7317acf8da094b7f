/*
 * Returns the text after the last dot in a path, used as its extension.
 */
using System;
using System.Drawing.Printing;


namespace IMQRCodeEx.Tools {
	public class FSTools {
		public static string GetExtention(string path) {
			int pos=path.LastIndexOf(".");
			if (pos>-1) {
				return path.Substring(pos+1,path.Length-(pos+1));
			}
			// With no dot the whole path comes back, e.g. "scan" gives "scan".
			return path;
		}
	}
	
}
