/*
 * Runs one xunit test per table job of DBClass_ADS on an ACF table made through Dossier. The jobs
 * are connecting, opening and closing by alias, moving and locating, reading field layout and
 * values, writing and reopening, copying a structure, field descriptions by language, and error
 * texts. Each test gets a fresh Dossier, and Dispose releases it, so tables and aliases never
 * carry over between tests.
 */
using System;
using System.IO;
using Xunit;

namespace SolnoMex.Tools.Tests
{
    /// <summary>
    /// One test per table job of DBClass_ADS, on the engine stand-in.
    /// </summary>
    public class TableJobTests : IDisposable
    {
        private readonly Dossier d = new Dossier();

        public void Dispose() => d.Dispose();

        [Fact]
        public void Connect_local_works_and_client_server_fails_without_a_server()
        {
            Assert.False(d.Db.IsClientServer());
            // A second DBClass_ADS on the same dossier shows that Initialize fails both in
            // client-server mode, with no server, and in local mode on a folder that is absent.
            var other = new DBClass_ADS(d.Soc, new SocParamAnalytical());
            Assert.False(other.Initialize(d.Folder, "CLIENTSERVER"));
            Assert.False(other.Initialize(Path.Combine(d.Folder, "missing"), "LOCAL"));
            other.Disconnect(true);
        }

        [Fact]
        public void Dossier_tables_open_by_alias_and_close()
        {
            d.CreateAcf(true, "400000");
            d.Db.FileClose("ACF");
            Assert.False(d.Db.IsAlias("ACF"));
            // ACF is closed first, so the next step must open it again. No CSF table was created,
            // and FilesOpenAll leaves that alias unopened.
            d.CreateParam();
            Assert.True(d.Db.OpenFileParam(d.Folder, "ACME", "SHARED"));

            d.Db.FilesOpenAll("1", "SHARED");
            Assert.True(d.Db.IsAlias("PARAM"));
            Assert.True(d.Db.IsAlias("ACF"));
            Assert.False(d.Db.IsAlias("CSF"));
            d.Db.ActivateAlias("ACF");
            Assert.Equal("ACF", d.Db.GetCurrentAlias());
            // The file name joins the company code and the alias, as in ACME_ACF.DBF.
            Assert.EndsWith("ACME_ACF.DBF", d.Db.BaseName("ACF"));
            Assert.True(d.Db.sx_WorkArea("ACF") > 0);
            Assert.Equal("400000", d.Db.GetFieldValue("NUMBER").ToString().Trim());

            d.Db.FileCloseAll();
            Assert.False(d.Db.IsAlias("ACF"));
        }

        [Fact]
        public void Navigation_walks_all_records_and_stops_at_both_ends()
        {
            d.CreateAcf(true, "100", "200", "300", "400", "500");
            int seen = 0;
            // Counts the records in a full top-to-EOF walk. At EOF, RecNo reads 0, and another
            // MoveNext keeps the selection at EOF.
            for (d.Db.MoveTop(); !d.Db.SelectionEof(); d.Db.MoveNext()) seen++;
            Assert.Equal(5, seen);
            Assert.Equal(0, d.Db.RecNo());
            d.Db.MoveNext();
            Assert.True(d.Db.SelectionEof());

            // MovePrevious from EOF lands on the last record, 5.
            d.Db.MovePrevious();
            Assert.Equal(5, d.Db.RecNo());
            d.Db.MoveAbsolute(2);
            d.Db.MovePrevious();
            Assert.False(d.Db.SelectionBof());
            // The first MovePrevious from record 2 reaches record 1 without BOF. Only a move
            // before record 1 sets BOF, and RecNo stays 1.
            d.Db.MovePrevious();
            Assert.True(d.Db.SelectionBof());
            Assert.Equal(1, d.Db.RecNo());

            // '3' matches the value 300 of record 3, because the comparison runs only over the
            // literal's length.
            Assert.True(d.Db.Locate("NUMBER='3'", true));
            Assert.Equal(3, d.Db.RecNo());
            Assert.False(d.Db.Locate("", false));
            Assert.Equal(5, d.Db.GetRecordCount());
        }

