/*
 * Prints a landscape table from a DataTable, using the ordered column structures that a subclass
 * fills in. Header draws each column's translated title. Body draws rows from the shared current
 * row until the page is full, and after the last row it adds a rule and the column totals. Footer
 * adds the page number. Columns sit side by side at the running sum of their widths. Each text's x
 * comes from its column's alignment applied to the text's measured width.
 */
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.Globalization;
using System.Linq;
using Obdalin.Intrastat;

namespace Obdalin.Intrastat.Report;

abstract class WbColumnsReport : WbReport {
    protected Font columnHeaderFont = new("Arial", 8, FontStyle.Bold);
    /// <summary>
    /// Empty by default, so a subclass that never assigns it prints no columns.
    /// </summary>
    protected WbReportColumnStructure[] columnStructures = new WbReportColumnStructure[] { };

    public WbColumnsReport(string name, DataTable data, CultureInfo cultureInfo) : base(name, data, cultureInfo) {
        printDocument.DefaultPageSettings.Landscape = true;
        this.data = data;
    }

    /// <summary>
    /// Every column's sum is zeroed whenever the report is initialised, so the total row covers
    /// only rows drawn after this call.
    /// </summary>
    protected override void initializeReport(PrintPageEventArgs e) {
        base.initializeReport(e);
        foreach (WbReportColumnStructure columnInfo in columnStructures) {
            columnInfo.sum = 0;
        }
    }

    protected override void Header(PrintPageEventArgs e) {
        int colPosX = 0;
        foreach (WbReportColumnStructure columnInfo in columnStructures) {
            AddColumnHeader(columnInfo, colPosX);
            colPosX += columnInfo.width;
        }
    }

    protected override void Body(PrintPageEventArgs e) {
        int pageHeight = CalcYFooter(0);
        // The row step starts at 12 and only grows. Each row raises it to its tallest cell height
        // plus 2, and it is not reset between rows, so after a tall row every later row on the
        // page uses the larger step. For example, cells 14 high give a step of 16, which puts row
        // 3 at 3*16+5 = 53.
        int postYnext = 12;

        int i = 0;
        // The body runs before the test, so each call draws at least one row. It stops when the
        // data ends or when the next row's offset reaches the footer position.
        do {
            foreach (WbReportColumnStructure col in columnStructures) {
                postYnext = Math.Max(postYnext, GetTextSize(col.GetFormatedValue(data.Rows[currentRow], false), standardFont).Height + 2);
            }
            int colPosY = i * postYnext + 5;

            int colPosX = 0;
            foreach (WbReportColumnStructure columnInfo in columnStructures) {
                AddColumnValue(data.Rows[currentRow], columnInfo, colPosX, colPosY);
                colPosX += columnInfo.width;
            }

            i++;
            currentRow++;
        } while (currentRow < data.Rows.Count && CalcYBody(i * postYnext) < pageHeight);

        //Add sum if last row
        if (currentRow >= data.Rows.Count && columnStructures.FirstOrDefault(x => x.sumData) != null) {
            using Pen pen = new Pen(Brushes.Black, 3);
            e.Graphics.DrawLine(pen, new Point(marginBounds.Left, CalcYBody(i * postYnext + 5)), new Point(marginBounds.Right, CalcYBody(i * postYnext + 5)));

            int colPosY = i * postYnext + 10;
            int colPosX = 0;
            foreach (WbReportColumnStructure columnInfo in columnStructures) {
                AddColumnSumValue(columnInfo, colPosX, colPosY);
                colPosX += columnInfo.width;
            }
        }
    }

    protected override void Footer(PrintPageEventArgs e) {
        AddText($"{GetText("reportPage")} {currentPage}", 0, 0, AlignYStructure.FooterBottom, AlignXStructure.Right);
    }

    protected virtual string GetText(string key) {
        return Program.GetLanguageText(key, cultureInfo);
    }

    protected void AddColumnHeader(WbReportColumnStructure colInfo, int colPosX) {
        string colHeaderText = string.Empty;
        // A column with no key gets an empty title; a key with no translation is printed as the
        // key itself.
        if (!string.IsNullOrEmpty(colInfo.textHeaderKey)) {
            string translateHeader = GetText(colInfo.textHeaderKey);
            if (string.IsNullOrEmpty(translateHeader))
                colHeaderText = colInfo.textHeaderKey;
            else
                colHeaderText = translateHeader;
        }

        int posX = colInfo.GetPosXTextAlign(colPosX, GetTextSize(colHeaderText, columnHeaderFont).Width);
        AddText(colHeaderText, posX, 0, AlignYStructure.HeaderBottom, AlignXStructure.Left, columnHeaderFont);
    }

    protected void AddColumnValue(DataRow row, WbReportColumnStructure colInfo, int colPosX, int colPosY) {
        string colText = colInfo.GetFormatedValue(row, true);
        int posX = colInfo.GetPosXTextAlign(colPosX, GetTextSize(colText, standardFont).Width);
        AddText(colText, posX, colPosY, AlignYStructure.BodyTop, AlignXStructure.Left, standardFont);
    }

    protected void AddColumnSumValue(WbReportColumnStructure colInfo, int colPosX, int colPosY) {
        string colText = colInfo.GetFormatedSum();
        // Totals are measured in the bold header font they are drawn in, so the alignment offset
        // matches the printed width.
        int posX = colInfo.GetPosXTextAlign(colPosX, GetTextSize(colText, columnHeaderFont).Width);
        AddText(colText, posX, colPosY, AlignYStructure.BodyTop, AlignXStructure.Left, columnHeaderFont);
    }
}
