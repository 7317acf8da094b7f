/*
 * Checks the rules the export depends on, each through its public entry point. Conditions are
 * evaluated with isValue against a fixed in-memory row. Order-page names and account types are
 * read from Parameters.xml in the test output folder, per country. The account-type cases write
 * their own balance file into a temporary host folder and delete it afterwards. The last test
 * reads the private field mWBC through reflection to see what closing the main window leaves
 * behind.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Threading;
using FAIA;
using SaftExport;
using WindowsFormsApplication1;
using Xunit;

namespace FAIA.Tests
{
    /// <summary>
    /// The rules the export rests on: format conditions, account types, closing the window.
    /// </summary>
    public class RuleTests
    {
        /// <summary>
        /// A record with fixed fields, as SafTXML gives its current row.
        /// </summary>
        class Row : WBCObject
        {
            /// <summary>
            /// ZIP holds "01" so the cases can tell a numeric comparison ("ZIP = 1" is true) from a
            /// quoted string one ("ZIP = '1'" is false).
            /// </summary>
            readonly Dictionary<string, string> fields = new Dictionary<string, string> { { "COUNTRY", "LU" }, { "AMOUNT", "250" }, { "ZIP", "01" }, { "ORIGIN", "LU" }, { "CITY", "Nothum" } };

            /// <summary>
            /// The condition and position arguments are ignored. A name missing from the dictionary
            /// gives null, as for "CREDIT" below.
            /// </summary>
            public override string getValue(string strFieldName, string strCondition, int nFieldPos = -1)
            {
                return fields.TryGetValue(strFieldName, out string value) ? value : null;
            }
        }

        /// <summary>
        /// Numbers compare by value, so 250 equals 250.0, while quoted text must match exactly. IN
        /// matches whole items only ("LUX" is not "LU") and accepts the keyword in either case. A
        /// bare unknown field and an empty condition are both expected to count as true.
        /// </summary>
        [Theory]
        [InlineData("COUNTRY = 'LU'", true)]
        [InlineData("COUNTRY = 'BE'", false)]
        [InlineData("AMOUNT > 100", true)]
        [InlineData("AMOUNT <= 100", false)]
        [InlineData("AMOUNT = 250.0", true)]
        [InlineData("ZIP = 1", true)]
        [InlineData("ZIP = '1'", false)]
        [InlineData("COUNTRY = 'BE' or AMOUNT > 100", true)]
        [InlineData("COUNTRY = 'LU' and AMOUNT > 1000", false)]
        [InlineData("(COUNTRY = 'BE' or COUNTRY = 'LU') and AMOUNT >= 250", true)]
        [InlineData("(COUNTRY = 'LU') and AMOUNT > 1000", false)]
        [InlineData("NOT ( COUNTRY = 'BE' )", true)]
        [InlineData("NOT ( COUNTRY = 'LU' )", false)]
        [InlineData("NOT COUNTRY = 'BE'", true)]
        [InlineData("CITY = 'Nothum'", true)]
        [InlineData("COUNTRY IN ('LU','BE')", true)]
        [InlineData("COUNTRY IN ('FR','BE')", false)]
        [InlineData("COUNTRY IN ('LUX','BE')", false)]
        [InlineData("COUNTRY in ('LU','BE')", true)]
        [InlineData("ORIGIN = 'LU'", true)]
        [InlineData("CREDIT", true)]
        [InlineData("", true)]
        public void ConditionsAreEvaluatedOnTheCurrentRow(string condition, bool expected)
        {
            // Fixes the culture so the decimal point in "250.0" parses the same whatever culture
            // the machine runs under.
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            Assert.Equal(expected, new Row().isValue(condition));
        }

        /// <summary>
        /// With the LU parameters, order page 2 is named "Liability". A page that is not listed, or
        /// a country other than the one read, gives null.
        /// </summary>
        [Theory]
        [InlineData("LU", 2, "Liability")]
        [InlineData("LU", 9, null)]
        [InlineData("BE", 2, null)]
        public void ParametersNameTheOrderPagesOfTheirCountry(string country, int orderPage, string expected)
        {
            CParameters param = new CParameters();
            param.ReadParamXML(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Parameters.xml"), country);
            Assert.Equal(expected, param.FindNameFromOrderPage(orderPage));
        }

        /// <summary>
        /// An interval is either a range "from/to" or a ";" list of single accounts and ranges.
        /// IntervalOut takes accounts back out, in either order of its list. For example, 410500
        /// lies in 400000/419999 but is ruled out by 410000/410999, so the result is null. The
        /// eight-digit 40100000 is still expected as Asset.
        /// </summary>
        [Theory]
        [InlineData("400000/419999", "", "40100000", "Asset")]
        [InlineData("300000;150000", "", "150000", "Asset")]
        [InlineData("150000;300000/309999", "", "150000", "Asset")]
        [InlineData("400000/419999", "410000/410999", "400500", "Asset")]
        [InlineData("400000/419999", "410000/410999", "410500", null)]
        [InlineData("400000/419999", "410500;411000/411999", "410500", null)]
        [InlineData("400000/419999", "411000/411999;410500", "410500", null)]
        [InlineData("400000/419999", "", "512000", null)]
        public void AccountTypeComesFromTheIntervalsLessTheRangesRuledOut(string interval, string intervalOut, string account, string expected)
        {
            // A fresh folder for each case, so every case reads only the balance file it writes.
            string host = Path.Combine(Path.GetTempPath(), "faia-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(host, "Resources", "Org"));
            try
            {
                // One heading on order page 1. The IntervalOut element is left out entirely when
                // empty, so those cases also cover a file without it.
                File.WriteAllText(Path.Combine(host, "Resources", "Org", "BalanceInternal_LUX.xml"),
                    "<BalanceInternal><Heading><OrderPage>1</OrderPage><Interval>" + interval + "</Interval>" +
                    (intervalOut == "" ? "" : "<IntervalOut>" + intervalOut + "</IntervalOut>") + "</Heading></BalanceInternal>");
                WBCBalanceInternalXML balance = new WBCBalanceInternalXML();
                // The first argument is the folder that holds Resources/Org; the parameters file
                // comes from the test output folder.
                balance.ReadParamXML(host, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Parameters.xml"), "LU");
                Assert.Equal(expected, balance.Find("ACCOUNTTYPE=" + account));
            }
            finally
            {
                // Runs in finally, so the folder is removed even when the assertion fails.
                Directory.Delete(host, true);
            }
        }

        [Fact]
        public void EachRangeOfTheBalanceFileIsListedOnce()
        {
            WBCBalanceInternalXML balance = new WBCBalanceInternalXML();
            // Here the output folder itself is the host, so the shipped balance file is read. Its
            // ranges must give exactly 8 entries, with no range counted twice.
            balance.ReadParamXML(AppDomain.CurrentDomain.BaseDirectory, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Parameters.xml"), "LU");
            Assert.Equal(8, balance.AccountTypeSaft.Count);
        }

        [Fact]
        public void ClosingTheWindowReleasesTheHostApi()
        {
            using (Form1 form = new Form1())
            {
                form.Show();
                form.Close();
                // After Close, the private mWBC field is expected to be null.
                Assert.Null(typeof(Form1).GetField("mWBC", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form));
            }
        }
    }
}