        [Fact]
        public void Fields_read_back_as_text_logical_number_and_date()
        {
            d.CreateAcf(true, "400000");
            // The array pairs field names with values and writes them all on the current record in
            // one call.
            Assert.True(d.Db.PutFieldValue(new object[] { "NAME11", "Clients", "ISLOCKED", true, "TOTDEB1", 12.5 }));

            Assert.Equal(5, d.Db.GetFieldsCount());
            Assert.Equal("NUMBER", d.Db.GetFieldName(1));
            Assert.Equal(4, d.Db.GetFieldNum("TOTDEB1"));
            Assert.Equal(40, d.Db.FieldLength("NAME11"));
            Assert.Equal(2, d.Db.FieldDecimals("TOTDEB1"));
            // Field types read as one letter each: two character fields, then logical, numeric and
            // date. The last comes through GetFieldType with the table handle instead of
            // sx_FieldType.
            Assert.Equal("CCLND", d.Db.sx_FieldType("NUMBER") + d.Db.sx_FieldType("NAME11") + d.Db.sx_FieldType("ISLOCKED")
                + d.Db.sx_FieldType("TOTDEB1") + d.Db.GetFieldType("DATE", d.Db.GetCurrentSelectedFileHandle()));

            // A name prefixed with the alias and an arrow reads the same field, and text comes
            // back padded to the 40-character width.
            Assert.Equal("Clients".PadRight(40), d.Db.GetFieldValue("ACF->NAME11"));
            Assert.Equal(true, d.Db.GetFieldValue("ISLOCKED"));
            Assert.Equal(12.5, d.Db.GetFieldValue("TOTDEB1"));
            // A date never written reads as an empty string, while an unknown field name gives
            // null.
            Assert.Equal("", d.Db.GetFieldValue("DATE"));
            Assert.Null(d.Db.GetFieldValue("NOFIELD"));
        }

        [Fact]
        public void Written_records_are_read_back_after_reopening()
        {
            d.CreateAcf(true);
            Assert.True(d.Db.RecordAdd());
            Assert.True(d.Db.PutFieldValue(new object[] { "NUMBER", "400000", "NAME11", "Clients é", "ISLOCKED", true, "TOTDEB1", 12.5 }));
            Assert.True(d.Db.PutFieldValue("DATE", "25/05/2024"));
            // FlushAndUnLock runs before the close, so the reopened table must show the written
            // values. These include the accented text and the date as a DateTime.
            d.Db.FlushAndUnLock();
            d.Db.FileClose("ACF");

            Assert.True(d.Db.OpenFileExternal("ACF", d.AcfFile, "SHARED"));
            d.Db.ActivateAlias("ACF");
            d.Db.MoveTop();
            Assert.Equal("Clients é", d.Db.GetFieldValue("NAME11").ToString().TrimEnd());
            Assert.Equal(true, d.Db.GetFieldValue("ISLOCKED"));
            Assert.Equal(12.5, d.Db.GetFieldValue("TOTDEB1"));
            Assert.Equal(new DateTime(2024, 5, 25), d.Db.GetFieldValue("DATE"));
        }

        [Fact]
        public void Structure_is_copied_to_a_new_table()
        {
            d.CreateAcf(true, "400000");
            string copy = Path.Combine(d.Folder, "COPY.DBF");
            // A return value of 1 marks success. The copy has the same five fields but no records,
            // and it opens under its own alias CPY.
            Assert.Equal(1, d.Db.sx_CopyStructure(copy, "CPY"));

            Assert.True(d.Db.OpenFileExternal("CPY", copy, "SHARED"));
            d.Db.ActivateAlias("CPY");
            Assert.Equal(0, d.Db.GetRecordCount());
            Assert.Equal(5, d.Db.GetFieldsCount());
            Assert.Equal("DATE", d.Db.GetFieldName(5));
            Assert.Equal(40, d.Db.FieldLength("NAME11"));
            Assert.Equal("N", d.Db.sx_FieldType("TOTDEB1"));
            Assert.Equal(2, d.Db.FieldDecimals("TOTDEB1"));
        }

        [Theory]
        [InlineData("", "Numéro")]
        [InlineData("N", "Nummer")]
        [InlineData("E", "Number")]
        public void Field_descriptions_follow_the_language(string language, string expected)
        {
            // An empty language gives French, "N" gives Dutch and "E" gives English, all for the
            // same ACF field.
            d.Db.WbLanguage = language;
            Assert.Equal(expected, d.Db.GetFieldDescription("ACF", "NUMBER"));
        }

        [Fact]
        public void Error_texts_name_the_code()
        {
            // Error texts take the form "Error (code) : message".
            Assert.Equal("Error (5072) : The table is opened read-only", d.Db.ConvertADSErrNumToString(5072));
            // A move on a zero handle fails, and GetError then returns text naming the invalid
            // handle.
            d.Db.MoveAbsolute(1, IntPtr.Zero);
            Assert.Contains("Invalid handle", d.Db.GetError());
            Assert.Equal("Zone libre", d.Db.GetFieldDescription("ACF", "NAME31"));
        }
    }
}
