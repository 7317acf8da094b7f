using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using Xunit;

// The engine keeps one set of open tables and settings per process, and the test of Flush
// listens to the log: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SolnoMex.Tools.Tests
{
    /// <summary>
    /// A dossier ACME in a fresh temp folder, with the engine started in local mode.
    /// </summary>
    public sealed class Dossier : IDisposable
    {
        public readonly string Folder;
        public readonly SocParam Soc;
        public readonly Db Db;

        public Dossier()
        {
            Thread.CurrentThread.CurrentCulture = new CultureInfo("fr-BE");
            Folder = Path.Combine(Path.GetTempPath(), "smx-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Folder);
            Soc = new SocParam(glZones: new[,] { { "NAME31", "Zone libre" } }) { PathName = Folder, Name = "ACME", SocShortName = "ACME" };
            Db = new Db(Soc, new SocParamAnalytical(false));
            Assert.True(Db.Initialize(Folder, "LOCAL"));
        }

        public string AcfFile => Path.Combine(Folder, "ACME_ACF.DBF");

        /// <summary>
        /// Creates ACME_ACF (open and selected as ACF) with one record per number.
        /// </summary>
        public void CreateAcf(bool activate = true, params string[] numbers)
        {
            var fs = new DBClass_ADS.FileStructure { Name = "ACME_ACF", Alias = "ACF", Path = Folder };
            fs.sx_CreateField("NUMBER", "C", 10, 0);
            fs.sx_CreateField("NAME11", "C", 40, 0);
            fs.sx_CreateField("ISLOCKED", "L", 1, 0);
            fs.sx_CreateField("TOTDEB1", "N", 15, 2);
            fs.sx_CreateField("DATE", "D", 8, 0);
            Assert.True(Db.CreateNewTable(fs, activate));
            foreach (var n in numbers)
            {
                Assert.True(Db.RecordAdd());
                Assert.True(Db.PutFieldValue("NUMBER", n));
            }
        }

        /// <summary>
        /// Adds an account to the current table.
        /// </summary>
        public void Add(string number, string name, double total)
        {
            Assert.True(Db.RecordAdd());
            Assert.True(Db.PutFieldValue(new object[] { "NUMBER", number, "NAME11", name, "TOTDEB1", total }));
        }

        /// <summary>
        /// The field of every record met from MoveTop to EOF, trimmed and comma-separated.
        /// </summary>
        public string Walk(string field = "NUMBER")
        {
            var seen = new System.Collections.Generic.List<string>();
            for (Db.MoveTop(); !Db.SelectionEof(); Db.MoveNext()) seen.Add(Db.GetFieldValue(field).ToString().Trim());
            return string.Join(",", seen);
        }

        public string UsersFile => Path.Combine(Folder, "USERS.DBF");

        /// <summary>
        /// Creates USERS (NAME, CODESOC = ACME, PATH) with one record per name, closed.
        /// </summary>
        public void CreateUsers(params string[] names)
        {
            var fs = new DBClass_ADS.FileStructure { Name = "USERS", Alias = "USERS", Path = Folder };
            fs.sx_CreateField("NAME", "C", 15, 0);
            fs.sx_CreateField("CODESOC", "C", 10, 0);
            fs.sx_CreateField("PATH", "C", 40, 0);
            Assert.True(Db.CreateNewTable(fs, true));
            foreach (var n in names)
            {
                Assert.True(Db.RecordAdd());
                Assert.True(Db.PutFieldValue(new object[] { "NAME", n, "CODESOC", "ACME", "PATH", Folder }));
            }
            Db.FileClose("USERS");
        }

        /// <summary>
        /// Creates ACME_PARAM (ID, VALUE), closed.
        /// </summary>
        public void CreateParam()
        {
            var fs = new DBClass_ADS.FileStructure { Name = "ACME_PARAM", Alias = "P", Path = Folder };
            fs.sx_CreateField("ID", "C", 10, 0);
            fs.sx_CreateField("VALUE", "C", 40, 0);
            Assert.True(Db.CreateNewTable(fs, true));
            Db.FileClose("P");
        }

        public void Dispose()
        {
            Db.FileCloseAll();
            Db.Disconnect(true);
            try { Directory.Delete(Folder, true); } catch (IOException) { }
        }
    }

    /// <summary>
    /// DBClass_ADS with its open-table list and its two users cursors readable.
    /// </summary>
    public class Db : DBClass_ADS
    {
        public Db(SocParam soc, SocParamAnalytical analytical) : base(soc, analytical) { }

        public string BaseOf(string alias) => colAdsTable.First(t => t.Alias == alias).Base;

        public string UserCursor => m_HandleUserSQLCusror;

        public IntPtr PathCursor => m_HandlePathSqlCursor;
    }

    /// <summary>
    /// Collects the ERROR lines the log writes to Trace.
    /// </summary>
    public sealed class ErrorLog : TraceListener
    {
        public readonly System.Collections.Generic.List<string> Errors = new System.Collections.Generic.List<string>();

        public ErrorLog() { Trace.Listeners.Add(this); }

        public override void Write(string message) { }

        public override void WriteLine(string message)
        {
            if (message.Contains(" ERROR ")) Errors.Add(message);
        }

        protected override void Dispose(bool disposing)
        {
            Trace.Listeners.Remove(this);
            base.Dispose(disposing);
        }
    }
}
