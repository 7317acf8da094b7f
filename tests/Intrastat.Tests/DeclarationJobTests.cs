using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using System.Xml;
using Intrastat.Report;
using Obdalin.Intrastat;
using Obdalin.Intrastat.Classes;
using Obdalin.Intrastat.Report;
using Vies;
using Xunit;

namespace Intrastat.Tests;

/// <summary>
/// The checklist print, the VAT check and the declaration, driven from the grid's buttons as a
/// user runs them; the modal windows they open are answered by a timer.
/// </summary>
public class DeclarationJobTests
{
    [Fact]
    public void Checklist_prints_to_the_pdf_printer_after_its_preview()
    {
        using var company = new Company();
        SharedProperties sp = company.Start();
        sp.flowCount = 1;
        using MainForm form = new(sp);
        form.Show();
        DateTime before = DateTime.Now.AddSeconds(-1);
        // a document number of this run, to know its PDF among others printed meanwhile
        string number = "T" + Guid.NewGuid().ToString("N").Substring(0, 8).ToUpper();
        form.grid.intrastatData.dataTable.Rows[0]["NUMBER"] = number;
        WbReport printed = null;
        // Preview first (drawn, then closed), then Print and the printer dialog's OK; the
        // windows the PrintForm opens are handled by a second timer while the first waits in it.
        using var dialogs = OnDialogs(new()
        {
            ["PrintForm"] = f =>
            {
                printed = Company.Get<WbReport>(f, "report");
                Company.Get<Button>(f, "bPreview").PerformClick();
                Company.Get<Button>(f, "bPrint").PerformClick();
            },
        });
        using var printDialogs = OnDialogs(new()
        {
            ["PrintPreviewDialog"] = f => { ((PrintPreviewDialog)f).PrintPreviewControl.Refresh(); f.Close(); },
            ["DialogForm"] = f => ((Button)f.AcceptButton).PerformClick(),
        });
        Company.Get<Button>(form.grid, "bPrint").PerformClick();

        // dispatches of 2024: the 2019 layout, with the VAT numbers
        Assert.IsType<IsCheckReport2019>(printed);
        string text = WaitForPdfText(before, number);
        Assert.Contains(Program.rm.GetString("reportChecklistIntrastat", sp.cultureInfo), text);
        Assert.Contains("FR40303265045", text);
        Assert.Contains("85171300", text);
        Assert.Contains(24950m.ToString("N2"), text);
        Assert.Contains(974.7m.ToString("N2"), text);
        Assert.Contains(Program.rm.GetString("reportPage", sp.cultureInfo) + " 1", text);
    }

    [Fact]
    public void Vat_numbers_are_checked_against_vies_and_coloured_on_every_row()
    {
        string config = Path.Combine(Application.StartupPath, "Config.ini");
        using var vies = new ViesServer(Path.Combine(AppContext.BaseDirectory, "register.txt"), 18790);
        File.WriteAllText(config, "viesurl=" + vies.Url + "rest-api\n");
        try
        {
            using var company = new Company();
            SharedProperties sp = company.Start();
            sp.flowCount = 1;
            using MainForm form = new(sp);
            form.Show();
            DataGridView grid = Company.Get<DataGridView>(form.grid, "dataGridIntrastat");
            // the same number typed another way on the second row
            grid.Rows[1].Cells["columnVAT"].Value = "fr 403.032.650-45";

            grid.CurrentCell = grid.Rows[0].Cells["columnVAT"];
            Assert.True(form.grid.ValidVat());
            Assert.Equal(Color.PaleGreen, grid.Rows[1].Cells["columnVAT"].Style.BackColor);
            Assert.True(sp.VatCheck.CheckVatInMemory("FR40303265045"));

            // not registered: the user is asked whether to keep it
            grid.CurrentCell = grid.Rows[2].Cells["columnVAT"];
            Company.Answer(DialogResult.No);
            Assert.False(form.grid.ValidVat());
            Assert.Equal(Color.PapayaWhip, grid.Rows[2].Cells["columnVAT"].Style.BackColor);
        }
        finally
        {
            File.Delete(config);
        }
    }

