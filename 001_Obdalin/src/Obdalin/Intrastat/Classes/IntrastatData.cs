/*
 * Loads the declaration lines of the selected regime from a DBF working table into a DataTable,
 * and writes them back to that table. GetIntrastatPathFile builds the table's path and, when
 * asked, creates an empty table with the fixed field list. LoadIntrastat opens the table through
 * the shared properties.database and maps each field's engine type to a column type. It then reads
 * every record, numbers the rows and fills blank code columns from the parameter defaults.
 * SaveDataToTable deletes the stored records and appends one record per DataTable row. Both
 * methods close the table they opened before returning.
 */
using System.Data;
using Obdalin.Database;

namespace Obdalin.Intrastat.Classes;

/// <summary>
/// The declaration lines of the regime: the working table the host prepares in the company's
/// INTRASTAT folder, &lt;CompanyCode&gt;_INTRA&lt;A|D&gt;.DBF, loaded into dataTable and written back.
/// </summary>
internal class IntrastatData
{
    /// <summary>
    /// Creating, loading and saving all use this alias. The table that creation leaves open is
    /// closed before the caller reopens it under the same alias.
    /// </summary>
    private const string K_ALIAS = "INTRA";

    internal SharedProperties properties;
    /// <summary>
    /// Stays null until LoadIntrastat runs, and SaveDataToTable writes whatever it holds.
    /// </summary>
    internal DataTable dataTable;

    /// <summary>
    /// Fields of a working table made empty when the host has prepared none.
    /// </summary>
    private static readonly (string name, string type, int len, int dec)[] tableFields =
    {
        ("JNL", "C", 5, 0), ("NUMBER", "C", 10, 0), ("CUSTID", "C", 10, 0), ("VATNUMBER", "C", 20, 0),
        ("LIB", "C", 40, 0), ("COUNTRY", "C", 2, 0), ("EXPEDIT", "C", 1, 0), ("TRANSACT", "C", 2, 0),
        ("STATID", "C", 8, 0), ("REGIO", "C", 1, 0), ("ORIGIN", "C", 2, 0), ("QTY", "N", 15, 3),
        ("UNIT", "C", 5, 0), ("WEIGHT", "N", 15, 3), ("AMOUNT", "N", 15, 2), ("DLVTERM", "C", 3, 0)
    };

    internal IntrastatData(SharedProperties properties)
    {
        this.properties = properties;
    }

    /// <summary>
    /// Path of the working table; with create, a missing table is made empty first.
    /// </summary>
    internal string GetIntrastatPathFile(bool create)
    {
        // With CompagnyCode "CIE" and Regime "D", the path is
        // <CompagnyPath>\INTRASTAT\CIE_INTRAD.DBF.
        string file = Path.Combine(properties.CompagnyPath, "INTRASTAT", properties.CompagnyCode + "_INTRA" + properties.Regime + ".DBF");
        if (create && !properties.database.TableExists(file))
        {
            // CreateTable leaves the new table open, so it is closed here. If creation fails, the
            // path is still returned, the later OpenTable fails, and loading yields an empty
            // table.
            if (properties.database.CreateTable(file, K_ALIAS, tableFields, out int hTable))
                properties.database.CloseTable(hTable);
        }
        return file;
    }

