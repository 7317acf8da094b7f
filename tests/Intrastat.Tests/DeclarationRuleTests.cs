/*
 * Tests the checks, the XML declaration and the report printing against a test company. Each test
 * starts the company and loads its lines through Load, then alters rows or settings before calling
 * the code under test. CheckIntrastatData is tested for critical faults and warnings, and
 * IntrastatXml for the nihil and replace actions in each regime. WbReportColumnStructure is tested
 * for sums and alignment, and the report and print form for paging and preview. Expected messages
 * are built through Text from the program's own resource keys, so the assertions follow the
 * culture rather than fixed wording.
 */
using System.Data;
using System.Drawing.Printing;
using System.Windows.Forms;
using System.Xml;
using Intrastat.Classes;
using Obdalin.Intrastat;
using Obdalin.Intrastat.Classes;
using Obdalin.Intrastat.Report;
using Xunit;

namespace Intrastat.Tests;

/// <summary>
/// The rules the print, check and declaration jobs rest on.
/// </summary>
public class DeclarationRuleTests
{
    /// <summary>
    /// Builds an IntrastatData for the given properties and fills it with LoadIntrastat. Tests call
    /// it a second time when they need a copy of the lines without their edits.
    /// </summary>
    private static IntrastatData Load(SharedProperties sp)
    {
        IntrastatData data = new(sp);
        data.LoadIntrastat();
        return data;
    }

    /// <summary>
    /// Formats the resource string for key in the properties' culture with the given arguments, so
    /// the expected text matches the check's message in any language.
    /// </summary>
    private static string Text(SharedProperties sp, string key, params object[] args)
        => string.Format(Program.rm.GetString(key, sp.cultureInfo), args);

    [Fact]
    public void Check_data_lists_each_critical_error()
    {
        using var company = new Company();
        SharedProperties sp = company.Start();
        IntrastatData data = Load(sp);
        // Each of the first three rows gets one fault: goods code, country and amount.
        data.dataTable.Rows[0]["STATID"] = "00000000";
        data.dataTable.Rows[1]["COUNTRY"] = "XX";
        data.dataTable.Rows[2]["AMOUNT"] = 0m;

        CheckIntrastatData check = new(data);
        Assert.False(check.CheckData());
        string errors = check.GetFaultsMessage();
        // This fault comes from sp, not from a row; setting vatNr below is what lets a freshly
        // loaded copy pass.
        Assert.Contains(Text(sp, "msgEmptyEntrepriseNumber"), errors);
        Assert.Contains(Text(sp, "msgGoodsCodeIsInvalid", "00000000"), errors);
        Assert.Contains(Text(sp, "msgCountryCodeXNotValid", "XX"), errors);
        Assert.Contains(Text(sp, "msgTheStatisticalValueMustBeSpecified"), errors);

        sp.vatNr = "BE0123456749";
        // A new Load gives rows without the three faults, so with the VAT number set CheckData
        // returns true.
        Assert.True(new CheckIntrastatData(Load(sp)).CheckData());
    }

    [Fact]
    public void Warnings_name_the_unknown_partner_code()
    {
        using var company = new Company();
        SharedProperties sp = company.Start();
        IntrastatData data = Load(sp);
        // A blank partner VAT number on the first row and a negative quantity on the second.
        data.dataTable.Rows[0]["VATNUMBER"] = "";
        data.dataTable.Rows[1]["QTY"] = -1m;

        string warnings = new CheckIntrastatData(data).WarningCheckData();
        Assert.Contains(Text(sp, "msgVatEmptyNotValid"), warnings);
        // The warning for the unknown partner takes this code as its argument.
        Assert.Contains(Text(sp, "msgDontKnowCode", "QV999999999999"), warnings);
        Assert.Contains(Text(sp, "msgQtyAmountNotValid"), warnings);
        // Lines without the edits give no warnings at all: the result is an empty string.
        Assert.Equal("", new CheckIntrastatData(Load(sp)).WarningCheckData());
    }

