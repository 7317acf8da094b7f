/*
 * Tests the rules the table jobs of DBClass_ADS rest on, using ACF, PARAM and USERS tables built
 * through Dossier or directly with FileStructure. The rules cover deleted records, values that fit
 * a field or are refused, read-only opens, and the refusals of OpenUserFile. They also cover the
 * extended structure table, MoveTop and Flush on a given table, PARAM across FileCloseAll and
 * FilesOpenAll, and the stored file name. Each test starts from a fresh Dossier that Dispose
 * releases.
 */
using System;
using System.IO;
using Xunit;

namespace SolnoMex.Tools.Tests
{
    /// <summary>
    /// The rules the table jobs rest on.
    /// </summary>
    public class TableRuleTests : IDisposable
    {
        private readonly Dossier d = new Dossier();

        public void Dispose() => d.Dispose();

        [Fact]
        public void Deleted_records_are_hidden_but_still_in_the_file()
        {
            d.CreateAcf(true, "100", "200", "300");
            d.Db.MoveAbsolute(2);
            // Record 2 is deleted, and both counts below then read 2. Only the count with
            // ADS_IGNOREFILTERS still sees all 3 records in the file.
            Assert.True(d.Db.RecordDelete());
            Assert.Equal(2, d.Db.GetRecordCount());
            Assert.Equal(2, d.Db.SelectionRecCount);
            int lRet;
            Assert.Equal(3, d.Db.GetRecordCount(d.Db.GetCurrentSelectedFileHandle(), DBClass_ADS.ADS_IGNOREFILTERS, out lRet));

            d.Db.MoveTop();
            // Navigation skips the deleted record in both directions: 1 to 3 forward, then 3 to 1
            // back.
            d.Db.MoveNext();
            Assert.Equal(3, d.Db.RecNo());
            d.Db.MovePrevious();
            Assert.Equal(1, d.Db.RecNo());
        }

        /// <summary>
        /// Each row gives a field, a value, whether the write succeeds and the text read back. Text
        /// is cut to 40 characters. 1e15 is refused, leaving 0. -1234.567 is rounded to two
        /// decimals and printed by Convert.ToString with the current culture's separator. 31/02 is
        /// not a date, and an unknown field gives false and null.
        /// </summary>
        [Theory]
        [InlineData("NAME11", "0123456789012345678901234567890123456789+", true, "0123456789012345678901234567890123456789")]
        [InlineData("TOTDEB1", 1e15, false, "0")]
        [InlineData("TOTDEB1", -1234.567, true, "-1234,57")]
        [InlineData("DATE", "31/02/2024", false, "")]
        [InlineData("NOFIELD", "x", false, null)]
        public void Values_are_fitted_to_the_field_or_refused(string field, object value, bool stored, string readBack)
        {
            d.CreateAcf(true, "1");
            Assert.Equal(stored, d.Db.PutFieldValue(field, value));
            var got = d.Db.GetFieldValue(field);
            Assert.Equal(readBack, got == null ? null : Convert.ToString(got));
        }

        [Fact]
        public void A_read_only_table_refuses_writes()
        {
            d.CreateAcf(true, "1");
            d.Db.FileClose("ACF");
            // The same file opens under the alias RO with READONLY. Adding, writing and deleting
            // all return false, and the record count stays 1.
            Assert.True(d.Db.OpenFileExternal("RO", d.AcfFile, "READONLY"));
            d.Db.ActivateAlias("RO");
            Assert.False(d.Db.RecordAdd());
            d.Db.MoveTop();
            Assert.False(d.Db.PutFieldValue("NUMBER", "2"));
            Assert.False(d.Db.RecordDelete());
            Assert.Equal(1, d.Db.GetRecordCount());
        }

        [Fact]
        public void The_users_file_check_refuses()
        {
            string ini = Path.Combine(d.Folder, "obdalin.ini");
            d.Db.CurrentIniFile = new Ini { FileName = ini };
            // OpenUserFile takes the USERS folder and the serial from the Install section of this
            // ini file. With no USERS.DBF there, it returns false.
            File.WriteAllText(ini, "[Install]\nUserDbfPath=" + d.Folder + "\nSerial=ABCDEFGHIJ\n");
            Assert.False(d.Db.OpenUserFile(false));             // no USERS.DBF

            var fs = new DBClass_ADS.FileStructure { Name = "USERS", Alias = "USERS", Path = d.Folder };
            fs.sx_CreateField("NAME", "C", 15, 0);
            fs.sx_CreateField("CODESOC", "C", 10, 0);
            fs.sx_CreateField("PATH", "C", 40, 0);
            // The USERS table is created here without encryption and holds one SYSTEM row.
            Assert.True(d.Db.CreateNewTable(fs, true));
            d.Db.RecordAdd();
            d.Db.PutFieldValue(new object[] { "NAME", "SYSTEM", "CODESOC", "ACME" });
            d.Db.FileClose("USERS");

            Assert.False(d.Db.OpenUserFile(false));             // a key from the serial reads nothing
            File.WriteAllText(ini, "[Install]\nUserDbfPath=" + d.Folder + "\nSerial=ABC\n");
            Assert.False(d.Db.OpenUserFile(false));             // serial too short

            Assert.True(d.Db.OpenFileExternal("USERS", Path.Combine(d.Folder, "USERS.DBF"), "SHARED"));
            d.Db.ActivateAlias("USERS");
            // Opened directly by path, the same table finds the SYSTEM record, so the earlier
            // false results come from the serial and not from a missing file.
            Assert.True(d.Db.Locate("NAME='SYSTEM'", true));   // in clear the record is there
        }

