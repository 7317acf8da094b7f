using System;
using System.Runtime.InteropServices;

namespace FensaRia
{
    /// <summary>
    /// Type-equivalence identifiers tie these enums to the COM type library. Member order sets the
    /// values, so wbObdalin is 0 and wbCubic is 1.
    /// </summary>
    [Guid("B35DDCFF-7016-4A39-82F5-D449205E71DD")]
    [TypeIdentifier("4c377da0-ffae-413f-ba40-c741d1f4b0bd", "FensaRia.FormatLink")]
    public enum FormatLink
    {
        wbObdalin,
        wbCubic
    }

    [Guid("9B11F56D-2470-443C-BD8E-CF2962B56E3C")]
    [TypeIdentifier("4c377da0-ffae-413f-ba40-c741d1f4b0bd", "FensaRia.TypeSolution")]
    public enum TypeSolution
    {
        wbToResolve,
        wbAccept,
        wbReplace,
        wbBlankRecord,
        wbIgnore,
        WbDontCopy,
        wbEraseAll,
        wbInformation
    }
}
