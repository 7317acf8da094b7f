// Stand-in for the accounting host's COM object FensaRia.ObdalinObject (CLSID
// B67F206D-2887-4898-89D8-8AD5691B6DF0). It serves companies, book years, periods and fields from
// a small folder tree instead of the host's database:
//   <data root>/errorcodes.txt            CODE;allowable actions;description, one code a line
//   <data root>/Companies/<name>/dossier.ini   Key=Value lines: Socname, ShortName, Analytical (0/1),
//                                         SQL (0/1), BookYear=name;period;period;...,
//                                         Customer=FIELD;Caption, Supplier=FIELD;Caption
//   <data root>/Companies/<name>/<ShortName>_ACT.DBF   chart of accounts (NUMBER, NAME)
//   <data root>/Import/DBF, Import/Cubic  sample working folders for the import test
//   <data root>/Local/<name>/             local copies of companies, laid out as a company folder;
//                                         OpenDossier("<name>localy") opens the copy of <name>
// The data root is %FENSARIA_DATA%, else the Data folder beside this assembly.
// A book year is named after the calendar year it starts with; its periods but the last
// (closing) share its twelve months equally.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;

namespace FensaRia
{
    [ComVisible(true)]
    [Guid("B67F206D-2887-4898-89D8-8AD5691B6DF0")]
    [ProgId("FensaRia.ObdalinObject")]
    [ClassInterface(ClassInterfaceType.None)]
    public class ObdalinObjectClass : ObdalinObject
    {
        private readonly string _root;
        private string _companiesRoot;
        private bool _loggedIn;
        private Dossier _dossier = new Dossier();
        private readonly ImportObject _import;
        private readonly CompanyList _companies;

        public ObdalinObjectClass()
        {
            _root = Environment.GetEnvironmentVariable("FENSARIA_DATA");
            if (string.IsNullOrEmpty(_root))
            {
                _root = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(typeof(ObdalinObjectClass).Assembly.Location), "Data");
            }
            _import = new ImportObject(this);
            _companies = new CompanyList(this);
            LastErrorMessage = "";
        }

        public string LastErrorMessage { get; internal set; }

        internal string LocalRoot => System.IO.Path.Combine(_root, "Local");

        internal Dossier Current => _dossier;

        // 0 = ready, 1 = no data, 4 = only local data: InitLocal may open it
        public short Init()
        {
            string companies = System.IO.Path.Combine(_root, "Companies");
            if (System.IO.Directory.Exists(companies))
            {
                _companiesRoot = companies;
                return 0;
            }
            if (System.IO.Directory.Exists(LocalRoot))
            {
                return Fail(4, "Company folder not found: " + companies);
            }
            return Fail(1, "Data folder not found: " + _root);
        }

        public short InitLocal()
        {
            if (!System.IO.Directory.Exists(LocalRoot))
            {
                return Fail(1, "Local folder not found: " + LocalRoot);
            }
            _companiesRoot = LocalRoot;
            return 0;
        }

        public short Login(string user, string pwd)
        {
            _loggedIn = false;
            if (_companiesRoot == null)
            {
                return Fail(2, "Not initialised");
            }
            if (string.IsNullOrWhiteSpace(user))
            {
                return Fail(1, "User name missing");
            }
            _loggedIn = true;
            return 0;
        }

        public short OpenDossier(string name)
        {
            if (!_loggedIn)
            {
                return Fail(1, "Not logged in");
            }
            // "<name>localy", FillCmbSoc's entry for a company with a local copy, opens that copy
            string folder = name != null && name.EndsWith("localy")
                ? System.IO.Path.Combine(LocalRoot, name.Substring(0, name.Length - "localy".Length).Trim())
                : System.IO.Path.Combine(_companiesRoot, name ?? "");
            if (string.IsNullOrWhiteSpace(name) || !File.Exists(System.IO.Path.Combine(folder, "dossier.ini")))
            {
                return Fail(1, "Company not found: " + name);
            }
            _dossier = new Dossier(folder);
            return 0;
        }

        public short OpenBookYear(string name)
        {
            for (short i = 1; i <= _dossier.Years.Count; i++)
            {
                if (string.Equals(_dossier.Years[i - 1].ShortName, name, StringComparison.OrdinalIgnoreCase))
                {
                    _dossier.CurrentYear = i;
                    return 0;
                }
            }
            return Fail(1, "Book year not found: " + name);
        }

        // Assembly version 6.0.470 -> "6.00.470"
        public string GetDllVersion()
        {
            Version v = typeof(ObdalinObjectClass).Assembly.GetName().Version;
            return v.Major + "." + v.Minor.ToString("00") + "." + v.Build;
        }

        public bool FolderSQL => _dossier.Value("SQL") == "1";

        public Param Param => _dossier;

        public Analytical Analytical => _dossier;

        public Companies Companies => _companies;

        public Import Import => _import;

        public Comptes Customers => new FieldList(_dossier.FieldsOf("Customer"));

        public Comptes Suppliers => new FieldList(_dossier.FieldsOf("Supplier"));

        internal short Fail(short code, string message)
        {
            LastErrorMessage = message;
            return code;
        }

        internal bool Fail(string message)
        {
            LastErrorMessage = message;
            return false;
        }

