/*
 * Tests how SharedProperties reads its start arguments, its parameter files and its code tables,
 * each against a fresh Company folder. Cache is the goods-code file beside the test binaries, and
 * tests that need it rebuilt delete it first. One test writes a FoxPro memory file with MemVar
 * before the start. This checks its conversion to intra2.config as well as the mapping between
 * list rows and Ids.
 */
using System.Data;
using Obdalin.Intrastat.Classes;
using Xunit;

namespace Intrastat.Tests;

/// <summary>
/// The rules the jobs rest on: arguments, parameter files, code tables, goods codes, rows.
/// </summary>
public class GridRuleTests
{
    /// <summary>
    /// The cache lies next to the running assembly, not in the company folder or the working
    /// directory.
    /// </summary>
    private static readonly string Cache = Path.Combine(AppContext.BaseDirectory, "intrastat.xml");

    [Fact]
    public void Goods_codes_built_from_the_table_are_keyed_by_code()
    {
        // Deleting the cache first makes the start build the goods codes from the table rather
        // than read an earlier run's file.
        File.Delete(Cache);
        using var company = new Company();
        SharedProperties sp = company.Start();

        // One code needs a weight and the other does not, so the lookup tells the codes apart.
        Assert.True(sp.IsCodeWithWeight("73181595"));
        Assert.False(sp.IsCodeWithWeight("85171300"));
    }

    [Fact]
    public void Goods_code_cache_is_written_beside_the_program()
    {
        File.Delete(Cache);
        string cwd = Environment.CurrentDirectory;
        using var company = new Company();
        try
        {
            // Moving the working directory into the company folder lets the checks below tell the
            // program's folder from the working one. The finally block restores it even if the
            // start throws.
            Environment.CurrentDirectory = company.Folder;
            company.Start();
        }
        finally { Environment.CurrentDirectory = cwd; }

        Assert.True(File.Exists(Cache));
        Assert.False(File.Exists(Path.Combine(company.Folder, "intrastat.xml")));
    }

    [Fact]
    public void Arguments_are_read_by_position()
    {
        using var company = new Company();
        // The ninth and tenth entries, 202402 and 202403, come back as CivilPeriodFrom 022024 and
        // CivilPeriodTo 032024: year-month turned into month-year.
        string[] args = { "OTHER", company.Folder, "CIE", "0", "N", "A", "202301", "202312", "202402", "202403", "", "", "" };
        SharedProperties sp = new(args);

        Assert.Equal("nl", sp.CultureName);
        Assert.Equal(SharedProperties.K_ARRIVAL, (int)sp.regimeSelected);
        Assert.Equal("022024", sp.CivilPeriodFrom);
        Assert.Equal("032024", sp.CivilPeriodTo);
        Assert.Equal("BE", sp.Legislation);
        Assert.Null(sp.obdalinData);
        // from 2022 the two-digit transaction codes; the own country is no partner
        Assert.Equal("11", sp.dtTransactionType.Rows[0]["Id"]);
        Assert.Null(sp.dtCountry.Rows.Find("BE"));
    }

    [Fact]
    public void A_missing_company_folder_is_reported()
    {
        // Here the arguments come as a single comma-separated string. A company path that does not
        // exist throws a plain Exception with this message.
        var ex = Assert.Throws<Exception>(() => new SharedProperties(new[] { "OBDALIN,/nonexistent/CIE,CIE,0,F,D,202301,202312,202403,202403,,BE," }));
        Assert.Equal("Error while connecting to the database", ex.Message);
    }

    [Fact]
    public void Old_mem_parameters_are_converted_to_config()
    {
        using var company = new Company();
        // intra2.mem is written before the start so that the start finds it and converts it.
        using (var w = new BinaryWriter(File.Create(company.Intrastat("intra2.mem"))))
        {
            MemVar(w, "IS_FRET", 'N', 8, 0, () => w.Write(4.0));          // 1-based row of the list: Id 4
            MemVar(w, "IS_FLOWCOUNT", 'N', 8, 0, () => w.Write(2.0));
            MemVar(w, "IS_ASKMODE", 'L', 1, 0, () => w.Write((byte)1));
            // The value ends in CR and NUL, and the expected name CIE SA shows that both are
            // dropped on reading.
            MemVar(w, "IS_NAME", 'C', 8, 0, () => w.Write(System.Text.Encoding.ASCII.GetBytes("CIE SA\r\0")));
            MemVar(w, "IS_SKIPBLANKSTATID", 'L', 1, 0, () => w.Write((byte)1));   // long name
            // 0x1A marks the end of the variables.
            w.Write((byte)0x1A);
        }
        SharedProperties sp = company.Start();

        // fret holds a row index; the Id of that row is the 4 that was written.
        Assert.Equal("4", sp.dtFret.Rows[sp.fret]["Id"]);
        Assert.Equal(2, sp.flowCount);
        Assert.True(sp.askMode);
        Assert.True(sp.skipBlankStatId);
        Assert.Equal("CIE SA", sp.name);
        // The converted settings are saved as XML holding the Id, not the row index.
        Assert.Contains("<fret>4</fret>", File.ReadAllText(company.Intrastat("intra2.config")));
    }

    [Fact]
    public void Config_ids_map_to_list_rows_and_back()
    {
        using var company = new Company();
        File.WriteAllText(company.Intrastat("intra2.config"), "<intra2><fret>7</fret><region>9</region><flowCount>1</flowCount></intra2>");
        SharedProperties sp = company.Start();

        // Id 7 maps to row index 5. Id 9 is not in the region list, so region falls to 0, and
        // saving writes that row's Id 1 instead of 9.
        Assert.Equal(5, sp.fret);      // Id 7 is the sixth transport mode
        Assert.Equal(0, sp.region);    // an unknown Id falls back to the first row
        sp.SaveParamToFile();
        string saved = File.ReadAllText(company.Intrastat("intra2.config"));
        Assert.Contains("<fret>7</fret>", saved);
        Assert.Contains("<region>1</region>", saved);
    }

    /// <summary>
    /// One variable of a FoxPro memory file: 32-byte header (a name over 10 characters goes after it
    /// with its length), then the value.
    /// </summary>
    private static void MemVar(BinaryWriter w, string name, char type, int length, int decimals, Action value)
    {
        byte[] header = new byte[32];
        bool longName = name.Length > 10;
        // A name of up to 10 characters sits at the start of the header. A longer one leaves those
        // bytes zero and follows the header with a ushort length.
        if (!longName) System.Text.Encoding.ASCII.GetBytes(name).CopyTo(header, 0);
        // Byte 11 holds the type letter with the high bit set, so 'N' (0x4E) becomes 0xCE.
        header[11] = (byte)(type | 0x80);
        header[16] = (byte)length;
        header[17] = (byte)decimals;
        w.Write(header);
        if (longName)
        {
            w.Write((ushort)name.Length);
            w.Write(System.Text.Encoding.ASCII.GetBytes(name));
        }
        // The caller's action writes the value bytes right after the header or the long name.
        value();
    }
}
