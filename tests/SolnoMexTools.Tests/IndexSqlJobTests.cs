/*
 * Runs xunit tests that build small ACF tables through the Dossier helper, then check the index,
 * seek, scope, filter, query, SQL cursor, prepared statement, USERS cursor and dictionary view
 * calls of DBClass_ADS against the record order they produce. Each test gets a fresh Dossier, and
 * Dispose releases it. Most tests create the table, add records, then set an order or condition
 * before walking. Walk, as the assertions read it, joins the chosen field's values (NUMBER by
 * default) with commas in visit order.
 */
using System;
using System.IO;
using Xunit;
using Ix = SolnoMex.Tools.DBClass_ADS.IndexStructure;

namespace SolnoMex.Tools.Tests
{
    /// <summary>
    /// One test per index, seek, filter, query, SQL and dictionary job of DBClass_ADS, on the
    /// engine stand-in.
    /// </summary>
    public class IndexSqlJobTests : IDisposable
    {
        private readonly Dossier d = new Dossier();

        public void Dispose() => d.Dispose();

        /// <summary>
        /// Adds one tag on ACF and fails the test at once if CreateNewIndexes refuses it, so later
        /// order checks never run on a table without that tag.
        /// </summary>
        private void Index(string tag, string key, Ix.IndexType type = Ix.IndexType.idxNone, Ix.IndexDirection direction = Ix.IndexDirection.idxAscend)
        {
            Assert.True(d.Db.CreateNewIndexes(new Ix("ACF", tag, "", key, type, direction)));
        }

        [Fact]
        public void Indexes_are_made_chosen_and_come_back_with_the_table()
        {
            d.CreateAcf(true);
            d.Add("300", "Banque", 0);
            d.Add("100", "Clients", 0);
            d.Add("200", "CLIENTS", 0);
            Index("NUMBER", "NUMBER");
            // UPPER folds "Clients" and "CLIENTS" to one key, and the unique tag keeps only the
            // first of them (record 100). Descending puts CLIENTS before BANQUE, so the walk below
            // reads 100,300.
            Index("NAME", "UPPER(NAME11)", Ix.IndexType.idxUnique, Ix.IndexDirection.idxDescend);

            // The tag created last is the active one, and IntPtr.Zero asks for the name of that
            // active order.
            Assert.Equal("NAME", d.Db.sx_Tagname(IntPtr.Zero));
            Assert.Equal("UPPER(NAME11)", d.Db.sx_IndexKey());
            Assert.Equal("100,300", d.Walk());
            // Switching to order 1 returns 2, the position of NAME, which was active until this
            // call.
            Assert.Equal(new IntPtr(2), d.Db.sx_SetOrder(new IntPtr(1)));
            Assert.Equal("NUMBER", d.Db.sx_Tagname(IntPtr.Zero));
            Assert.Equal("100,200,300", d.Walk());

            // Closing and reopening checks that both tags are stored with the table and that the
            // first tag, NUMBER, is active after the open.
            d.Db.FileClose("ACF");
            d.Db.FileOpen("ACF", "1");
            d.Db.ActivateAlias("ACF");
            Assert.Equal("NUMBER", d.Db.sx_Tagname(IntPtr.Zero));
            Assert.Equal("100,200,300", d.Walk());
        }

        [Fact]
        public void Seek_finds_a_key_and_a_scope_limits_the_records()
        {
            // Physical order is 300, 100, 200, so the seek on 200 must land on record 3, not on
            // the third key.
            d.CreateAcf(true, "300", "100", "200");
            Index("NUMBER", "NUMBER");
            Assert.True(d.Db.SeekKey("200"));
            Assert.Equal(3, d.Db.RecNo());

            // Bounds "1" and "2" keep keys 100 and 200 and drop 300, and SelectionRecCount counts
            // only what the scope lets through.
            d.Db.sx_SetScope("1", "2");
            Assert.Equal(2, d.Db.SelectionRecCount);
            Assert.Equal("100,200", d.Walk());
        }

        [Fact]
        public void Filters_hide_records_and_Locate_continues_through_them()
        {
            d.CreateAcf(true);
            d.Add("100", "A", 5);
            d.Add("200", "B", 20);
            d.Add("300", "C", 30);
            // Record 100 has TOTDEB1 5, so only 200 and 300 pass. The empty string clears the
            // filter before the next one is set.
            d.Db.SetFilterOnCurrentAlias("TOTDEB1>10");
            Assert.Equal(2, d.Db.SelectionRecCount);
            Assert.Equal("200,300", d.Walk());
            d.Db.SetFilterOnCurrentAlias("");

            d.Db.sx_SetFilter(d.Db.GetCurrentSelectedFileHandle(), "NUMBER<>'200'");
            Assert.Equal("100,300", d.Walk());
            // Locate from the top with TOTDEB1>1 stops on record 1 (5 > 1). Each false call that
            // follows reuses that condition from the next record on.
            Assert.True(d.Db.Locate("TOTDEB1>1", true));
            Assert.Equal(1, d.Db.RecNo());
            // Record 2 would match, but the NUMBER filter still hides it, so the search moves on
            // to record 3. After 3 there is none, and Locate returns false.
            Assert.True(d.Db.Locate("", false));
            Assert.Equal(3, d.Db.RecNo());
            Assert.False(d.Db.Locate("", false));
        }