        internal string ErrorCodesFile => System.IO.Path.Combine(_root, "errorcodes.txt");

        internal string[] CompanyFolders()
        {
            if (!_loggedIn || !System.IO.Directory.Exists(_companiesRoot))
            {
                return new string[0];
            }
            return System.IO.Directory.GetDirectories(_companiesRoot).OrderBy(d => d, StringComparer.OrdinalIgnoreCase).ToArray();
        }
    }

    /// <summary>The opened company: its dossier.ini, book years and periods.</summary>
    internal class Dossier : Param, Analytical
    {
        private readonly List<KeyValuePair<string, string>> _lines = new List<KeyValuePair<string, string>>();

        internal Dossier()
        {
            Folder = "";
        }

        internal Dossier(string folder)
        {
            Folder = folder;
            foreach (string line in File.ReadAllLines(System.IO.Path.Combine(folder, "dossier.ini")))
            {
                int eq = line.IndexOf('=');
                if (eq > 0 && !line.StartsWith(";"))
                {
                    _lines.Add(new KeyValuePair<string, string>(line.Substring(0, eq).Trim(), line.Substring(eq + 1).Trim()));
                }
            }
            foreach (string year in _lines.Where(l => l.Key == "BookYear").Select(l => l.Value))
            {
                string[] parts = year.Split(';');
                Years.Add(new Year(parts[0], parts.Skip(1).ToList()));
            }
        }

        internal string Folder { get; }

        internal List<Year> Years { get; } = new List<Year>();

        internal short CurrentYear { get; set; }

        internal string Value(string key) => _lines.Where(l => l.Key.Equals(key, StringComparison.OrdinalIgnoreCase)).Select(l => l.Value).FirstOrDefault();

        internal List<KeyValuePair<string, string>> FieldsOf(string key)
        {
            return _lines.Where(l => l.Key == key).Select(l => l.Value.Split(';'))
                .Select(p => new KeyValuePair<string, string>(p[0], p.Length > 1 ? p[1] : p[0])).ToList();
        }

        public string this[string name] => Value(name) ?? "";

        public string PathName => Folder;

        public string ShortName => Value("ShortName") ?? System.IO.Path.GetFileName(Folder);

        // A company reached through a UNC path sits on the network
        public string IsNetwork() => Folder.StartsWith(@"\\") ? "Network" : "Local";

        public short CurrentBookYearNumber => CurrentYear;

        public BookYears BookYears => new YearList(Years);

        public bool IsInstalled => Value("Analytical") == "1";
    }

    internal class Year : BookYear, Periods
    {
        private readonly List<string> _periods;

        internal Year(string name, List<string> periods)
        {
            ShortName = name;
            _periods = periods;
        }

        public string ShortName { get; }

        public Periods Periods => this;

        public short Count => (short)_periods.Count;

        // A book year named after its calendar year ("2024") starts on 1 January; its periods but
        // the last (closing) share its twelve months equally, and period Count - 1 starts the next year
        internal DateTime PeriodStart(int index) => new DateTime(int.Parse(ShortName.Substring(0, 4)), 1, 1).AddMonths(index * 12 / (_periods.Count - 1));

        // Periods are numbered from 0
        public Period Item(short index) => new PeriodName(_periods[index]);
    }

    internal class PeriodName : Period
    {
        internal PeriodName(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }

    internal class YearList : BookYears
    {
        private readonly List<Year> _years;

        internal YearList(List<Year> years)
        {
            _years = years;
        }

        public short Count => (short)_years.Count;

        // Book years are numbered from 1
        public BookYear Item(short index) => _years[index - 1];
    }

    internal class CompanyList : Companies
    {
        private readonly ObdalinObjectClass _owner;

        internal CompanyList(ObdalinObjectClass owner)
        {
            _owner = owner;
        }

        public short Count => (short)_owner.CompanyFolders().Length;

        // Companies are numbered from 1
        public Company Item(short index) => new CompanyFolder(_owner.CompanyFolders()[index - 1]);

        public bool IsLocalDossierExist(string path, string name) => System.IO.Directory.Exists(System.IO.Path.Combine(_owner.LocalRoot, name));
    }

    internal class CompanyFolder : Company
    {
        internal CompanyFolder(string path)
        {
            Path = path;
        }

        public string Name => System.IO.Path.GetFileName(Path);

        public string Path { get; }
    }

    internal class FieldList : Comptes, Fields
    {
        private readonly List<KeyValuePair<string, string>> _fields;

        internal FieldList(List<KeyValuePair<string, string>> fields)
        {
            _fields = fields;
        }

        public Fields Fields => this;

        public short Count => (short)_fields.Count;

        // "1".."Count" by position, otherwise by field name
        public Field Item(string positionOrName)
        {
            KeyValuePair<string, string> f = int.TryParse(positionOrName, out int pos)
                ? _fields[pos - 1]
                : _fields.First(x => x.Key.Equals(positionOrName, StringComparison.OrdinalIgnoreCase));
            return new NamedField(f.Key, f.Value);
        }
    }

    internal class NamedField : Field
    {
        internal NamedField(string name, string caption)
        {
            Name = name;
            Caption = caption;
        }

        public string Name { get; }

        public string Caption { get; }
    }
}
