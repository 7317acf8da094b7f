namespace Obdalin.Intrastat.Classes;

/// <summary>
/// The company's own parameters as the host keeps them: the PARAM table (ID, VALUE) of the
/// company folder, read once.
/// </summary>
internal class ObdalinData
{
    private readonly Dictionary<string, string> parameters = new(StringComparer.OrdinalIgnoreCase);

    internal ObdalinData(SharedProperties properties)
    {
        var database = properties.database;
        string file = Path.Combine(properties.CompagnyPath, properties.CompagnyCode + "_PARAM.DBF");
        if (database.OpenTable(file, "PARAM", out int hTable))
        {
            while (!database.IsTableEOF(hTable))
            {
                string id = database.GetStringValue(hTable, "ID", 500).Trim();
                if (!parameters.ContainsKey(id))
                    parameters.Add(id, database.GetStringValue(hTable, "VALUE", 500).TrimEnd());
                database.Skip(hTable, 1);
            }
            database.CloseTable(hTable);
        }
    }

    /// <summary>
    /// The value of the parameter, "" when the company has none.
    /// </summary>
    internal string GetParam(string name)
    {
        return parameters.TryGetValue(name, out string value) ? value : string.Empty;
    }
}
