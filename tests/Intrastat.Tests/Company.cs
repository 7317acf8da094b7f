using System.Reflection;
using Obdalin.Intrastat.Classes;
using Xunit;

// The engine keeps its open tables per process and the goods-code cache sits beside the
// program: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Intrastat.Tests;

/// <summary>
/// A copy of the sample company CIE in a fresh temp folder, started as the host starts the
/// program (13 arguments, one comma-joined string).
/// </summary>
public sealed class Company : IDisposable
{
    public readonly string Folder;

    public Company()
    {
        Folder = Path.Combine(Path.GetTempPath(), "intra-" + Guid.NewGuid().ToString("N"), "CIE");
        CopyDirectory(Path.Combine(AppContext.BaseDirectory, "data", "CIE"), Folder);
    }

    public string Args(string software = "OBDALIN", string regime = "D", string civilTo = "202403", string orgPath = "")
        => $"{software},{Folder},CIE,0,F,{regime},202301,202312,202403,{civilTo},,BE,{orgPath}";

    internal SharedProperties Start(string software = "OBDALIN", string regime = "D")
        => new SharedProperties(new[] { Args(software, regime) });

    public string Intrastat(string file) => Path.Combine(Folder, "INTRASTAT", file);

    private static void CopyDirectory(string from, string to)
    {
        Directory.CreateDirectory(to);
        foreach (string file in Directory.GetFiles(from)) File.Copy(file, Path.Combine(to, Path.GetFileName(file)));
        foreach (string dir in Directory.GetDirectories(from)) CopyDirectory(dir, Path.Combine(to, Path.GetFileName(dir)));
    }

    public void Dispose()
    {
        try { Directory.Delete(Path.GetDirectoryName(Folder), true); } catch (IOException) { }
    }

    /// <summary>
    /// A private field of a window or control (the designer keeps its controls private).
    /// </summary>
    public static T Get<T>(object owner, string name)
    {
        for (Type t = owner.GetType(); t != null; t = t.BaseType)
        {
            FieldInfo f = t.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
            if (f != null) return (T)f.GetValue(owner);
        }
        throw new MissingFieldException(owner.GetType().Name, name);
    }
}
