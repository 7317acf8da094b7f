using Obdalin.Intrastat.Classes;
using SolnoMex.Tools;

namespace Obdalin.Database;

/// <summary>
/// The program's database layer over DBClass_ADS: one connection to a folder of DBF tables.
/// Tables are opened under an alias and handed out as small int handles.
/// </summary>
internal class WbDatabase
{
    private readonly SharedProperties properties;
    private DBClass_ADS db;
    private readonly Dictionary<int, string> aliases = new();
    private int lastHandle;

    /// <summary>
    /// Only an SQL folder (which needs a database server) would set this; a DBF folder never does.
    /// </summary>
    internal bool isSqlFolder { get; private set; }

    /// <param name="sp">gives the company folder when InitConnection gets no path; may be null</param>
    internal WbDatabase(SharedProperties sp)
    {
        properties = sp;
    }

    /// <summary>
    /// Connects locally to the folder (path, else the company folder). dataFile names the host's
    /// folder descriptor ("folder.data", "Org.data"); a DBF folder needs nothing from it. False when
    /// the folder cannot be reached.
    /// </summary>
    internal bool InitConnection(string path, string dataFile, int mode = 0)
    {
        string folder = path ?? properties?.CompagnyPath;
        if (string.IsNullOrEmpty(folder)) return false;
        db = new DBClass_ADS(new SocParam { PathName = folder }, new SocParamAnalytical());
        return db.Initialize(folder, "LOCAL");
    }

    internal bool TableExists(string file)
    {
        return db.tableExists(file);
    }

    /// <summary>
    /// Opens the DBF under the alias, positioned on its first record.
    /// </summary>
    internal bool OpenTable(string file, string alias, out int hTable)
    {
        hTable = 0;
        if (!db.OpenFileExternal(alias, file, "SHARED")) return false;
        hTable = ++lastHandle;
        aliases[hTable] = alias;
        GotoTop(hTable);
        return true;
    }

    /// <summary>
    /// Creates an empty DBF and leaves it open under the alias. Each field is (name, type letter
    /// C/N/L/D, length, decimals).
    /// </summary>
    internal bool CreateTable(string file, string alias, (string name, string type, int len, int dec)[] fields, out int hTable)
    {
        hTable = 0;
        var structure = new DBClass_ADS.FileStructure { Name = Path.GetFileNameWithoutExtension(file), Alias = alias, Path = Path.GetDirectoryName(file) };
        foreach (var (name, type, len, dec) in fields) structure.sx_CreateField(name, type, len, dec);
        if (!db.CreateNewTable(structure, true)) return false;
        hTable = ++lastHandle;
        aliases[hTable] = alias;
        return true;
    }

    private IntPtr Handle(int hTable)
    {
        return db.GetTableHandleFromAlias(aliases[hTable]);
    }

    internal void GotoTop(int hTable)
    {
        db.MoveTop(Handle(hTable));
    }

    internal bool IsTableEOF(int hTable)
    {
        return db.SelectionEof(Handle(hTable));
    }

    internal void Skip(int hTable, int count)
    {
        db.AdsSkipToPos(Handle(hTable), count);
    }

    internal void CloseTable(int hTable)
    {
        db.CloseAlias(aliases[hTable]);
        aliases.Remove(hTable);
    }

    internal FieldInformation[] GetFieldsInformation(int hTable)
    {
        IntPtr handle = Handle(hTable);
        int count = db.GetFieldsCount(handle);
        FieldInformation[] fields = new FieldInformation[count];
        for (int i = 0; i < count; i++)
        {
            string name = db.GetFieldName(i + 1, handle);
            fields[i] = new FieldInformation { Name = name, FieldType = ToFieldType(db.GetFieldType(name, handle)) };
        }
        return fields;
    }

    private static AdsFieldType ToFieldType(string letter)
    {
        switch (letter)
        {
            case "L": return AdsFieldType.Logical;
            case "N": return AdsFieldType.Numeric;
            case "I": return AdsFieldType.Double;
            case "D": return AdsFieldType.Date;
            case "C": return AdsFieldType.String;
            case "M": return AdsFieldType.Memo;
            default: return AdsFieldType.Unknown;
        }
    }

    /// <summary>
    /// The field's text, cut to maxLen characters; "" for an empty or unreadable field.
    /// </summary>
    internal string GetStringValue(int hTable, string field, int maxLen)
    {
        string value = db.GetFieldValue(Handle(hTable), field)?.ToString() ?? string.Empty;
        return value.Length > maxLen ? value.Substring(0, maxLen) : value;
    }

    internal bool GetBoolValue(int hTable, string field)
    {
        return db.GetFieldValue(Handle(hTable), field) is bool b && b;
    }

    internal double GetDoubleValue(int hTable, string field)
    {
        return db.GetFieldValue(Handle(hTable), field) is double d ? d : 0;
    }

    internal bool DeleteRecord(int hTable)
    {
        return db.RecordDelete(Handle(hTable));
    }

    internal bool AppendRecord(int hTable)
    {
        return db.RecordAdd(Handle(hTable));
    }

    internal bool PutValue(int hTable, string field, object value)
    {
        return db.PutFieldValue(Handle(hTable), field, value);
    }

    internal void Flush(int hTable)
    {
        db.FlushAndUnlock(Handle(hTable));
    }

    /// <summary>
    /// The name an SQL folder gives the table of a file: its name without extension.
    /// </summary>
    internal string GetSQLTableName(string file)
    {
        return Path.GetFileNameWithoutExtension(file);
    }
}
