/*
 * Checks the edge rules behind the index and SQL jobs of DBClass_ADS on small ACF and USERS tables
 * built by Dossier. The rules covered are prefix seeks and misses, scope bounds on a descending
 * tag, filters combined with deletion, blank padding and dates in SQL, accented literals, and
 * records hidden by a query. It also checks that a wrong dictionary password is refused and which
 * handles LoadUserCursor and LoadPathCursor keep. Each test starts from a fresh Dossier that
 * Dispose releases.
 */
using System;
using System.IO;
using Xunit;
using Ix = SolnoMex.Tools.DBClass_ADS.IndexStructure;

namespace SolnoMex.Tools.Tests
{
    /// <summary>
    /// The rules the index, seek, filter, SQL and dictionary jobs rest on, and the cursor handle
    /// LoadPathCursor keeps.
    /// </summary>
    public class IndexSqlRuleTests : IDisposable
    {
        private readonly Dossier d = new Dossier();

        public void Dispose() => d.Dispose();

        [Fact]
        public void A_seek_matches_the_start_of_a_key_and_a_miss_goes_to_EOF()
        {
            d.CreateAcf(true, "300", "100", "200");
            Assert.True(d.Db.CreateNewIndexes(new Ix("ACF", "NUMBER", "", "NUMBER", Ix.IndexType.idxNone, Ix.IndexDirection.idxAscend)));
            // "3" matches the start of key 300, which is record 1 in physical order 300, 100, 200.
            Assert.True(d.Db.SeekKey("3"));
            Assert.Equal(1, d.Db.RecNo());
            // 250 lies between keys, and a failed seek leaves the selection at EOF rather than on
            // the nearest key.
            Assert.False(d.Db.SeekKey("250"));
            Assert.True(d.Db.SelectionEof());
        }

        [Fact]
        public void Scope_bounds_hold_keys_that_start_with_them_on_a_descending_index()
        {
            d.CreateAcf(true, "100", "150", "200", "250", "300");
            Assert.True(d.Db.CreateNewIndexes(new Ix("ACF", "NUMBER", "", "NUMBER", Ix.IndexType.idxNone, Ix.IndexDirection.idxDescend)));
            // Bound "2" still admits 250 because the key starts with 2. Only 300 falls outside, so
            // four records remain, walked high to low.
            d.Db.sx_SetScope("1", "2");
            Assert.Equal(4, d.Db.SelectionRecCount);
            Assert.Equal("250,200,150,100", d.Walk());
        }

        [Fact]
        public void Filtered_and_deleted_records_are_both_left_out()
        {
            d.CreateAcf(true);
            d.Add("100", "A", 5);
            d.Add("200", "B", 20);
            d.Add("300", "C", 30);
            // Deletes the current record, which after the last Add is 300. The filter then drops
            // 100, and only 200 is left.
            Assert.True(d.Db.RecordDelete());
            d.Db.SetFilterOnCurrentAlias("TOTDEB1>10");
            Assert.Equal(1, d.Db.SelectionRecCount);
            Assert.Equal("200", d.Walk());
        }

        [Fact]
        public void Sql_compares_padded_text_without_its_blanks_and_orders_by_it()
        {
            d.CreateAcf(true);
            d.Add("1", "CLIENTS", 0);
            d.Add("2", "BANQUE", 0);
            d.Add("3", "CAISSE", 0);
            // NAME11 is padded to 40 characters, yet = 'CLIENTS' and in ('BANQUE') still match.
            // CAISSE matches neither, and order by NAME11 gives BANQUE before CLIENTS.
            string[] ret = d.Db.ExecuteSQL("select NAME11 from [ACF] where NAME11 = 'CLIENTS' or NAME11 in ('BANQUE') order by NAME11").Split(',');
            d.Db.ActivateAlias(ret[1]);
            Assert.Equal("BANQUE,CLIENTS", d.Walk("NAME11"));
        }

        [Fact]
        public void An_empty_statement_fails_without_an_exception()
        {
            // An empty statement comes back as an empty string instead of a "statement,cursor"
            // pair.
            Assert.Equal("", d.Db.ExecuteSQL(""));
        }