        [Fact]
        public void OpenFileExternal_with_return_order_opens_on_no_forced_connection()
        {
            d.CreateAcf(true, "1");
            d.Db.FileClose("ACF");
            // With PathName emptied, the open with the fourth argument true must still succeed.
            d.Soc.PathName = "";
            Assert.True(d.Db.OpenFileExternal("ACF", d.AcfFile, "SHARED", true));
        }

        [Fact]
        public void Structure_table_lists_every_field_from_the_first()
        {
            d.CreateAcf(true, "1");
            string stru = Path.Combine(d.Folder, "STRU");
            // The extended copy writes one record per source field, in field order. FIELD_LEN is
            // numeric, so the date's width of 8 reads back as the double 8.0.
            Assert.Equal(1, d.Db.sx_CopyStructureExtended(stru));
            Assert.True(d.Db.OpenFileExternal("STRU", stru + ".DBF", "SHARED"));
            d.Db.ActivateAlias("STRU");
            Assert.Equal(5, d.Db.GetRecordCount());
            d.Db.MoveTop();
            Assert.Equal("NUMBER", d.Db.GetFieldValue("FIELD_NAME").ToString().Trim());
            d.Db.MoveAbsolute(5);
            Assert.Equal("DATE", d.Db.GetFieldValue("FIELD_NAME").ToString().Trim());
            Assert.Equal("D", d.Db.GetFieldValue("FIELD_TYPE"));
            Assert.Equal(8.0, d.Db.GetFieldValue("FIELD_LEN"));
        }

        [Fact]
        public void A_created_table_selected_later_is_read_as_a_table()
        {
            // The table is created without being selected here. Selecting it later must still give
            // its five fields and allow an add.
            d.CreateAcf(false);
            d.Db.ActivateAlias("ACF");
            Assert.Equal(5, d.Db.GetFieldsCount());
            Assert.True(d.Db.RecordAdd());
        }

        [Fact]
        public void MoveTop_goes_to_the_top_of_the_table_it_is_given()
        {
            d.CreateAcf(true, "1", "2", "3");
            d.Db.MoveAbsolute(3);
            // The handle names the table to move. The selection goes from record 3 back to record
            // 1.
            d.Db.MoveTop(d.Db.GetTableHandleFromAlias("ACF"));
            Assert.Equal(1, d.Db.RecNo());
        }

        [Fact]
        public void Flush_flushes_the_current_table()
        {
            d.CreateAcf(true, "1");
            // ErrorLog collects errors only while the using block is open, so an empty list shows
            // that Flush on the current table logged nothing.
            using (var log = new ErrorLog())
            {
                d.Db.Flush();
                Assert.Empty(log.Errors);
            }
        }

        [Fact]
        public void FileCloseAll_keeps_PARAM_open_when_asked()
        {
            d.CreateParam();
            Assert.True(d.Db.OpenFileParam(d.Folder, "ACME", "SHARED"));
            IntPtr param = d.Db.GetTableHandleFromAlias("PARAM");

            // With true, PARAM stays open, and its handle still reports 2 fields. The test closes
            // the handle itself afterwards.
            d.Db.FileCloseAll(true);
            Assert.Equal(2, d.Db.GetFieldsCount(param));
            d.Db.CloseAlias(param);
        }

        [Fact]
        public void FilesOpenAll_opens_the_dossier_tables_with_no_PARAM_open()
        {
            d.CreateAcf(true, "400000");
            d.Db.FileClose("ACF");
            // PARAM was never opened, yet FilesOpenAll still opens ACF.
            d.Db.FilesOpenAll("1", "SHARED");
            Assert.True(d.Db.IsAlias("ACF"));
        }

        [Fact]
        public void A_PARAM_table_that_fails_to_open_is_not_reported_open()
        {
            // No PARAM file exists, so the open fails and no PARAM alias may be left behind.
            Assert.False(d.Db.OpenFileParam(d.Folder, "ACME", "SHARED"));
            Assert.False(d.Db.IsAlias("PARAM"));
        }

        [Fact]
        public void A_created_table_is_recorded_under_its_file_name()
        {
            d.CreateAcf(true);
            // The stored path joins the folder and the file name with a backslash.
            Assert.Equal(d.Folder + "\\ACME_ACF.DBF", d.Db.BaseOf("ACF"));
        }
    }
}
