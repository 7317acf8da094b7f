using System.Data;

namespace Obdalin.Intrastat.Classes;

/// <summary>
/// One grid column: its grid name, the working-table column it shows, the value type, and for
/// combos the code table and the number of characters shown in a closed cell.
/// </summary>
internal class ColumnIntrastat
{
    internal string colName;
    internal string tableColName;
    internal Type dataType;
    internal DataTable dtComboBox;
    internal int formatSize;
    internal Func<bool> validatingAction;
    /// <summary>
    /// Closed combo cells are cut to formatSize while this is set; it is off while the list is open.
    /// </summary>
    internal bool activateFormating = true;

    internal ColumnIntrastat(string colName, string tableColName, Type dataType)
    {
        this.colName = colName;
        this.tableColName = tableColName;
        this.dataType = dataType;
    }

    internal ColumnIntrastat(string colName, string tableColName, Type dataType, Func<bool> validatingAction)
        : this(colName, tableColName, dataType)
    {
        this.validatingAction = validatingAction;
    }

    internal ColumnIntrastat(string colName, string tableColName, Type dataType, DataTable dtComboBox, int formatSize)
        : this(colName, tableColName, dataType)
    {
        this.dtComboBox = dtComboBox;
        this.formatSize = formatSize;
    }
}
