using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.Globalization;

namespace Obdalin.Intrastat.Report;

/// <summary>
/// Base of the printed reports: a PrintDocument whose pages are a header zone, a body and a footer
/// zone inside the margins. Body runs while rows are left, each page taking as many as fit.
/// </summary>
abstract class WbReport {
    public enum AlignXStructure { Left, Center, Right }
    public enum AlignYStructure { HeaderTop, HeaderBottom, BodyTop, FooterBottom }

    internal PrintDocument printDocument;
    internal string reportName { get; set; }
    protected DataTable data;
    protected CultureInfo cultureInfo;
    protected int currentRow;
    protected int currentPage;
    protected int headerHeight = 80;
    protected int footerHeight = 20;
    protected Font standardFont = new("Arial", 8);
    protected Rectangle marginBounds;
    private Graphics graphics;
    private bool startOfRun;

    public WbReport(string name, DataTable data, CultureInfo cultureInfo) {
        reportName = name;
        this.data = data;
        this.cultureInfo = cultureInfo;
        printDocument = new PrintDocument();
        printDocument.DocumentName = name;
        printDocument.BeginPrint += (s, e) => startOfRun = true;
        printDocument.PrintPage += PrintPage;
    }

    private void PrintPage(object sender, PrintPageEventArgs e) {
        graphics = e.Graphics;
        // Mono lays a printer page out in points where .NET uses hundredths of an inch: without
        // this scale the page would come out 1.39 times too large and cut on the right.
        if (Type.GetType("Mono.Runtime") != null && !printDocument.PrintController.IsPreview)
            graphics.ScaleTransform(0.72f, 0.72f);
        // Preview and print are separate runs: each starts again from the first row.
        if (startOfRun) {
            startOfRun = false;
            initializeReport(e);
        }
        currentPage++;
        Header(e);
        if (currentRow < data.Rows.Count)
            Body(e);
        Footer(e);
        e.HasMorePages = currentRow < data.Rows.Count;
    }

    protected virtual void initializeReport(PrintPageEventArgs e) {
        marginBounds = e.MarginBounds;
        currentRow = 0;
        currentPage = 0;
    }

    protected abstract void Header(PrintPageEventArgs e);
    protected abstract void Body(PrintPageEventArgs e);
    protected abstract void Footer(PrintPageEventArgs e);

    protected int CalcYBody(int y) {
        return marginBounds.Top + headerHeight + y;
    }

    /// <summary>
    /// CalcYFooter(0) is the top of the footer zone, where the body must stop.
    /// </summary>
    protected int CalcYFooter(int y) {
        return marginBounds.Bottom - footerHeight + y;
    }

    protected Size GetTextSize(string text, Font font) {
        return Size.Ceiling(graphics.MeasureString(text, font));
    }

    /// <summary>
    /// x is counted from the left margin (Left, and added to the centred position), or from the
    /// right margin (Right). y is counted down from the top of the header or of the body, or up
    /// from the bottom of the header (column titles) or of the page.
    /// </summary>
    protected void AddText(string text, int x, int y, AlignYStructure alignY, AlignXStructure alignX, Font font = null) {
        font ??= standardFont;
        Size size = GetTextSize(text, font);
        int posX = alignX switch {
            AlignXStructure.Center => marginBounds.Left + (marginBounds.Width - size.Width) / 2 + x,
            AlignXStructure.Right => marginBounds.Right - size.Width - x,
            _ => marginBounds.Left + x,
        };
        int posY = alignY switch {
            AlignYStructure.HeaderBottom => marginBounds.Top + headerHeight - size.Height - y,
            AlignYStructure.BodyTop => CalcYBody(y),
            AlignYStructure.FooterBottom => marginBounds.Bottom - size.Height - y,
            _ => marginBounds.Top + y,
        };
        graphics.DrawString(text, font, Brushes.Black, posX, posY);
    }
}
