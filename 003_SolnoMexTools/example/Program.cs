using System;
using System.Globalization;
using System.IO;
using SolnoMex.Tools;

namespace SolnoMex.Example
{
    /// <summary>
    /// Creates the chart of accounts (ACF) of a dossier DEMO in a folder, adds and changes
    /// records, indexes it by name, then opens it again as a dossier table, prints the records in
    /// the order of that index, seeks one name and prints the result of an SQL query over it.
    /// Usage: SolnoMexExample.exe [data folder]
    /// </summary>
    internal static class Program
    {
        private static int Main(string[] args)
        {
            string folder = Path.GetFullPath(args.Length > 0 ? args[0] : "solnomex-data");
            Directory.CreateDirectory(folder);

            var dossier = new SocParam { PathName = folder, Name = "DEMO", SocShortName = "DEMO" };
            var db = new DBClass_ADS(dossier, new SocParamAnalytical(false));
            if (!db.Initialize(folder, "LOCAL"))
            {
                Console.WriteLine("The engine did not start: " + db.GetError());
                return 1;
            }

            var table = new DBClass_ADS.FileStructure { Name = "DEMO_ACF", Alias = "ACF", Path = folder };
            table.sx_CreateField("NUMBER", "C", 10, 0);
            table.sx_CreateField("NAME11", "C", 40, 0);
            table.sx_CreateField("ISLOCKED", "L", 1, 0);
            table.sx_CreateField("TOTDEB1", "N", 15, 2);
            table.sx_CreateField("DATE", "D", 8, 0);
            if (!db.CreateNewTable(table, true))
            {
                Console.WriteLine("The table was not created: " + db.GetError());
                return 1;
            }

            Add(db, "400000", "Clients", false, 1250.75, "31/12/2024");
            Add(db, "440000", "Fournisseurs", false, 0, "01/01/2025");
            Add(db, "550000", "Banque", true, 99.5, "15/03/2025");

            // change the second record
            db.MoveAbsolute(2);
            db.PutFieldValue(new object[] { "NAME11", "Fournisseurs étrangers", "TOTDEB1", 310.2 });
            db.FlushAndUnLock();

            // index tag NAME in DEMO_ACF.CDX: the first tag is the active order when the table opens
            var byName = new DBClass_ADS.IndexStructure("ACF", "NAME", "", "UPPER(NAME11)",
                DBClass_ADS.IndexStructure.IndexType.idxNone, DBClass_ADS.IndexStructure.IndexDirection.idxAscend);
            if (!db.CreateNewIndexes(byName))
            {
                Console.WriteLine("The index was not created: " + db.GetError());
                return 1;
            }
            db.FileClose("ACF");

            // open it again as a table of the dossier and read it in the order of its index
            db.FileOpen("ACF", "1");
            db.ActivateAlias("ACF");
            Console.WriteLine("{0} ({1} records, order {2})", db.BaseName("ACF"), db.GetRecordCount(), db.sx_Tagname(IntPtr.Zero));
            for (db.MoveTop(); !db.SelectionEof(); db.MoveNext()) Print(db);

            // seek a name in that index
            Console.WriteLine("Seek \"FOURNISSEURS\": {0}", db.SeekKey("FOURNISSEURS") ? "found" : "not found");
            if (!db.SelectionEof()) Print(db);

            // an SQL query over the table; its result is a cursor, read like a table
            string sql = "select NUMBER, NAME11, TOTDEB1 from [ACF] where TOTDEB1 > 100 order by TOTDEB1 desc";
            string[] handles = db.ExecuteSQL(sql).Split(',');   // "statement,cursor"
            Console.WriteLine("SQL {0}:", sql);
            if (handles.Length != 2)
            {
                Console.WriteLine("The query failed: " + db.GetError());
                return 1;
            }
            db.ActivateAlias(handles[1]);
            for (db.MoveTop(); !db.SelectionEof(); db.MoveNext())
                Console.WriteLine("    {0,-10} {1,-30} {2,12:0.00}", db.GetFieldValue("NUMBER"), db.GetFieldValue("NAME11"), db.GetFieldValue("TOTDEB1"));
            db.CloseSqlStatement(new IntPtr(long.Parse(handles[0])));

            db.FileCloseAll();
            db.Disconnect(true);
            return 0;
        }

        private static void Print(DBClass_ADS db)
        {
            var date = db.GetFieldValue("DATE");
            Console.WriteLine("{0,3} {1,-10} {2,-30} {3,-5} {4,12:0.00} {5}",
                db.RecNo(),
                db.GetFieldValue("NUMBER"),
                db.GetFieldValue("NAME11"),
                db.GetFieldValue("ISLOCKED"),
                db.GetFieldValue("TOTDEB1"),
                date is DateTime ? ((DateTime)date).ToString("dd/MM/yyyy", CultureInfo.InvariantCulture) : date);
        }

        private static void Add(DBClass_ADS db, string number, string name, bool locked, double total, string date)
        {
            db.RecordAdd();
            db.PutFieldValue(new object[] { "NUMBER", number, "NAME11", name, "ISLOCKED", locked, "TOTDEB1", total, "DATE", date });
        }
    }
}
