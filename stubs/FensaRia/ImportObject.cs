// Stand-in for the Import object of the accounting host's COM library FensaRia: settings of an
// import, its test on the working folder, and the error codes with their resolutions.
// test() reads the working folder's tables of the chosen format: *.DBF, or the *.tmp tables of
// the cubic link (text files, TXT/CSV/SDF, are only looked for). It checks every record that is
// not deleted against the open company:
//   a table whose name holds "ACT" lists accounts (fields NUMBER, NAME): a number missing from
//   the company's chart <company>_ACT.DBF is the warning ACC_MISS, the same number with another
//   name the warning ACC_MOD (Param: the number);
//   a record with a DATE field (YYYYMMDD) outside the open book year is the fatal error OUT_BKY,
//   inside it but outside the default period the fatal error OUT_DAT (Param: the date).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace FensaRia
{
    internal class ImportObject : Import, ErrorCodes
    {
        private static readonly string[] Formats = { "DBF", "TXT", "CSV", "SDF" };
        private readonly ObdalinObjectClass _owner;
        private readonly Dictionary<string, CodeEntry> _codes = new Dictionary<string, CodeEntry>(StringComparer.OrdinalIgnoreCase);
        private string _format = "DBF";
        private FormatLink _link = FormatLink.wbObdalin;
        private string _directory;
        private int _defaultPeriod;
        private readonly ErrorList _warnings = new ErrorList();
        private readonly ErrorList _fatalErrors = new ErrorList();

        internal ImportObject(ObdalinObjectClass owner)
        {
            _owner = owner;
        }

        public bool SetDefaultPeriod(string period)
        {
            Dossier d = _owner.Current;
            if (d.CurrentYear < 1)
            {
                return _owner.Fail("No book year open");
            }
            if (!int.TryParse(period, out int p) || p < 0 || p >= d.Years[d.CurrentYear - 1].Count)
            {
                return _owner.Fail("Period out of range: " + period);
            }
            _defaultPeriod = p;
            return true;
        }

        public bool FileFormat(string format)
        {
            string f = (format ?? "").ToUpperInvariant();
            if (!Formats.Contains(f))
            {
                return _owner.Fail("Unknown file format: " + format);
            }
            _format = f;
            return true;
        }

        public void set_LinkFormat(ref FormatLink format)
        {
            _link = format;
        }

        public bool SigFieldToExclude(string field) => true;

        public bool Directory(string path)
        {
            if (string.IsNullOrWhiteSpace(path) || !System.IO.Directory.Exists(path))
            {
                return _owner.Fail("Folder not found: " + path);
            }
            _directory = path;
            return true;
        }

        // The free zones linked for the cubic link: customer and supplier field names, comma-separated
        public bool SigParamFieldLink(string fields)
        {
            Dossier d = _owner.Current;
            foreach (string name in (fields ?? "").Split(',').Select(f => f.Trim()).Where(f => f.Length > 0))
            {
                if (!d.FieldsOf("Customer").Concat(d.FieldsOf("Supplier")).Any(f => f.Key.Equals(name, StringComparison.OrdinalIgnoreCase)))
                {
                    return _owner.Fail("Field not found in the company: " + name);
                }
            }
            return true;
        }

        public bool test()
        {
            _warnings.Rows.Clear();
            _fatalErrors.Rows.Clear();
            if (_owner.Current.CurrentYear < 1)
            {
                return _owner.Fail("No book year open");
            }
            if (_directory == null || !System.IO.Directory.Exists(_directory))
            {
                return _owner.Fail("No import folder");
            }
            string ext = _link == FormatLink.wbCubic ? ".tmp" : "." + _format;
            string[] files = System.IO.Directory.GetFiles(_directory).Where(f => Path.GetExtension(f).Equals(ext, StringComparison.OrdinalIgnoreCase)).OrderBy(f => f, StringComparer.OrdinalIgnoreCase).ToArray();
            if (files.Length == 0)
            {
                return _owner.Fail("No " + ext + " file in " + _directory);
            }
            // Text files are only looked for
            if (ext != ".tmp" && ext != ".DBF")
            {
                return true;
            }

            Dossier d = _owner.Current;
            string chartFile = Path.Combine(d.Folder, d.ShortName + "_ACT.DBF");
            Dictionary<string, string> chart = new Dictionary<string, string>();
            if (File.Exists(chartFile))
            {
                foreach (Dictionary<string, string> account in ReadTable(chartFile))
                {
                    chart[account["NUMBER"]] = account["NAME"];
                }
            }
            Year year = d.Years[d.CurrentYear - 1];
            foreach (string file in files)
            {
                bool accounts = Path.GetFileNameWithoutExtension(file).ToUpperInvariant().Contains("ACT");
                foreach (Dictionary<string, string> record in ReadTable(file))
                {
                    if (accounts && record.TryGetValue("NUMBER", out string number))
                    {
                        if (!chart.TryGetValue(number, out string name))
                        {
                            _warnings.Add("ACC_MISS", number);
                        }
                        else if (record.TryGetValue("NAME", out string newName) && newName != name)
                        {
                            _warnings.Add("ACC_MOD", number);
                        }
                    }
                    if (record.TryGetValue("DATE", out string text))
                    {
                        bool valid = DateTime.TryParseExact(text, "yyyyMMdd", null, System.Globalization.DateTimeStyles.None, out DateTime date);
                        if (!valid || date < year.PeriodStart(0) || date >= year.PeriodStart(year.Count - 1))
                        {
                            _fatalErrors.Add("OUT_BKY", text);
                        }
                        else if (date < year.PeriodStart(_defaultPeriod) || date >= year.PeriodStart(_defaultPeriod + 1))
                        {
                            _fatalErrors.Add("OUT_DAT", text);
                        }
                    }
                }
            }
            return true;
        }

        // The records of a dBASE table that are not deleted, as field name -> trimmed value
        private static List<Dictionary<string, string>> ReadTable(string path)
        {
            byte[] bytes = File.ReadAllBytes(path);
            int count = BitConverter.ToInt32(bytes, 4);
            int headerLength = BitConverter.ToUInt16(bytes, 8);
            int recordLength = BitConverter.ToUInt16(bytes, 10);
            List<KeyValuePair<string, int>> fields = new List<KeyValuePair<string, int>>();
            for (int at = 32; bytes[at] != 0x0D; at += 32)
            {
                fields.Add(new KeyValuePair<string, int>(Encoding.ASCII.GetString(bytes, at, 11).TrimEnd('\0'), bytes[at + 16]));
            }
            List<Dictionary<string, string>> records = new List<Dictionary<string, string>>();
            for (int r = 0; r < count; r++)
            {
                int at = headerLength + r * recordLength;
                if (bytes[at] == '*')
                {
                    continue;
                }
                Dictionary<string, string> record = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                at++;
                foreach (KeyValuePair<string, int> field in fields)
                {
                    record[field.Key] = Encoding.Latin1.GetString(bytes, at, field.Value).Trim();
                    at += field.Value;
                }
                records.Add(record);
            }
            return records;
        }

        public ImportErrors Warnings => _warnings;

        public ImportErrors FatalErrors => _fatalErrors;

        public ErrorCodes ErrorCodes
        {
            get
            {
                if (_codes.Count == 0 && File.Exists(_owner.ErrorCodesFile))
                {
                    foreach (string line in File.ReadAllLines(_owner.ErrorCodesFile).Where(l => l.Contains(';')))
                    {
                        string[] p = line.Split(new[] { ';' }, 3);
                        _codes[p[0].Trim()] = new CodeEntry(p[1].Trim(), p.Length > 2 && p[2].Trim().Length > 0 ? p[2].Trim() : null);
                    }
                }
                return this;
            }
        }

        public ErrorCode Item(string code)
        {
            if (code == null || !_codes.TryGetValue(code.Trim(), out CodeEntry entry))
            {
                throw new ArgumentException("Unknown error code: " + code);
            }
            return entry;
        }

        private sealed class CodeEntry : ErrorCode
        {
            private TypeSolution _resolution = TypeSolution.wbToResolve;

            internal CodeEntry(string actions, string description)
            {
                AllowableActions = actions;
                Description = description;
            }

            public string Description { get; }

            public short GetResolution => (short)_resolution;

            public string AllowableActions { get; }

            public TypeSolution SetResolution
            {
                set { _resolution = value; }
            }
        }

        private sealed class ErrorList : ImportErrors
        {
            internal List<FoundError> Rows { get; } = new List<FoundError>();

            internal void Add(string code, string param) => Rows.Add(new FoundError(code, param));

            public short Count() => (short)Rows.Count;

            // Numbered from 1
            public ImportError Item(short index) => Rows[index - 1];
        }

        private sealed class FoundError : ImportError
        {
            internal FoundError(string code, string param)
            {
                this.code = code;
                Param = param;
            }

            public string code { get; }

            public string Param { get; }
        }
    }
}
