/*
 * Enumerates four file kinds, named for Excel, DBF, text and CSV files.
 */
using System;
using System.Windows.Forms;

namespace FensaRia
{
	[System.Runtime.InteropServices.Guid("6DFBC88A-7B83-4D36-9AF1-7C50833418A4")]
	public enum FileType
	{
		ExcelFile,
		dbffile,
		txtfile,
		csvfile,
	}
}
