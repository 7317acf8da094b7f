// Stand-in for the Import object of the accounting host's COM library FensaRia: settings of an
// import, its test on the working folder, and the error codes with their resolutions.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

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

        public bool SigParamFieldLink(string fields) => true;

        // The working folder must hold files of the chosen format (*.tmp tables for the cubic link)
        public bool test()
        {
            if (_owner.Current.CurrentYear < 1)
            {
                return _owner.Fail("No book year open");
            }
            if (_directory == null || !System.IO.Directory.Exists(_directory))
            {
                return _owner.Fail("No import folder");
            }
            string ext = _link == FormatLink.wbCubic ? ".tmp" : "." + _format;
            if (!System.IO.Directory.GetFiles(_directory).Any(f => Path.GetExtension(f).Equals(ext, StringComparison.OrdinalIgnoreCase)))
            {
                return _owner.Fail("No " + ext + " file in " + _directory);
            }
            return true;
        }

        public ImportErrors Warnings => new NoErrors();

        public ImportErrors FatalErrors => new NoErrors();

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

        private sealed class NoErrors : ImportErrors
        {
            public short Count() => 0;

            public ImportError Item(short index) => throw new ArgumentOutOfRangeException(nameof(index));
        }
    }
}
