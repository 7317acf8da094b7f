using System.Data;

namespace Obdalin.Intrastat.Report;

/// <summary>
/// One printed column: the data column it shows, its header key, its width and alignment, and the
/// running total of its numbers when sumData is set.
/// </summary>
class WbReportColumnStructure {
    public enum TextAlignment { Left, Center, Right }

    public DataColumn dataColumn;
    public string textHeaderKey;
    public int width;
    public bool sumData;
    public TextAlignment textAlignment = TextAlignment.Left;
    public decimal sum;

    /// <summary>
    /// Numbers print with two decimals and are added to the total only when addToSum is set, so a
    /// value can be measured first and drawn once. Texts are trimmed; a missing column prints "".
    /// </summary>
    public string GetFormatedValue(DataRow row, bool addToSum) {
        if (dataColumn == null || row[dataColumn] is DBNull)
            return string.Empty;
        object value = row[dataColumn];
        if (value is decimal || value is double || value is float || value is int || value is long) {
            decimal number = Convert.ToDecimal(value);
            if (addToSum && sumData)
                sum += number;
            return number.ToString("N2");
        }
        return value.ToString().Trim();
    }

    public string GetFormatedSum() {
        return sumData ? sum.ToString("N2") : string.Empty;
    }

    public int GetPosXTextAlign(int colPosX, int textWidth) {
        return textAlignment switch {
            TextAlignment.Right => colPosX + width - textWidth,
            TextAlignment.Center => colPosX + (width - textWidth) / 2,
            _ => colPosX,
        };
    }
}