    /// <summary>
    /// Logical fields become bool columns, numbers decimal, the rest trimmed text; columnLine
    /// numbers the rows from 1. Blank transaction, transport, region and delivery terms take the
    /// defaults of the parameters.
    /// </summary>
    internal void LoadIntrastat()
    {
        WbDatabase database = properties.database;
        dataTable = new DataTable("INTRASTAT");
        // If the table cannot be opened, dataTable gets no field columns and no rows, only
        // columnLine.
        if (database.OpenTable(GetIntrastatPathFile(true), K_ALIAS, out int hTable))
        {
            var fields = database.GetFieldsInformation(hTable);
            foreach (var field in fields)
            {
                switch (field.FieldType)
                {
                    case AdsFieldType.Logical:
                        dataTable.Columns.Add(field.Name, typeof(bool));
                        break;
                    case AdsFieldType.Numeric:
                    case AdsFieldType.Double:
                    case AdsFieldType.Integer:
                        dataTable.Columns.Add(field.Name, typeof(decimal));
                        break;
                    default:
                        dataTable.Columns.Add(field.Name, typeof(string));
                        break;
                }
            }
            while (!database.IsTableEOF(hTable))
            {
                object[] values = new object[fields.Length];
                for (int c = 0; c < fields.Length; c++)
                {
                    switch (fields[c].FieldType)
                    {
                        case AdsFieldType.Logical:
                            values[c] = database.GetBoolValue(hTable, fields[c].Name);
                            break;
                        case AdsFieldType.Numeric:
                        case AdsFieldType.Double:
                        case AdsFieldType.Integer:
                            // Casting double to decimal throws OverflowException for values
                            // outside decimal's range; Generate does not catch this here.
                            values[c] = (decimal)database.GetDoubleValue(hTable, fields[c].Name);
                            break;
                        default:
                            // Text is cut to 500 characters before trimming.
                            values[c] = database.GetStringValue(hTable, fields[c].Name, 500).Trim();
                            break;
                    }
                }
                dataTable.Rows.Add(values);
                database.Skip(hTable, 1);
            }
            database.CloseTable(hTable);
        }

        // columnLine is added after the rows, so it is the last column and is not part of the
        // value arrays. It is not a table field, so saving never writes it.
        dataTable.Columns.Add("columnLine", typeof(Int64));
        for (int i = 0; i < dataTable.Rows.Count; i++)
        {
            DataRow row = dataTable.Rows[i];
            row["columnLine"] = i + 1;
            // SetDefault only fills an empty cell, so a code stored in the table wins over the
            // parameter default.
            SetDefault(row, "TRANSACT", properties.dtTransactionType, properties.transactionType);
            SetDefault(row, "EXPEDIT", properties.dtFret, properties.fret);
            SetDefault(row, "REGIO", properties.dtRegion, properties.region);
            SetDefault(row, "DLVTERM", properties.dtDeliveryTerm, properties.dlvTerm);
        }
        // Line numbers and defaults are accepted here, so they do not count as user edits.
        dataTable.AcceptChanges();
    }

    private void SetDefault(DataRow row, string column, DataTable codes, int index)
    {
        // DBNull gives "" from ToString, so a null cell also counts as blank.
        if (!dataTable.Columns.Contains(column) || !string.IsNullOrEmpty(row[column].ToString())) return;
        // index is a row position in the code table; index 2 takes the Id of its third row. An
        // out-of-range value such as -1 leaves the cell blank.
        if (index >= 0 && index < codes.Rows.Count) row[column] = codes.Rows[index]["Id"];
    }

    /// <summary>
    /// Replaces the records of the working table with the rows of dataTable (columnLine is not
    /// stored).
    /// </summary>
    internal void SaveDataToTable()
    {
        WbDatabase database = properties.database;
        if (!database.OpenTable(GetIntrastatPathFile(true), K_ALIAS, out int hTable)) return;
        var fields = database.GetFieldsInformation(hTable);
        // Marks each existing record deleted, moving forward until the end of the table.
        while (!database.IsTableEOF(hTable))
        {
            database.DeleteRecord(hTable);
            database.Skip(hTable, 1);
        }
        foreach (DataRow row in dataTable.Rows)
        {
            database.AppendRecord(hTable);
            foreach (var field in fields)
            {
                // Fields missing from dataTable, or holding DBNull, are left unset on the new
                // record.
                if (!dataTable.Columns.Contains(field.Name) || row[field.Name] == DBNull.Value) continue;
                object value = row[field.Name];
                switch (field.FieldType)
                {
                    case AdsFieldType.Logical:
                        break;
                    case AdsFieldType.Numeric:
                    case AdsFieldType.Double:
                    case AdsFieldType.Integer:
                        // decimal columns are converted back to double for numeric fields.
                        value = Convert.ToDouble(value);
                        break;
                    default:
                        value = value.ToString();
                        break;
                }
                database.PutValue(hTable, field.Name, value);
            }
        }
        // Flushes before closing, so the appended records are written out.
        database.Flush(hTable);
        database.CloseTable(hTable);
    }
}
