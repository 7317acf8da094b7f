namespace Obdalin.Database;

/// <summary>
/// Field types of the engine, numbered as the engine numbers them.
/// </summary>
internal enum AdsFieldType
{
    Unknown = 0,
    Logical = 1,
    Numeric = 2,
    Date = 3,
    String = 4,
    Memo = 5,
    Double = 10,
    Integer = 11
}

/// <summary>
/// Name and type of one field of an open table.
/// </summary>
internal class FieldInformation
{
    internal string Name { get; set; }
    internal AdsFieldType FieldType { get; set; }
}
