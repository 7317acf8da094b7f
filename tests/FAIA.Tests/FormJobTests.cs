/*
 * Each test starts one Driver job in a mono child process through Run and parses its key=value
 * output into a dictionary. It then asserts on those values and on the files the job left in dir.
 * xUnit makes a new instance for each test, so the constructor gives every test an empty directory
 * of its own and Dispose deletes it with its contents. Export tests load the SAF-T audit file
 * using namespace N, together with its companion _ERROR.xml file.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Xunit;

namespace FAIA.Tests
{
    /// <summary>
    /// The jobs on the real window, each run by Driver in a child process. One class: the
    /// runs share the program folder (UserParam.xml, temp, Data).
    /// </summary>
    public class FormJobTests : IDisposable
    {
        /// <summary>
        /// Namespace of the audit file's elements. The error file's Error elements have no
        /// namespace, so they are read without N.
        /// </summary>
        static readonly XNamespace N = "urn:OECD:StandardAuditFile-Taxation/2.00";
        readonly string dir = Path.Combine(Path.GetTempPath(), "faia-" + Guid.NewGuid().ToString("N"));

        public FormJobTests() => Directory.CreateDirectory(dir);

        public void Dispose() => Directory.Delete(dir, true);

        static Dictionary<string, string> Run(params string[] args)
        {
            // Runs this test assembly's exe under mono; --debug adds line numbers to the traces
            // that Driver prints. Each argument is wrapped in quotes, so a path containing spaces
            // stays one argument.
            ProcessStartInfo psi = new ProcessStartInfo("mono", "--debug \"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "FAIA.Tests.exe") + "\" " + string.Join(" ", args.Select(a => "\"" + a + "\"")))
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
            };
            using (Process p = Process.Start(psi))
            {
                // Reading to the end before WaitForExit keeps a full output pipe from blocking the
                // child.
                string output = p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                // Only lines containing "=" count. The key runs up to the first '=', and the value
                // is the rest with the trailing '\r' removed. A repeated key makes ToDictionary
                // throw.
                Dictionary<string, string> seen = output.Split('\n').Where(l => l.Contains("=")).ToDictionary(l => l.Substring(0, l.IndexOf('=')), l => l.Substring(l.IndexOf('=') + 1).TrimEnd('\r'));
                // The whole output serves as the failure message, so a failing run shows the
                // child's trace.
                Assert.False(seen.ContainsKey("exception"), output);
                return seen;
            }
        }

        [Fact]
        public void StartShowsVersionFormatsAndLastDirectory_CancelCloses()
        {
            Dictionary<string, string> seen = Run("start", dir);
            Assert.Equal("Exact ObdaLin FAIA 1.00.000", seen["title"]);
            Assert.Equal("LU", seen["formats"]);
            Assert.Equal(dir + "\\", seen["exportdir"]);
            Assert.Equal("True", seen["closed"]);
            Assert.Equal("0", seen["dialogs"]);
        }

        [Fact]
        public void LoginListsCompaniesYearsAndFormat()
        {
            Dictionary<string, string> seen = Run("login");
            // With the refused password the company list stays empty. The unknown company typed
            // later gives one dialog and no fiscal years.
            Assert.Equal("", seen["companies.wrongpwd"]);
            Assert.Equal("PARFILUX", seen["companies"]);
            Assert.Equal("2023,2024", seen["fiscal"]);
            Assert.Equal("2023,2024", seen["civil"]);
            Assert.Equal("LU", seen["format"]);
            Assert.Equal("1", seen["unknown.dialogs"]);
            Assert.Equal("", seen["unknown.fiscal"]);
        }

        [Fact]
        public void StartWithoutACompanyOrAYearAsksForBoth()
        {
            Dictionary<string, string> seen = Run("missing", dir);
            Assert.Equal("Please select a Company and a year", seen["nocompany"]);
            Assert.Equal("Please select a Company and a year", seen["noyear"]);
            Assert.Equal("True", seen["open"]);
            Assert.Empty(Directory.GetFiles(dir));
        }

        /// <summary>
        /// The two selections chain: account 400000 closes 2023 at 100.00 and opens fiscal 2024 at
        /// 100.00, then closes it at 350.50. The fiscal year has 4 transactions and the civil year
        /// 2023 has 2.
        /// </summary>
        [Theory]
        [InlineData("fiscal", "2024", "100.00", "350.50", 4)]
        [InlineData("civil", "2023", "0.00", "100.00", 2)]
        public void ExportWritesTheFileAndRemembersTheDirectory(string mode, string year, string opening, string closing, int transactions)
        {
            Dictionary<string, string> seen = Run("export", dir, mode, year, "secret");
            Assert.Equal("1", seen["dialogs"]);
            Assert.Equal("True", seen["button1.enabled"]);
            Assert.Equal("False", seen["progress.visible"]);
            Assert.Equal("0", seen["temp.files"]);
            Assert.Equal(dir + "\\", seen["restored"]);

            // Single requires exactly one output file whose name ends with _PARFILUX_LU.xml.
            XElement audit = XDocument.Load(Directory.GetFiles(dir, "*_PARFILUX_LU.xml").Single()).Root;
            XElement header = audit.Element(N + "Header");
            Assert.Equal("PARFILUX S.A.", header.Element(N + "Company").Element(N + "Name").Value);
            // In both modes the selection spans 1 January to 31 December of the chosen year.
            Assert.Equal(year + "-01-01", header.Descendants(N + "SelectionStartDate").Single().Value);
            Assert.Equal(year + "-12-31", header.Descendants(N + "SelectionEndDate").Single().Value);

            XElement customers = audit.Descendants(N + "Account").Single(a => a.Element(N + "AccountID").Value == "400000");
            Assert.Equal("Asset", customers.Element(N + "AccountType").Value);
            Assert.Equal(opening, customers.Element(N + "OpeningDebitBalance").Value);
            Assert.Equal(closing, customers.Element(N + "ClosingDebitBalance").Value);
            Assert.Equal("Equity", audit.Descendants(N + "Account").Single(a => a.Element(N + "AccountID").Value == "150000").Element(N + "AccountType").Value);
            Assert.Equal("C001", audit.Descendants(N + "Customer").Single().Element(N + "CustomerID").Value);
            Assert.Equal("S001", audit.Descendants(N + "Supplier").Single().Element(N + "SupplierID").Value);
            Assert.Equal(2, audit.Descendants(N + "Journal").Count());
            Assert.Equal(transactions, audit.Descendants(N + "Transaction").Count());
            Assert.All(audit.Descendants(N + "TransactionDate"), d => Assert.StartsWith(year, d.Value));
            // Each Line must carry exactly one amount, either DebitAmount or CreditAmount.
            Assert.All(audit.Descendants(N + "Line"), l => Assert.Single(l.Elements(), e => e.Name == N + "DebitAmount" || e.Name == N + "CreditAmount"));

            string[] errors = XDocument.Load(Directory.GetFiles(dir, "*_PARFILUX_LU_ERROR.xml").Single()).Root.Elements("Error").Select(e => e.Value).ToArray();
            // Accounts without a type are listed in this order in the error file, while the audit
            // file is still written.
            Assert.Equal(new[] { "Account 512000 has no account type", "Account 999999 has no account type" }, errors);
        }

        [Fact]
        public void AMissingFieldTypeFileStopsTheExportAndSaysSo()
        {
            Dictionary<string, string> seen = Run("notypes", dir);
            Assert.Contains("SAFTTypes.xml", seen["message"]);
            Assert.Equal("True", seen["button1.enabled"]);
            Assert.Equal("False", seen["progress.visible"]);
            // The export dir stays empty because nothing is written once the type file is missing.
            Assert.Empty(Directory.GetFiles(dir));
        }

        [Fact]
        public void ALoginRefusedAtStartGivesOnlyTheErrorFile()
        {
            Dictionary<string, string> seen = Run("export", dir, "fiscal", "2024", "bad");
            Assert.Equal("True", seen["button1.enabled"]);
            // The refused login is reported only through the error file, which must be the only
            // file in dir.
            Assert.Equal("Wrong login or password", XDocument.Load(Directory.GetFiles(dir).Single(f => f.EndsWith("_PARFILUX_LU_ERROR.xml"))).Root.Element("Error").Value);
            Assert.Single(Directory.GetFiles(dir));
        }

        [Fact]
        public void CancelDuringExportStopsTheWorkerAndCloses()
        {
            Dictionary<string, string> seen = Run("cancel", dir);
            Assert.Equal("True", seen["running"]);
            Assert.Equal("True", seen["stopped"]);
            // The cancel must return within 120 seconds, must leave no file in dir and no file in
            // temp, and must close the log.
            Assert.True(int.Parse(seen["seconds"]) < 120);
            Assert.Equal("True", seen["closed"]);
            Assert.Equal("1", seen["dialogs"]);
            Assert.Equal("0", seen["files"]);
            Assert.Equal("0", seen["temp.files"]);
            Assert.Equal("False", seen["log.open"]);
        }
    }
}