    [Fact]
    public void Blank_declaration_is_confirmed_and_written_as_nihil()
    {
        using var company = new Company();
        SharedProperties sp = company.Start();
        sp.saveXmlDir = company.Folder;
        sp.vatNr = "BE0123456749";
        IntrastatData data = Load(sp);
        // Removing every row is what makes the declaration blank.
        data.dataTable.Rows.Clear();

        CheckIntrastatData check = new(data);
        // The answer is set before IsBlankAskAuthorize asks; the call returns true and records the
        // consent in authorizeBlank.
        Company.Answer(DialogResult.Yes);
        Assert.True(check.IsBlankAskAuthorize(null));
        Assert.True(check.authorizeBlank);

        // The nihil file goes to saveXmlDir under xml.file; its Report carries action nihil and it
        // holds no Item.
        IntrastatXml xml = new(data, IntrastatXml.ActionType.nihil);
        Assert.True(xml.Generate().success);
        XmlDocument written = new();
        written.Load(Path.Combine(company.Folder, xml.file));
        Assert.Equal("nihil", ((XmlElement)written.GetElementsByTagName("Report")[0]).GetAttribute("action"));
        Assert.Equal(0, written.GetElementsByTagName("Item").Count);
    }

    /// <summary>
    /// Each case gives regime, end period and complete flag, then the expected Report code, Data
    /// form and first Item as prop=value pairs. A gives 19 and D gives 29, and the complete flag
    /// switches the suffix from S to E. For example, A with complete true yields EX19E and EXF19E
    /// and adds EXTPC and EXDELTRM to the item.
    /// </summary>
    [Theory]
    [InlineData("A", "202403", false, "EX19S", "EXF19S", "EXTRF=19 EXCNT=DE EXTTA=11 EXREG=2 EXTGO=73181595 EXWEIGHT=1250 EXUNITS=0 EXTXVAL=3100")]
    [InlineData("A", "202403", true, "EX19E", "EXF19E", "EXTRF=19 EXCNT=DE EXTTA=11 EXREG=2 EXTGO=73181595 EXWEIGHT=1250 EXUNITS=0 EXTXVAL=3100 EXTPC=3 EXDELTRM=EXW")]
    [InlineData("D", "201812", false, "EX29S", "EXF29S", "EXTRF=29 EXCNT=FR EXTTA=11 EXREG=2 EXTGO=85171300 EXWEIGHT=4.2 EXUNITS=20 EXTXVAL=9800")]
    public void Declaration_code_form_and_items_follow_the_regime(string regime, string civilTo, bool complete, string code, string form, string firstItem)
    {
        using var company = new Company();
        // SharedProperties is built from the company's arguments, so regime and end period change
        // with each case.
        SharedProperties sp = new(new[] { company.Args(regime: regime, civilTo: civilTo) });
        // Both flags are set together, so the case's complete value applies whichever flow the
        // regime is.
        sp.completeArr = sp.completeExp = complete;
        sp.saveXmlDir = company.Folder;
        sp.vatNr = "BE0123456749";
        IntrastatXml xml = new(Load(sp), IntrastatXml.ActionType.replace);
        Assert.Null(xml.Generate().error);

        XmlDocument written = new();
        written.Load(Path.Combine(company.Folder, xml.file));
        XmlElement report = (XmlElement)written.GetElementsByTagName("Report")[0];
        Assert.Equal("replace", report.GetAttribute("action"));
        Assert.Equal(code, report.GetAttribute("code"));
        Assert.Equal(form, ((XmlElement)written.GetElementsByTagName("Data")[0]).GetAttribute("form"));
        XmlNodeList items = written.GetElementsByTagName("Item");
        // The test company gives two arrival items and three dispatch items.
        Assert.Equal(regime == "A" ? 2 : 3, items.Count);
        // Joins each child of the first Item as prop=InnerText in document order, so the expected
        // string also fixes the order of the properties.
        Assert.Equal(firstItem, string.Join(" ", items[0].ChildNodes.Cast<XmlElement>().Select(d => d.GetAttribute("prop") + "=" + d.InnerText)));
    }

