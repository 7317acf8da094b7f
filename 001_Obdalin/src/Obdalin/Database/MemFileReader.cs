using System.Text;

namespace Obdalin.Database;

/// <summary>
/// Reads the old xBase memory files (.mem) the parameters were kept in before the .config files.
/// FoxPro layout: per variable a 32-byte header (name in 11 bytes, type C/N/L/D with the high bit
/// set, length, decimals); an empty name is followed by a 2-byte length and the long name; then
/// the value (C: length + decimals * 256 bytes, N and D: a double, L: one byte). 0x1A ends the file.
/// </summary>
internal static class MemFileReader
{
    /// <summary>
    /// Variables by upper-case name. A missing file gives an empty set.
    /// </summary>
    internal static Dictionary<string, (Type type, object value)> MEMRead(string path)
    {
        Dictionary<string, (Type type, object value)> values = new();
        if (!File.Exists(path)) return values;
        Encoding encoding = Encoding.GetEncoding(1252);
        using BinaryReader reader = new(File.OpenRead(path));
        Stream stream = reader.BaseStream;
        while (stream.Position < stream.Length)
        {
            byte first = reader.ReadByte();
            if (first == 0x1A || stream.Length - stream.Position < 31) break;
            byte[] header = new byte[32];
            header[0] = first;
            reader.Read(header, 1, 31);

            string name;
            if (header[0] == 0)
            {
                int nameLength = reader.ReadUInt16();
                name = encoding.GetString(reader.ReadBytes(nameLength));
            }
            else
            {
                int end = Array.IndexOf(header, (byte)0, 0, 11);
                name = encoding.GetString(header, 0, end < 0 ? 11 : end);
            }
            name = name.TrimEnd('\0', ' ').ToUpperInvariant();

            char type = (char)(header[11] & 0x7F);
            int length = header[16];
            int decimals = header[17];
            switch (type)
            {
                case 'C':
                    byte[] text = reader.ReadBytes(length + decimals * 256);
                    values[name] = (typeof(string), encoding.GetString(text).TrimEnd('\0'));
                    break;
                case 'N':
                    values[name] = (typeof(double), reader.ReadDouble());
                    break;
                case 'D':
                    double julianDay = reader.ReadDouble();
                    values[name] = (typeof(DateTime), julianDay == 0 ? DateTime.MinValue : new DateTime(1, 1, 1).AddDays(julianDay - 1721426));
                    break;
                case 'L':
                    values[name] = (typeof(bool), reader.ReadByte() != 0);
                    break;
                default:
                    return values;
            }
        }
        return values;
    }
}
