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
    /// Answers the next message box (shown modally by the code under test) with the result.
    /// </summary>
    public static void Answer(DialogResult result)
    {
        var timer = new System.Windows.Forms.Timer { Interval = 100 };
        timer.Tick += (s, e) =>
        {
            Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm");
            if (box == null) return;
            timer.Stop();
            box.DialogResult = result;
        };
        timer.Start();
    }

    /// <summary>
    /// Calls a private method of a window or control.
    /// </summary>
    public static object Call(object owner, string name, params object[] args)
        => owner.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(owner, args);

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