    [Fact]
    public void Report_columns_sum_only_drawn_values_and_align_in_their_width()
    {
        DataTable table = new();
        table.Columns.Add("amount", typeof(decimal));
        table.Columns.Add("lib", typeof(string));
        // One row with a decimal amount and a padded label. The amount column sums and aligns
        // right, and the label column centres.
        DataRow row = table.Rows.Add(1234.5m, " Vis  ");
        WbReportColumnStructure amount = new() { dataColumn = table.Columns["amount"], width = 100, sumData = true, textAlignment = WbReportColumnStructure.TextAlignment.Right };
        WbReportColumnStructure lib = new() { dataColumn = table.Columns["lib"], width = 100, textAlignment = WbReportColumnStructure.TextAlignment.Center };

        // With false the value is formatted N2 but not added, so sum stays 0.
        Assert.Equal(1234.5m.ToString("N2"), amount.GetFormatedValue(row, false));
        Assert.Equal(0m, amount.sum);
        // Two calls with true add 1234.5 twice, giving 2469 formatted N2.
        amount.GetFormatedValue(row, true);
        amount.GetFormatedValue(row, true);
        Assert.Equal(2469m.ToString("N2"), amount.GetFormatedSum());
        // The label comes back trimmed, and a column without sumData gives an empty sum.
        Assert.Equal("Vis", lib.GetFormatedValue(row, true));
        Assert.Equal("", lib.GetFormatedSum());
        // A column with no dataColumn formats to an empty string.
        Assert.Equal("", new WbReportColumnStructure().GetFormatedValue(row, true));

        // At x 200, width 100 and text width 40: right gives 200+100-40 = 260, centre gives
        // 200+(100-40)/2 = 230, and the default alignment keeps 200.
        Assert.Equal(260, amount.GetPosXTextAlign(200, 40));
        Assert.Equal(230, lib.GetPosXTextAlign(200, 40));
        Assert.Equal(200, new WbReportColumnStructure { width = 100 }.GetPosXTextAlign(200, 40));
    }

    [Fact]
    public void Report_runs_over_pages_and_starts_again_for_each_run()
    {
        using var company = new Company();
        SharedProperties sp = company.Start();
        IntrastatData data = Load(sp);
        // Sixty copies of the first three rows make 63 lines, 21 of each, enough for more than one
        // page.
        for (int i = 0; i < 60; i++) data.dataTable.ImportRow(data.dataTable.Rows[i % 3]);
        WbReport report = new Intrastat.Report.IsCheckReport2019(data);
        // PreviewPrintController renders without a printer, and PrintPage still fires once per
        // page.
        report.printDocument.PrintController = new PreviewPrintController();
        int pages = 0;
        report.printDocument.PrintPage += (s, e) => pages++;

        report.printDocument.Print();
        int firstRun = pages;
        report.printDocument.Print();
        Assert.True(firstRun > 1);
        // Exactly twice the pages means the second run restarted its paging from the first page.
        Assert.Equal(2 * firstRun, pages);
        // 21 x (9,800 + 2,750 + 12,400): the second run counts from zero again
        var amount = Company.Get<WbReportColumnStructure[]>(report, "columnStructures").Single(c => c.textHeaderKey == "reportValue");
        Assert.Equal(523950m, amount.sum);
    }

    [Fact]
    public void Print_preview_opens_with_the_print_button_hooked()
    {
        using var company = new Company();
        SharedProperties sp = company.Start();
        using PrintForm printForm = new(new IsCheckReport(Load(sp)), sp.cultureInfo);
        printForm.Show();
        // the designer's height: Mono draws no text on a button under 22 pixels
        Assert.Equal(23, Company.Get<Button>(printForm, "bPrint").Height);
        string shown = null;
        using var dialogs = DeclarationJobTests.OnDialogs(new()
        {
            ["PrintPreviewDialog"] = f => { shown = f.GetType().Name; f.Close(); },
            ["MessageBoxForm"] = f => { shown = f.GetType().Name; f.Close(); },
        });
        // The private click handler is called directly; the window recorded in shown must be the
        // preview dialog, not a message box.
        Company.Call(printForm, "bPreview_Click", null, EventArgs.Empty);
        Assert.Equal("PrintPreviewDialog", shown);
    }
}
