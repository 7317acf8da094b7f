/*
 * Builds the Intrastat checklist print report on WbColumnsReport. The constructor maps twelve data
 * columns to header keys, widths, alignment and totals, plus an origin column under Luxembourg
 * legislation. Header adds company and period lines above the column titles that the base class
 * draws.
 */
using Obdalin.Intrastat.Classes;

namespace Obdalin.Intrastat.Report;

internal class IsCheckReport : WbColumnsReport {
    /// <summary>
    /// Read by Header on every page for the company name, address and period.
    /// </summary>
    private SharedProperties properties;

    internal IsCheckReport(IntrastatData IntrastatData) : base("reportChecklistIntrastat", IntrastatData.dataTable, IntrastatData.properties.cultureInfo) {
        properties = IntrastatData.properties;
        reportName = GetText("reportChecklistIntrastat");

        // Columns print left to right in list order, each starting at the sum of the widths before
        // it; the description column starts at 80+80+50+50+50 = 310. Only weight, quantity and
        // amount set sumData, so only they get a figure in the total row.
        List<WbReportColumnStructure> columns = new List<WbReportColumnStructure>
        {
            new() { dataColumn = data.Columns["NUMBER"], textHeaderKey = "reportDocumentNr", width = 80 },
            new() { dataColumn = data.Columns["CUSTID"], textHeaderKey = "reportThirdPartyCode", width = 80 },
            new() { dataColumn = data.Columns["TRANSACT"], textHeaderKey = "reportNature", width = 50 },
            new() { dataColumn = data.Columns["COUNTRY"], textHeaderKey = "reportCountry", width = 50 },
            new() { dataColumn = data.Columns["expedit"], textHeaderKey = "reportTransp", width = 50 },
            new() { dataColumn = data.Columns["lib"], textHeaderKey = "reportDescription", width = 200 },
            new() { dataColumn = data.Columns["statid"], textHeaderKey = "reportGoodsCode", width = 100 },
            new() { dataColumn = data.Columns["Weight"], textHeaderKey = "reportNetMass", width = 100, sumData = true, textAlignment = WbReportColumnStructure.TextAlignment.Right },
            new() { dataColumn = data.Columns["qty"], textHeaderKey = "reportSupplUnits", width = 100, sumData = true, textAlignment = WbReportColumnStructure.TextAlignment.Right },
            new() { dataColumn = data.Columns["amount"], textHeaderKey = "reportValue", width = 100, sumData = true, textAlignment = WbReportColumnStructure.TextAlignment.Right },
            new() { dataColumn = data.Columns["regio"], textHeaderKey = "reportRegion", width = 50, textAlignment = WbReportColumnStructure.TextAlignment.Right },
            new() { dataColumn = data.Columns["dlvterm"], textHeaderKey = "reportDelivery", width = 50, textAlignment = WbReportColumnStructure.TextAlignment.Right },
        };

        // Add an Origin colum if the data is available and if we are in Luxembourg
        if (properties.IsLegislationLux() && data.Columns.Contains("Origin"))
            columns.Add(new() { dataColumn = data.Columns["ORIGIN"], textHeaderKey = "reportOrigin", width = 50, textAlignment = WbReportColumnStructure.TextAlignment.Right });

        // Assigned last so the base header, body and total loops use the finished set; an added
        // Origin column is the rightmost.
        columnStructures = columns.ToArray();
    }

    protected override void Header(System.Drawing.Printing.PrintPageEventArgs e) {
        int pageWidth = e.MarginBounds.Width;
        AlignYStructure alignY = AlignYStructure.HeaderTop;

        //First line
        AddText(properties.name, 0, 0, alignY, AlignXStructure.Left);
        AddText(properties.address, 0, 20, alignY, AlignXStructure.Left);
        // Name and print time share the first line at left and right. The address sits 20 lower,
        // and the title with the period 40 lower, centred.
        AddText(reportName + " - " + properties.CivilPeriodTo, 0, 40, alignY, AlignXStructure.Center);
        AddText(DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss"), 0, 0, alignY, AlignXStructure.Right);

        // Adds the column title row after the text above; without it pages have no column headers.
        base.Header(e);
    }
}