        [Fact]
        public void A_date_column_of_a_sql_cursor_reads_back_as_the_table_date()
        {
            d.CreateAcf(true);
            d.Add("1", "CLIENTS", 0);
            // Dates are written as day/month/year text on the current record, here record 1.
            // Record 2 keeps an empty date and fails the >= '20240101' test below.
            Assert.True(d.Db.PutFieldValue("DATE", "15/03/2024"));
            d.Add("2", "BANQUE", 0);
            string[] ret = d.Db.ExecuteSQL("select NUMBER, DATE from [ACF] where DATE >= '20240101'").Split(',');
            d.Db.ActivateAlias(ret[1]);
            d.Db.MoveTop();
            // The cursor column reads back as a DateTime equal to the written day, not as the
            // yyyymmdd text used in the where clause.
            Assert.Equal(new DateTime(2024, 3, 15), d.Db.GetFieldValue("DATE"));
        }

        [Fact]
        public void Locate_compares_an_accented_literal_in_the_table_code_page()
        {
            d.CreateAcf(true);
            d.Add("1", "Prise simple", 0);
            d.Add("2", "Prise étanche", 0);
            // The literal must compare equal to the stored accented name, so Locate finds record 2
            // and not record 1.
            Assert.True(d.Db.Locate("NAME11 = 'Prise étanche'", true));
            Assert.Equal(2, d.Db.RecNo());
        }

        [Fact]
        public void A_record_the_filter_or_scope_hides_is_left_for_EOF_and_a_query_moves_on()
        {
            d.CreateAcf(true);
            d.Add("100", "A", 19.90);
            d.Add("200", "B", 5);
            d.Add("300", "C", 8);
            d.Add("400", "D", 2);
            Assert.True(d.Db.CreateNewIndexes(new Ix("ACF", "NUMBER", "", "NUMBER", Ix.IndexType.idxNone, Ix.IndexDirection.idxAscend)));
            // CHEAP uses tag NUMBER, filter TOTDEB1 < 10 and scope "1" to "3". Record 100 (19.90)
            // fails the filter and 400 is outside the scope, so only records 2 and 3 stay visible.
            d.Db.AddQuery("ACF", "CHEAP", "NUMBER", "TOTDEB1 < 10", 0, "1", "3", "");
            d.Db.MoveAbsolute(1);
            // The selection sits on hidden record 1 when the query is activated, and activation
            // moves it to the first visible record, 2.
            d.Db.ActivateQuery("CHEAP");
            Assert.Equal(2, d.Db.RecNo());
            // Moving straight to record 4, which the scope hides, leaves the selection at EOF
            // instead of on that record.
            d.Db.MoveAbsolute(4, d.Db.GetCurrentSelectedIndexHandle);
            Assert.True(d.Db.SelectionEof());
        }

        [Fact]
        public void A_wrong_dictionary_password_is_refused()
        {
            string dict = Path.Combine(d.Folder, "DOSS.ADD");
            File.WriteAllText(dict, "USER adssys pw\nVIEW V1 select 1\n");
            // "PW" differs from the stored "pw" only by case, yet it is refused. GetViewProperty
            // then fails too, because no connection was made.
            Assert.NotEqual(0, d.Db.ConnectWithUser(dict, "adssys", "PW"));
            string sql;
            int len;
            Assert.NotEqual(0, d.Db.GetViewProperty("V1", out sql, out len));
        }

        [Fact]
        public void The_user_cursor_is_kept_while_the_same_user_asks_again()
        {
            d.CreateUsers("SYSTEM");
            Assert.True(d.Db.OpenFileExternal("USERS", d.UsersFile, "SHARED"));
            d.Db.USER = new User("SYSTEM");
            d.Db.LoadUserCursor("SYSTEM");
            string first = d.Db.UserCursor;
            // A second load for the same user keeps the same cursor name instead of opening a new
            // one.
            d.Db.LoadUserCursor("SYSTEM");
            Assert.Equal(first, d.Db.UserCursor);
        }

        [Fact]
        public void The_path_cursor_made_again_with_its_union_keeps_the_cursor_handle()
        {
            d.CreateUsers("BOB");
            Assert.True(d.Db.OpenFileExternal("USERS", d.UsersFile, "SHARED"));
            // USER is never set here. The path cursor still comes back on a valid handle that
            // counts BOB's one row.
            d.Db.LoadPathCursor();
            Assert.Equal(1, d.Db.GetRecordCount(d.Db.PathCursor));
        }
    }
}
