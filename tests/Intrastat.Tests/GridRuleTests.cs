using System.Data;
using Obdalin.Intrastat.Classes;
using Xunit;

namespace Intrastat.Tests;

/// <summary>
/// The rules the jobs rest on: arguments, parameter files, code tables, goods codes, rows.
/// </summary>
public class GridRuleTests
{
    private static readonly string Cache = Path.Combine(AppContext.BaseDirectory, "intrastat.xml");

    [Fact]
    public void Goods_codes_built_from_the_table_are_keyed_by_code()
    {
        File.Delete(Cache);
        using var company = new Company();
        SharedProperties sp = company.Start();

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
            Environment.CurrentDirectory = company.Folder;
            company.Start();
        }
        finally { Environment.CurrentDirectory = cwd; }

        Assert.True(File.Exists(Cache));
        Assert.False(File.Exists(Path.Combine(company.Folder, "intrastat.xml")));
    }
}