        [Fact]
        public void A_named_query_brings_its_index_filter_and_scope()
        {
            d.CreateAcf(true);
            d.Add("300", "A", 30);
            d.Add("100", "B", 5);
            d.Add("200", "C", 20);
            d.Add("150", "D", 50);
            Index("NUMBER", "NUMBER");
            // Going back to natural order first shows that ActivateQuery sets the query's own
            // index rather than finding it already active.
            d.Db.sx_SetOrder(IntPtr.Zero);

            // The query bundles tag NUMBER, filter TOTDEB1>10 and scope "1" to "2". Scope keeps
            // 100, 150 and 200, and the filter drops 100 (5), leaving 150,200 in key order.
            d.Db.AddQuery("ACF", "Q1", "NUMBER", "TOTDEB1>10", 0, "1", "2", "");
            Assert.True(d.Db.IsQuery("Q1"));
            d.Db.ActivateQuery("Q1");
            Assert.Equal("NUMBER", d.Db.sx_Tagname(IntPtr.Zero));
            Assert.Equal("150,200", d.Walk());
            d.Db.RemoveQuery("Q1");
            Assert.False(d.Db.IsQuery("Q1"));
        }

        [Fact]
        public void Sql_results_are_read_as_cursors()
        {
            d.CreateAcf(true);
            d.Add("400000", "CLIENTS", 1);
            d.Add("440000", "FOURNISSEURS", 2);
            d.Add("550000", "BANQUE", 3);
            // ExecuteSQL returns the statement handle and the cursor handle as text, joined by a
            // comma. The like '4%' clause keeps 400000 and 440000, and desc order puts 440000
            // first.
            string[] ret = d.Db.ExecuteSQL("select NUMBER,NAME11 from [ACF] where NUMBER like '4%' order by NUMBER desc").Split(',');
            IntPtr cursor = Tools.ConvertStringToIntPtr(ret[1]);
            Assert.Equal(2, d.Db.GetRecordCount(cursor));
            d.Db.ActivateAlias(ret[1]);
            Assert.Equal("FOURNISSEURS,CLIENTS", d.Walk("NAME11"));
            // Closing the statement also ends its cursor, so the same handle then counts 0
            // records.
            d.Db.CloseSqlStatement(Tools.ConvertStringToIntPtr(ret[0]));
            Assert.Equal(0, d.Db.GetRecordCount(cursor));

            string sql = "select NUMBER from [ACF] where TOTDEB1 > 1";
            // The ref string is rewritten so that [ACF] becomes the table's file name. TOTDEB1
            // values 1, 2 and 3 give two rows above 1.
            IntPtr statement = d.Db.CreateSqlStatement(ref sql);
            Assert.Contains("ACME_ACF.DBF", sql);
            Assert.Equal(2, d.Db.GetRecordCount(d.Db.ExecuteSqlStatement(statement)));
        }

        [Fact]
        public void A_prepared_statement_runs_with_table_passwords_and_is_cleared()
        {
            d.CreateAcf(true, "1", "2");
            IntPtr statement;
            // These calls return 0 on success. Encryption and the table password are set on the
            // statement before PrepareSQL, ahead of execution.
            Assert.Equal(0, d.Db.CreateSQLStatement(d.Db.GetHandleLocalConnection(), out statement));
            Assert.Equal(0, d.Db.EnableEncryption(statement, "secret"));
            Assert.Equal(0, d.Db.SetTablePassword(statement, d.AcfFile, "secret"));
            Assert.Equal(0, d.Db.PrepareSQL(statement, "select NUMBER from \"" + d.AcfFile + "\""));
            IntPtr cursor = d.Db.ExecuteSqlStatement(statement);
            Assert.Equal(2, d.Db.GetRecordCount(cursor));

            // ClearParams with the cursor releases it, which the count of 0 afterwards shows.
            d.Db.ClearParams(statement, cursor);
            Assert.Equal(0, d.Db.GetRecordCount(cursor));
        }

        [Fact]
        public void User_and_path_cursors_are_read_from_USERS()
        {
            d.CreateUsers("SYSTEM", "BOB");
            Assert.True(d.Db.OpenFileExternal("USERS", d.UsersFile, "SHARED"));
            d.Db.USER = new User("SYSTEM");

            // Needs USERS open and USER set beforehand. The cursor holds the single SYSTEM row,
            // whose CODESOC is ACME.
            d.Db.LoadUserCursor("SYSTEM");
            d.Db.ActivateAlias(d.Db.UserCursor);
            Assert.Equal(1, d.Db.GetRecordCount());
            Assert.Equal("ACME", d.Db.GetFieldValue("CODESOC").ToString().Trim());

            // The path cursor is a separate handle from the user cursor. Here it holds ACME once,
            // even though two users are in the file.
            d.Db.LoadPathCursor();
            d.Db.ActivateAlias(d.Db.PathCursor.ToString());
            Assert.Equal("ACME", d.Walk("CODESOC"));
        }

        [Fact]
        public void The_dictionary_gives_a_view_to_its_user()
        {
            string dict = Path.Combine(d.Folder, "DOSS.ADD");
            string view = "select * from \"" + d.AcfFile + "\"";
            // The dictionary is a plain text file with one USER line (name and password) and one
            // VIEW line (name, then SQL).
            File.WriteAllText(dict, "USER adssys pw\nVIEW V1 " + view + "\n");
            Assert.Equal(0, d.Db.ConnectWithUser(dict, "adssys", "pw"));

            string sql;
            int len;
            Assert.Equal(0, d.Db.GetViewProperty("V1", out sql, out len));
            // GetViewProperty passes back a length, and only the first len characters of sql are
            // compared to the view text.
            Assert.Equal(view, sql.Substring(0, len));
        }
    }
}