    [Fact]
    public void Continue_writes_the_declaration_and_prints_its_summary()
    {
        using var company = new Company();
        SharedProperties sp = company.Start();
        sp.flowCount = 1;
        sp.vatNr = "BE0123.456.749";
        sp.askMode = true;
        using MainForm form = new(sp);
        form.Show();
        WbReport summary = null;
        int pages = 0;
        using var dialogs = OnDialogs(new()
        {
            ["AskAppendOrReplaceXml"] = f => { Company.Get<RadioButton>(f, "rbAppend").Checked = true; Company.Get<Button>(f, "bOk").PerformClick(); },
            ["DialogForm"] = f => f.DialogResult = DialogResult.OK,
            ["PrintForm"] = f =>
            {
                summary = Company.Get<WbReport>(f, "report");
                summary.printDocument.PrintController = new PreviewPrintController();
                summary.printDocument.PrintPage += (s, e) => pages++;
                summary.printDocument.Print();
                f.Close();
            },
            // open the folder: explorer.exe (stubs/windows)
            ["MessageBoxForm"] = f => f.DialogResult = DialogResult.Yes,
        });
        Company.Get<Button>(form.grid, "bContinue").PerformClick();

        Assert.True(form.Visible);
        Assert.IsType<IntrastatXmlReport>(summary);
        Assert.Equal(1, pages);
        XmlDocument xml = new();
        xml.Load(company.Intrastat("CIE_INTRAD_202403.xml"));
        XmlElement report = (XmlElement)xml.GetElementsByTagName("Report")[0];
        Assert.Equal("append", report.GetAttribute("action"));
        Assert.Equal("INTRASTAT_X_S", report.GetAttribute("code"));
        Assert.Equal("2024-03", report.GetAttribute("date"));
        Assert.Equal("INTRASTAT_X_SF", ((XmlElement)xml.GetElementsByTagName("Data")[0]).GetAttribute("form"));
        Assert.Equal("0123456749", xml.GetElementsByTagName("From")[0].InnerText);
        XmlNodeList items = xml.GetElementsByTagName("Item");
        Assert.Equal(3, items.Count);
        Assert.Equal("EXTRF=29 EXCNT=FR EXTTA=11 EXREG=2 EXTGO=85171300 EXWEIGHT=4.2 EXUNITS=20 EXTXVAL=9800 EXCNTORI=CN PARTNERID=FR40303265045",
            string.Join(" ", items[0].ChildNodes.Cast<XmlElement>().Select(d => d.GetAttribute("prop") + "=" + d.InnerText)));
        // the working table was saved with the parameters' defaults on the third line
        IntrastatData saved = new(sp);
        saved.LoadIntrastat();
        Assert.Equal("11", saved.dataTable.Rows[2]["TRANSACT"]);
    }

    [Fact]
    public void Continue_lists_the_critical_errors_and_writes_them_to_the_log()
    {
        using var company = new Company();
        SharedProperties sp = company.Start();
        sp.flowCount = 1;
        using MainForm form = new(sp);
        form.Show();
        string listed = null;
        int[] heights = null;
        Exception error = null;
        bool open = false;
        using var dialogs = OnDialogs(new()
        {
            ["CriticalErrorForm"] = f =>
            {
                listed = Company.Get<TextBox>(f, "textBoxMessage").Text;
                heights = new[] { Company.Get<Button>(f, "bOpenLogFile").Height, Company.Get<Button>(f, "bContinue").Height };
                // the log is written and shown in notepad.exe (stubs/windows); the window stays
                error = Record.Exception(() => Company.Get<Button>(f, "bOpenLogFile").PerformClick());
                open = f.Visible;
                Company.Get<Button>(f, "bContinue").PerformClick();
            },
        });
        Company.Get<Button>(form.grid, "bContinue").PerformClick();

        // the designer's height: Mono draws no text on a button under 22 pixels
        Assert.Equal(new[] { 23, 23 }, heights);
        Assert.Null(error);
        Assert.True(open);
        Assert.Contains(Program.rm.GetString("msgEmptyEntrepriseNumber", sp.cultureInfo), listed);
        Assert.Equal(listed, File.ReadAllText(company.Intrastat("log.txt")));
        Assert.False(File.Exists(company.Intrastat("CIE_INTRAD_202403.xml")));
    }

    /// <summary>
    /// Handles each modal window, by its type name, as it opens, until disposed.
    /// </summary>
    internal static IDisposable OnDialogs(Dictionary<string, Action<Form>> handlers)
    {
        var timer = new System.Windows.Forms.Timer { Interval = 100 };
        var done = new HashSet<Form>();
        timer.Tick += (s, e) =>
        {
            foreach (Form f in Application.OpenForms.Cast<Form>().ToArray())
                if (f.Visible && done.Add(f) && handlers.TryGetValue(f.GetType().Name, out var handle))
                    handle(f);
        };
        timer.Start();
        return timer;
    }

    /// <summary>
    /// The text of a PDF printed since the time that holds the marker ("" when none comes): the
    /// PDF queue also takes what other programs print meanwhile.
    /// </summary>
    internal static string WaitForPdfText(DateTime after, string marker)
    {
        string dir = Path.Combine(Environment.GetEnvironmentVariable("HOME"), "PDF");
        for (int i = 0; i < 60; i++)
        {
            Thread.Sleep(500);
            if (!Directory.Exists(dir)) continue;
            foreach (FileInfo pdf in new DirectoryInfo(dir).GetFiles("*.pdf").Where(f => f.LastWriteTime >= after && f.Length > 0))
            {
                string text = PdfText(pdf.FullName);
                if (text.Contains(marker)) return text;
            }
        }
        return "";
    }

    internal static string PdfText(string pdf)
    {
        Process p = Process.Start(new ProcessStartInfo("pdftotext", $"-layout \"{pdf}\" -") { RedirectStandardOutput = true, UseShellExecute = false });
        string text = p.StandardOutput.ReadToEnd();
        p.WaitForExit();
        return text;
    }
}
