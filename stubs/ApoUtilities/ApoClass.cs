// Stand-in for the outside library ApoUtilities (class ApoClass): only ImportToDBF, which the
// text-to-DBF conversion calls. It appends the records of a text file to a dBASE III table
// (a copy of a .gen template), then writes the new record count and the end-of-file marker.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace ApoUtilities
{
    public class ApoClass
    {
        /// <summary>Mode 21: delimited text (comma-separated, character values in double quotes).</summary>
        public const int Delimited = 21;
        /// <summary>Mode 22: SDF text, fixed width, each value as wide as its field.</summary>
        public const int Sdf = 22;

        // One byte per character both ways, so the bytes of the text reach the table unchanged.
        private static readonly Encoding Bytes = Encoding.GetEncoding(28591);

        /// <summary>
        /// Appends every non-empty line of txtPath as a record of the table dbfPath and returns the
        /// number of records appended. Throws for an unknown mode or a file that is not a dBASE table.
        /// </summary>
        public int ImportToDBF(int mode, string txtPath, string dbfPath)
        {
            if (mode != Delimited && mode != Sdf)
            {
                throw new ArgumentOutOfRangeException(nameof(mode), mode, "21 (delimited) or 22 (SDF)");
            }

            using (FileStream dbf = new FileStream(dbfPath, FileMode.Open, FileAccess.ReadWrite))
            {
                byte[] head = new byte[32];
                if (dbf.Read(head, 0, 32) != 32)
                {
                    throw new InvalidDataException(dbfPath + ": no dBASE header");
                }
                int count = BitConverter.ToInt32(head, 4);
                int headerLength = BitConverter.ToUInt16(head, 8);
                int recordLength = BitConverter.ToUInt16(head, 10);

                // Field descriptors, 32 bytes each, up to the 0x0D terminator
                List<DbfField> fields = new List<DbfField>();
                byte[] desc = new byte[32];
                while (dbf.Position + 32 <= headerLength && dbf.Read(desc, 0, 32) == 32 && desc[0] != 0x0D)
                {
                    fields.Add(new DbfField((char)desc[11], desc[16]));
                }
                int width = 1;
                foreach (DbfField f in fields)
                {
                    width += f.Length;
                }
                if (fields.Count == 0 || width != recordLength)
                {
                    throw new InvalidDataException(dbfPath + ": field lengths do not match the record length");
                }

                // The new records overwrite the old end-of-file marker
                dbf.Position = headerLength + (long)count * recordLength;
                int added = 0;
                foreach (string line in File.ReadAllLines(txtPath, Bytes))
                {
                    if (line.Trim().Length == 0)
                    {
                        continue;
                    }
                    List<string> values = mode == Delimited ? SplitDelimited(line) : SplitSdf(line, fields);
                    StringBuilder record = new StringBuilder(recordLength);
                    record.Append(' ');
                    for (int i = 0; i < fields.Count; i++)
                    {
                        record.Append(fields[i].Format(i < values.Count ? values[i] : ""));
                    }
                    byte[] bytes = Bytes.GetBytes(record.ToString());
                    dbf.Write(bytes, 0, bytes.Length);
                    added++;
                }
                dbf.WriteByte(0x1A);
                dbf.SetLength(dbf.Position);

                // Date of last update (year since 1900) and record count
                DateTime today = DateTime.Today;
                head[1] = (byte)(today.Year - 1900);
                head[2] = (byte)today.Month;
                head[3] = (byte)today.Day;
                BitConverter.GetBytes(count + added).CopyTo(head, 4);
                dbf.Position = 0;
                dbf.Write(head, 0, 4 + 4);
                return added;
            }
        }

        // "ABC","x,y",12.5 -> ABC | x,y | 12.5 (quotes mark character values; a comma inside quotes stays)
        private static List<string> SplitDelimited(string line)
        {
            List<string> values = new List<string>();
            StringBuilder value = new StringBuilder();
            bool quoted = false;
            foreach (char c in line)
            {
                if (c == '"')
                {
                    quoted = !quoted;
                }
                else if (c == ',' && !quoted)
                {
                    values.Add(value.ToString());
                    value.Clear();
                }
                else
                {
                    value.Append(c);
                }
            }
            values.Add(value.ToString());
            return values;
        }

        // Each field takes the next Length characters of the line
        private static List<string> SplitSdf(string line, List<DbfField> fields)
        {
            List<string> values = new List<string>();
            int pos = 0;
            foreach (DbfField f in fields)
            {
                values.Add(pos < line.Length ? line.Substring(pos, Math.Min(f.Length, line.Length - pos)) : "");
                pos += f.Length;
            }
            return values;
        }

        private sealed class DbfField
        {
            internal DbfField(char type, int length)
            {
                Type = char.ToUpperInvariant(type);
                Length = length;
            }

            internal char Type { get; }
            internal int Length { get; }

            // Character and other fields are left-aligned, numbers right-aligned; too long values are cut
            internal string Format(string value)
            {
                string v = Type == 'C' ? value.TrimEnd() : value.Trim();
                if (Type == 'D')
                {
                    v = v.Replace("-", "").Replace("/", "");
                }
                else if (Type == 'L' && v.Length > 0)
                {
                    v = "TtYy".IndexOf(v[0]) >= 0 ? "T" : "F";
                }
                if (v.Length > Length)
                {
                    v = v.Substring(0, Length);
                }
                return Type == 'N' || Type == 'F' ? v.PadLeft(Length) : v.PadRight(Length);
            }
        }
    }
}
