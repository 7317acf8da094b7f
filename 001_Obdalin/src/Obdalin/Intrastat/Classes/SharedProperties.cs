/*
 * Holds the settings shared across an Intrastat run and loads them in a fixed order. The
 * constructor parses positional arguments, then opens the company database, then builds lookup
 * DataTables from enums and the COUNTRY table. Next it loads parameter values from XML .config
 * files, converting a .mem file into a .config file the first time, and reads Config.ini. Last it
 * loads the Intrastat code table from a cached XML file or from a DBF. Most parameters live in one
 * name-keyed dictionary. Int parameters that pick a row of a lookup table are stored there as row
 * indexes and written to disk as row Ids.
 */
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.Reflection;
using System.Text;
using System.Xml;
using Obdalin.Database;
using Obdalin.Intrastat.Enumerators;

namespace Obdalin.Intrastat.Classes;
public class SharedProperties : INotifyPropertyChanged
{
    /// <summary>
    /// Created in the constructor, and a failed InitConnection throws before any table is read.
    /// </summary>
    internal WbDatabase database { get; private set; }
    internal ObdalinData obdalinData { get; private set; }
    /// <summary>
    /// Built lazily from CultureName on first read. The CultureName setter rebuilds it at once, so
    /// resource lookups in LoadArrays and FillTableEnum use the culture chosen by the arguments.
    /// </summary>
    internal CultureInfo cultureInfo
    {
        get
        {
            if (_cultureInfo == null) _cultureInfo = GetCultureInfo();
            return _cultureInfo;
        }
        private set { _cultureInfo = value; }
    }

    internal VatCheck VatCheck { get; private set; }
    #region Constants
    public const int K_ARRIVAL = 1;
    public const int K_DISPATCH = 2;
    public const string K_CHAR = "123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ";
    public const string K_ACH = "0";
    public const string K_NCA = "1";
    public const string K_VEN = "2";
    public const string K_NCV = "3";
    #endregion Constants
    #region Arrays
    /// <summary>
    /// Filled by FillTableEnum with strings of the form "number - Id - text", sorted as strings, so
    /// "10 - ..." comes before "2 - ...".
    /// </summary>
    internal string[] transactionTypeArray;
    internal string[] fretArray;
    internal string[] deliveryTermArray;
    internal string[] regionArray;
    /// <summary>
    /// Stays null when neither intrastat.xml nor the source table is found; IsCodeWithWeight needs
    /// it non-null.
    /// </summary>
    internal DataTable dtIntrastatCodes;
    #endregion Arrays
    #region Args
    public string SoftWare { get; set; } = string.Empty;
    public string CompagnyPath { get; set; } = string.Empty;
    public string CompagnyCode { get; set; } = string.Empty;
    public string CheckSum { get; set; } = string.Empty;
    private string _cultureName = string.Empty;
    private string _regime = string.Empty;
    public string FiscalPeriodFrom { get; set; } = string.Empty;
    public string FiscalPeriodTo { get; set; } = string.Empty;
    public string CivilPeriodFrom { get; set; } = string.Empty;
    public string CivilPeriodTo { get; set; } = string.Empty;
    public string WindowParentPosition { get; set; } = string.Empty;
    public string Legislation { get; set; } = string.Empty;
    public string OrgPath { get; set; } = string.Empty;
    #endregion Args
    #region param.mem
    private CultureInfo _cultureInfo;
    public string CultureName
    {
        // An unset or empty culture reads as "en".
        get { return (string.IsNullOrEmpty(_cultureName)) ? "en" : _cultureName; }
        set { _cultureName = value; cultureInfo = GetCultureInfo(); }
    }

    internal ComboItemEnum.RegimeEnum regimeSelected;
    /// <summary>
    /// Only "A" and "D" set regimeSelected; any other value is kept as text but leaves
    /// regimeSelected as it was. The selected regime then picks which intraN parameter file is
    /// loaded and saved.
    /// </summary>
    public string Regime
    {
        get { return _regime; }
        set
        {
            _regime = value;
            switch (value)
            {
                case "A":
                    regimeSelected = ComboItemEnum.RegimeEnum.ARRIVAL;
                    break;
                case "D":
                    regimeSelected = ComboItemEnum.RegimeEnum.EXPEDITION;
                    break;
            }
        }
    }

    /// <summary>
    /// Each of these properties reads and writes dicoValues under the quoted key. A missing key
    /// yields default(T): 0, false or null, not an empty string. The read is a direct cast, so the
    /// stored object must already be of type T.
    /// </summary>
    public int statIdFamArt { get { return GetDicoValue<int>("statIdFamArt"); } set { SetDicoValue("statIdFamArt", value); } }
    public bool skipBlankStatId { get { return GetDicoValue<bool>("skipBlankStatId"); } set { SetDicoValue("skipBlankStatId", value); } }
    public int accountCat { get { return GetDicoValue<int>("accountCat"); } set { SetDicoValue("accountCat", value); } }
    public string officeId { get { return GetDicoValue<string>("officeId"); } set { SetDicoValue("officeId", value); } }
    public int transactionType { get { return GetDicoValue<int>("transactionType"); } set { SetDicoValue("transactionType", value); } }
    public int fret { get { return GetDicoValue<int>("fret"); } set { SetDicoValue("fret", value); } }
    public int region { get { return GetDicoValue<int>("region"); } set { SetDicoValue("region", value); } }
    public int dlvTerm { get { return GetDicoValue<int>("dlvTerm"); } set { SetDicoValue("dlvTerm", value); } }
    public bool checkList { get { return GetDicoValue<bool>("checkList"); } set { SetDicoValue("checkList", value); } }
    public int divWeight { get { return GetDicoValue<int>("divWeight"); } set { SetDicoValue("divWeight", value); } }
    public string jnl { get { return GetDicoValue<string>("jnl"); } set { SetDicoValue("jnl", value); } }
    public bool askMode { get { return GetDicoValue<bool>("askMode"); } set { SetDicoValue("askMode", value); } }
    public int flowCount { get { return GetDicoValue<int>("flowCount"); } set { SetDicoValue("flowCount", value); } }
    public string name { get { return GetDicoValue<string>("name"); } set { SetDicoValue("name", value); } }
    public string vatNr { get { return GetDicoValue<string>("vatNr"); } set { SetDicoValue("vatNr", value); } }
    public string address { get { return GetDicoValue<string>("address"); } set { SetDicoValue("address", value); } }
    public string phone { get { return GetDicoValue<string>("phone"); } set { SetDicoValue("phone", value); } }
    public string fax { get { return GetDicoValue<string>("fax"); } set { SetDicoValue("fax", value); } }
    public string nameThird { get { return GetDicoValue<string>("nameThird"); } set { SetDicoValue("nameThird", value); } }
    public string vatNrThird { get { return GetDicoValue<string>("vatNrThird"); } set { SetDicoValue("vatNrThird", value); } }
    public string addressThird { get { return GetDicoValue<string>("addressThird"); } set { SetDicoValue("addressThird", value); } }
    public string zipThird { get { return GetDicoValue<string>("zipThird"); } set { SetDicoValue("zipThird", value); } }
    public string phoneThird { get { return GetDicoValue<string>("phoneThird"); } set { SetDicoValue("phoneThird", value); } }
    public string faxThird { get { return GetDicoValue<string>("faxThird"); } set { SetDicoValue("faxThird", value); } }
    #endregion param.mem
    #region intra.mem
    /// <summary>
    /// Separate from the Regime text property. It is loaded from the intrareg file and stored as an
    /// int.
    /// </summary>
    public int regime { get { return GetDicoValue<int>("regime"); } set { SetDicoValue("regime", value); } }
    #endregion intra.mem
    #region intrastat.mem
    public bool completeExp { get { return GetDicoValue<bool>("completeExp"); } set { SetDicoValue("completeExp", value); } }
    public bool completeArr { get { return GetDicoValue<bool>("completeArr"); } set { SetDicoValue("completeArr", value); } }
    #endregion intrastat.mem
    #region Intrastat.ini file
    /// <summary>
    /// The key "useCsv" differs from the property name. None of these four keys is in an Entries
    /// list, so only Config.ini sets them.
    /// </summary>
    public bool useIntrastatCsv { get { return GetDicoValue<bool>("useCsv"); } set { SetDicoValue("useCsv", value); } }
    public string saveXmlDir { get { return GetDicoValue<string>("saveXmlDir"); } set { SetDicoValue("saveXmlDir", value); } }
    public bool disableCheckVat { get { return GetDicoValue<bool>("disableCheckVat"); } set { SetDicoValue("disableCheckVat", value); } }
    public string viesUrl { get { return GetDicoValue<string>("viesUrl"); } set { SetDicoValue("viesUrl", value); } }

    #endregion Intrastat.ini file
    /// <summary>
    /// Countries from the Intrastat country enum, keyed by the member name. The member equal to
    /// Legislation is left out.
    /// </summary>
    internal DataTable dtCountry = new();
    /// <summary>
    /// Countries read from the company COUNTRY table, keyed by the trimmed, upper-cased COUNTRYID.
    /// </summary>
    internal DataTable dtCountryOrigin = new();
    internal Type transactionTypeEnum;
    internal DataTable dtRegion = new();
    internal DataTable dtTransactionType = new();
    internal DataTable dtFret = new();
    internal DataTable dtDeliveryTerm = new();
    /// <summary>
    /// One store for every file-backed and ini value. Keys must be unique across all Entries lists
    /// and ini keys, or one file's value would overwrite another's.
    /// </summary>
    private Dictionary<string, object> dicoValues;
    /// <summary>
    /// Set by LoadParamFile and reused by SaveParamToFile, so saving needs a completed load first;
    /// the constructor does that load.
    /// </summary>
    private List<Entries> paramEntries;
    private List<Entries> regEntries;
    private List<Entries> intrastatEntries;

    /// <summary>
    /// Arguments are read by position, matched against the Program.ARG_* indexes. A single argument
    /// is treated as a comma-separated list. The later steps depend on their order: the culture
    /// must be set before LoadArrays builds texts, and the lookup tables and Regime must be set
    /// before LoadParamFile maps rows and picks the file.
    /// </summary>
    internal SharedProperties(string[] Args)
    {
        dicoValues = new Dictionary<string, object>();
        // With one argument "X,c:\data,01" the loop sees three values at indexes 0, 1 and 2.
        if (Args.Length == 1) Args = Args[0].Split(',');
        for (int c = 0; c < Args.Length; c++)
        {
            switch (c)
            {
                case Program.ARG_SOFTWARE: SoftWare = Args[c]; break;
                case Program.ARG_COMPANY_PATH: CompagnyPath = Args[c]; break;
                case Program.ARG_COMPANY_CODE: CompagnyCode = Args[c]; break;
                case Program.ARG_CHECKSUM: CheckSum = Args[c]; break;
                case Program.ARG_CULTURE_NAME:
                    // "F" maps to French, "N" to Dutch, and any other letter to English.
                    if (Args[c].Equals("F")) CultureName = "fr";
                    else if (Args[c].Equals("N")) CultureName = "nl";
                    else CultureName = "en";
                    break;
                case Program.ARG_REGIME: Regime = Args[c]; break;
                case Program.ARG_FISCAL_PERIOD_FROM: this.FiscalPeriodFrom = Args[c]; break;
                case Program.ARG_FISCAL_PERIOD_TO: this.FiscalPeriodTo = Args[c]; break;
                // Reorders a "YYYYMM" value into "MMYYYY", so "202403" becomes "032024". Values
                // shorter than six characters throw here. IsIntrastatAfterOrEquals2022 and
                // IsOlderThan2019 read the year from this reordered form.
                case Program.ARG_CIVIL_PERIOD_FROM: CivilPeriodFrom = Args[c].Substring(4, 2) + Args[c].Substring(0, 4); break;
                case Program.ARG_CIVIL_PERIOD_TO: CivilPeriodTo = Args[c].Substring(4, 2) + Args[c].Substring(0, 4); break;
                case Program.ARG_WINDOW_PARENT_POSITION: WindowParentPosition = Args[c]; break;
                case Program.ARG_LEGISLATION: Legislation = Args[c]; break;
                case Program.ARG_ORG_PATH: OrgPath = Args[c]; break;
            }
        }
        // An absent or empty legislation argument defaults to Belgium, which is also the country
        // left out of dtCountry.
        if (string.IsNullOrEmpty(Legislation)) Legislation = "BE";
        database = new WbDatabase(this);
        if (!database.InitConnection(null, "folder.data", 0))
        {
            throw new Exception("Error while connecting to the database");
        }
        // Must come before LoadParamFile, because int parameters with a lookup table are turned
        // into row indexes of these tables.
        LoadArrays();
        LoadParamFile();
        if (SoftWare.Equals("OBDALIN", StringComparison.InvariantCultureIgnoreCase))
        {
            // obdalinData stays null for any other software name.
            obdalinData = new ObdalinData(this);
        }
        // Must run after LoadParamFile only for OrgPath and the base directory; it reads no
        // dictionary value.
        FillIntrastatCode();
        // viesUrl comes from Config.ini, which LoadParamFile reads, so this must come last.
        VatCheck = new(viesUrl);
    }

    #region Private Functions
    private T GetDicoValue<T>(string name)
    {
        // A stored value of another type throws InvalidCastException rather than returning the
        // default.
        if (dicoValues.TryGetValue(name, out object value)) return (T)value;
        return default;
    }

    private void SetDicoValue(string name, object value)
    {
        // Remove followed by Add overwrites any earlier value, where Add alone would throw on a
        // duplicate key.
        dicoValues.Remove(name);
        dicoValues.Add(name, value);
    }

    /// <summary>
    /// name is both the dictionary key and the XML element name, and memName is the key in the old
    /// .mem file. A non-null datatable marks an int stored as a row index of that table.
    /// </summary>
    record Entries(string name, string memName, Type type, DataTable datatable);


    /// <summary>
    /// When no .config file exists, values present in the .mem file are copied into the dictionary
    /// and written out as a new .config file. In every case the .config file is then read, so the
    /// dictionary ends up holding what the .config file says.
    /// </summary>
    private void AddToDicoValuesFromFile(string path, string file, List<Entries> entries)
    {
        string filePath = Path.Combine(path, file);
        if (!File.Exists(filePath + ".config"))
        {
            //We read old mem file
            Dictionary<string, (Type type, object value)> hashMem = MemFileReader.MEMRead(filePath + ".mem");
            StringBuilder sb = new();
            foreach (var entry in entries)
            {
                if (hashMem.TryGetValue(entry.memName, out (Type type, object value) obj))
                {
                    // For example, a .mem value of 3 becomes row index 2.
                    if (entry.datatable != null && entry.type == typeof(int))
                    {
                        //INT are 1 based (first row of datatable) from ADS, so in param.mem file
                        obj.value = (int.Parse(obj.value.ToString()) - 1);
                    }
                    else if (entry.type == typeof(string))
                    {
                        // Lone carriage returns become "\r\n" and trailing whitespace is removed.
                        obj.value = obj.value.ToString().Replace("\r", "\r\n").TrimEnd();
                    }
                    SetDicoValue(entry.name, obj.value);
                }
            }
            if (file.Equals("intrastat", StringComparison.InvariantCultureIgnoreCase))
            {
                // When either complete flag was set in the .mem file, both are stored as true.
                if (completeArr || completeExp)
                {
                    completeArr = true;
                    completeExp = true;
                }
            }
            WriteToFileDicoValues(path, file, entries);
        }

        XmlDocument doc = new();
        doc.Load(filePath + ".config");
        // Files written by WriteToFileDicoValues have no XML declaration, so FirstChild is the
        // root element named after the file.
        foreach (XmlNode node in doc.FirstChild!.ChildNodes)
        {
            Entries entry = entries.FirstOrDefault(x => x.name.Equals(node.Name));
            // Elements whose names match no entry are ignored, so unknown keys in a .config file
            // do nothing.
            if (entry == null || string.IsNullOrEmpty(entry.name))
            {
                continue;
            }
            switch (entry.type)
            {
                case var t when t == typeof(int):
                    if (entry.datatable != null && entry.datatable.Rows.Count > 0)
                    {
                        // The element text is the row Id, looked up through the table's Id primary
                        // key. The stored value is that row's position in Rows, not in the sorted
                        // DefaultView. An Id that is not found falls back to index 0.
                        DataRow findedRow = entry.datatable.Rows.Find(node.InnerText);
                        if (findedRow == null) SetDicoValue(entry.name, 0);
                        else SetDicoValue(entry.name, entry.datatable.Rows.IndexOf(findedRow));
                    }
                    else
                    {
                        // Text that is not a number leaves any earlier value in place.
                        if (int.TryParse(node.InnerText, out int intValue)) SetDicoValue(entry.name, intValue);
                    }
                    break;
                case var t when t == typeof(bool):
                    // Only "True", in any case, reads as true; anything else is false.
                    SetDicoValue(entry.name, node.InnerText.Equals("True", StringComparison.InvariantCultureIgnoreCase));
                    break;
                case var t when t == typeof(string):
                default:
                    SetDicoValue(entry.name, node.InnerText);
                    break;
            }
        }
    }

    /// <summary>
    /// Writes one element for each entry that has a dictionary value, under a root named after the
    /// file, and replaces any existing .config file. Entries never set are left out and so keep
    /// their default on the next load.
    /// </summary>
    private void WriteToFileDicoValues(string path, string file, List<Entries> entries)
    {
        //We create the tree of the memory file
        XmlDocument doc = new XmlDocument();
        XmlNode node = doc.AppendChild(doc.CreateNode(XmlNodeType.Element, Path.GetFileNameWithoutExtension(file), null));
        StringBuilder sb = new StringBuilder();
        foreach (var entry in entries)
        {
            if (dicoValues.TryGetValue(entry.name, out object value))
            {
                XmlNode childNode = doc.CreateNode(XmlNodeType.Element, entry.name, null);
                // This reverses the mapping on load: the stored row index is written back as that
                // row's Id column.
                if (entry.type == typeof(int) && entry.datatable != null && entry.datatable.Rows.Count > 0)
                {
                    DataRow row = entry.datatable.Rows[(int)value];
                    if (row == null)
                    {
                        continue;
                    }
                    childNode.InnerText = row["Id"].ToString();
                }
                else
                    childNode.InnerText = value.ToString();
                node.AppendChild(childNode);
            }
        }
        // The file is written in UTF-8 with no XML declaration.
        XmlTextWriter xmlTextWriter = new(Path.Combine(path, file + ".config"), System.Text.Encoding.UTF8);
        doc.WriteTo(xmlTextWriter);
        xmlTextWriter.Close();
        doc = null;
        sb = null;
    }

    /// <summary>
    /// Three files are loaded: the per-regime parameter file and intrareg from the INTRASTAT
    /// subfolder, and Intrastat directly in the company folder. fileAcrobat has no property, but it
    /// is still loaded and saved through the dictionary.
    /// </summary>
    private void LoadParamFile()
    {
        //intra0.mem or intra1.mem or intra2.mem or intra3.mem
        paramEntries = new List<Entries>
        {
            new Entries("statIdFamArt", "IS_STATIDFAMART",typeof(int),null ),
            new Entries("skipBlankStatId", "IS_SKIPBLANKSTATID",typeof(bool),null ),
            new Entries("accountCat", "IS_ACCOUNTCAT",typeof(int),null ),
            new Entries("officeId", "IS_OFFICEID", typeof(string),null),
            new Entries("transactionType", "IS_TRANSACTIONTYPE",typeof(int),dtTransactionType ),
            new Entries("fret", "IS_FRET",typeof(int),dtFret ),
            new Entries("region", "IS_REGIO",typeof(int),dtRegion ),
            new Entries("dlvTerm", "IS_DLVTERM",typeof(int),dtDeliveryTerm ),
            new Entries("checkList", "IS_CHECKLIST",typeof(bool),null ),
            new Entries("divWeight", "IS_DIVPOIDS",typeof(int),null ),
            new Entries("jnl", "IS_JNL",typeof(string),null ),
            new Entries("askMode", "IS_ASKMODE",typeof(bool),null ),
            new Entries("flowCount", "IS_FLOWCOUNT",typeof(int),null ),
            new Entries("name", "IS_NAME",typeof(string),null ),
            new Entries("vatNr", "IS_VATNR",typeof(string),null ),
            new Entries("address", "IS_ADDRESS",typeof(string),null ),
            new Entries("phone", "IS_PHONE",typeof(string),null ),
            new Entries("fax", "IS_FAX",typeof(string),null ),
            new Entries("nameThird", "IS_NAME3",typeof(string),null ),
            new Entries("vatNrThird", "IS_VATNR3",typeof(string),null ),
            new Entries("addressThird", "IS_ADDRESS3",typeof(string),null ),
            new Entries("zipThird", "IS_ZIP3",typeof(string),null ),
            new Entries("phoneThird", "IS_PHONE3",typeof(string),null ),
            new Entries("faxThird", "IS_FAX3",typeof(string),null ),
         };
        //intrareg.mem
        regEntries = new List<Entries>
        {
            new Entries("regime", "SNREGIME",typeof(int),null )
        };
        //intrastat.mem
        intrastatEntries = new()
        {
            new Entries("fileAcrobat", "PA_FILEACROBAT",typeof(string),null ),
            new Entries("completeExp", "PA_COMPLETEEXP",typeof(bool),null ),
            new Entries("completeArr", "PA_COMPLETEARR",typeof(bool),null ),
        };

        //intra0.mem or intra1.mem or intra2.mem or intra3.mem
        string regimeFilePath = "intra" + ((int)this.regimeSelected).ToString();
        // The regime enum value picks the file name, so a value of 1 reads intra1.config, or
        // intra1.mem when no .config exists.
        AddToDicoValuesFromFile(Path.Combine(CompagnyPath, "INTRASTAT"), regimeFilePath, paramEntries);
        //intrareg.mem
        AddToDicoValuesFromFile(Path.Combine(CompagnyPath, "INTRASTAT"), "intrareg", regEntries);
        //intrastat.mem
        AddToDicoValuesFromFile(CompagnyPath, "Intrastat", intrastatEntries);
        // Config.ini is read after the parameter files, so its four keys are set last.
        LoadConfigIni();
    }

    internal void LoadConfigIni()
    {
        // The file lives next to the executable. When it is missing, the four values keep their
        // defaults: false, or null for the strings.
        string iniFile = Path.Combine(Application.StartupPath, "Config.ini");
        if (File.Exists(iniFile))
        {
            foreach (string item in File.ReadAllLines(iniFile))
            {
                // Each line splits at every '=', so only the text between the first and second '='
                // is kept. For example, "viesurl=a?b=c" stores "a?b". Keys are matched in any
                // case, and unknown keys are skipped.
                string[] splittedCfg = item.Split('=');
                switch (splittedCfg[0].ToLower())
                {
                    case "use_intrastatcsv":
                        useIntrastatCsv = splittedCfg[1].Equals("True", StringComparison.InvariantCultureIgnoreCase);
                        break;
                    case "savedir":
                        saveXmlDir = splittedCfg[1];
                        break;
                    case "disablecheckvat":
                        disableCheckVat = splittedCfg[1].Equals("True", StringComparison.InvariantCultureIgnoreCase);
                        break;
                    case "viesurl":
                        viesUrl = splittedCfg[1];
                        break;
                }
            }
        }
    }

    internal void SaveConfigIni()
    {
        StringBuilder sb = new();
        // Booleans are written as "True" or "False", which LoadConfigIni reads back
        // case-insensitively.
        sb.AppendLine("use_intrastatcsv=" + (useIntrastatCsv ? "True" : "False"));
        sb.AppendLine("savedir=" + saveXmlDir);
        sb.AppendLine("disablecheckvat=" + (disableCheckVat ? "True" : "False"));
        sb.AppendLine("viesurl=" + viesUrl);
        // Rewrites the whole file with only these four keys.
        File.WriteAllText(Path.Combine(Application.StartupPath, "Config.ini"), sb.ToString());
    }

    /// <summary>
    /// Writes only the .config files, never the .mem files. The current regimeSelected decides
    /// which intraN file gets the parameters.
    /// </summary>
    internal void SaveParamToFile()
    {
        //intra0.mem or intra1.mem or intra2.mem or intra3.mem
        string regimeFilePath = "intra" + ((int)this.regimeSelected).ToString();
        WriteToFileDicoValues(Path.Combine(CompagnyPath, "INTRASTAT"), regimeFilePath, paramEntries);
        //intrareg.mem
        WriteToFileDicoValues(Path.Combine(CompagnyPath, "INTRASTAT"), "intrareg", regEntries);
        //intrastat.mem
        WriteToFileDicoValues(CompagnyPath, "Intrastat", intrastatEntries);
    }
    #endregion Private Functions

    #region Internal Functions
    /// <summary>
    /// Any culture name other than "fr" or "nl" resolves to English.
    /// </summary>
    private CultureInfo GetCultureInfo()
    {
        switch (CultureName)
        {
            case "fr":
                return new CultureInfo("fr");
            case "nl":
                return new CultureInfo("nl");
            case "en":
            default:
                return new CultureInfo("en");
        }
    }
    /// <summary>
    /// Adds Id, Enum and Text columns to an empty table, with Id as the primary key. Only enum
    /// members with a DescriptionAttribute are used, and the description is the resource key for
    /// the localized text. With SetValue, member X = 11 gives Id "11", Text "11 - desc" and array
    /// entry "11 - 11 - desc". Without SetValue it gives Id "X", Text "X - desc" and array entry
    /// "11 - X - desc".
    /// </summary>
    private void FillTableEnum(ref string[] array, DataTable dt, Type enumeratorType, bool SetValue = false)
    {
        List<string> temp = new();
        string value = string.Empty;
        string valueId = string.Empty;
        if (dt.Columns.Count == 0)
        {
            dt.Columns.Add("Id", typeof(string));
            dt.Columns.Add("Enum", enumeratorType);
            dt.Columns.Add("Text", typeof(string));
            dt.PrimaryKey = new DataColumn[] { dt.Columns["Id"] };
        }
        foreach (var foundItem in Enum.GetValues(enumeratorType))
        {
            FieldInfo fi = enumeratorType.GetField(foundItem.ToString());
            DescriptionAttribute attr = fi.GetCustomAttribute<DescriptionAttribute>();

            if (attr != null)
            {
                valueId = SetValue ? ((int)foundItem).ToString() : foundItem.ToString();
                value = valueId + " - " + Program.rm.GetString(attr.Description, cultureInfo);
                temp.Add(((int)foundItem).ToString() + " - " + value);
                // Rows that already exist only get new text, so a second call keeps the row order
                // that stored indexes point to.
                if (!dt.Rows.Contains(valueId)) dt.Rows.Add(valueId, foundItem, value);
                else dt.Rows.Find(valueId)["Text"] = value;
            }
        }
        // Sorting affects only the DefaultView; the Rows order, which the parameter indexes refer
        // to, is unchanged.
        dt.DefaultView.Sort = "Id";
        temp.Sort();
        array = temp.ToArray();
        temp = null;
    }

    /// <summary>
    /// Builds every lookup table. The country-of-origin table comes from the company COUNTRY file;
    /// the others come from enums whose texts use cultureInfo. The transaction-type enum is chosen
    /// from the legislation and the period year.
    /// </summary>
    internal void LoadArrays()
    {
        List<string> temp = new();
        string finalValue = string.Empty;
        if (dtCountryOrigin.Columns.Count == 0)
        {
            dtCountryOrigin.Columns.Add("Id", typeof(string));
            dtCountryOrigin.Columns.Add("Text", typeof(string));
            dtCountryOrigin.PrimaryKey = new DataColumn[] { dtCountryOrigin.Columns["Id"] };
        }
        //per le Pays
        if (database.OpenTable(Path.Combine(CompagnyPath, CompagnyCode + "_" + "COUNTRY" + ".DBF"), "COUNTRY", out int hTable))
        {
            database.GotoTop(hTable);
            while (!database.IsTableEOF(hTable))
            {
                string countryId = database.GetStringValue(hTable, "COUNTRYID", 500).Trim().ToUpper();
                string countryName = database.GetStringValue(hTable, "NAME", 500).Trim().ToUpper();
                // Duplicate country Ids keep the first row read.
                if (!dtCountryOrigin.Rows.Contains(countryId))
                    dtCountryOrigin.Rows.Add(countryId, $"{countryId} - {countryName}");
                database.Skip(hTable, 1);
            }
            database.CloseTable(hTable);
        }

        if (dtCountry.Columns.Count == 0)
        {
            dtCountry.Columns.Add("Id", typeof(string));
            dtCountry.Columns.Add("Enum", typeof(ComboItemEnum.IntrastatCountryEnum));
            dtCountry.Columns.Add("Text", typeof(string));
            dtCountry.PrimaryKey = new DataColumn[] { dtCountry.Columns["Id"] };
        }
        foreach (var foundItem in Enum.GetValues(typeof(ComboItemEnum.IntrastatCountryEnum)))
        {
            if (!foundItem.ToString().Equals(Legislation))
            {
                FieldInfo fi = typeof(ComboItemEnum.IntrastatCountryEnum).GetField(foundItem.ToString());
                DescriptionAttribute attr = fi.GetCustomAttribute<DescriptionAttribute>();
                if (attr != null)
                {
                    finalValue = (foundItem.ToString() + " - " + Program.rm.GetString(attr.Description, cultureInfo));
                    if (!dtCountry.Rows.Contains(foundItem)) dtCountry.Rows.Add(foundItem.ToString(), foundItem, finalValue);
                    else dtCountry.Rows.Find(foundItem)["Text"] = finalValue;
                }
            }
        }


        FillTableEnum(ref fretArray, dtFret, typeof(ComboItemEnum.FretTypeEnum), SetValue: true);
        FillTableEnum(ref deliveryTermArray, dtDeliveryTerm, typeof(ComboItemEnum.DeleveryTermsEnum));
        FillTableEnum(ref regionArray, dtRegion, typeof(ComboItemEnum.BelgiumRegionEnum), SetValue: true);

        // Luxembourg always uses its own list. Otherwise a closing period in 2022 or later, such
        // as "032022", selects the 2022 list.
        if (IsLegislationLux())
        {
            transactionTypeEnum = typeof(ComboItemEnum.TransactionLuxEnum);
        }
        else
        {
            if (IsIntrastatAfterOrEquals2022(CivilPeriodTo))
                transactionTypeEnum = typeof(ComboItemEnum.TransactionType2022Enum);
            else
                transactionTypeEnum = typeof(ComboItemEnum.TransactionTypeEnum);
        }
        FillTableEnum(ref transactionTypeArray, dtTransactionType, transactionTypeEnum, SetValue: true);
    }

    public bool IsLegislationLux()
    {
        // Matches any legislation starting with "LUX", in any case; the default "BE" does not
        // match.
        return this.Legislation.StartsWith("LUX", StringComparison.CurrentCultureIgnoreCase);
    }

    public bool IsIntrastatAfterOrEquals2022(string period)
    {
        // Takes the last four characters as the year, so "032024" gives 2024 and returns true.
        // Text that cannot be parsed gives 0 and returns false.
        int.TryParse(period.Length > 4 ? period.Substring(period.Length - 4) : period, out int year);
        return year >= 2022;
    }

    public bool IsOlderThan2019()
    {
        // Reads the year from the "MMYYYY" form, so "032019" gives 2019. The result is true only
        // for a dispatch regime with a year of 2019 or later.
        if (int.Parse(CivilPeriodTo.Substring(2, 4)) >= 2019 && regimeSelected == ComboItemEnum.RegimeEnum.EXPEDITION)
            return true;
        return false;
    }

    public bool IsCompleteRegime()
    {
        // Reports the complete flag that belongs to the selected regime, and false for any other
        // regime value.
        return ((regimeSelected == ComboItemEnum.RegimeEnum.EXPEDITION && this.completeExp) || (regimeSelected == ComboItemEnum.RegimeEnum.ARRIVAL && this.completeArr));
    }

    public int GetLenghtOfTransac()
    {
        // Transaction codes have two characters for Luxembourg or for periods from 2022 on, and
        // one character otherwise.
        if (IsLegislationLux()) return 2;
        if (IsIntrastatAfterOrEquals2022(CivilPeriodTo)) return 2;
        return 1;
    }

    #endregion Internal Functions

    public event PropertyChangedEventHandler PropertyChanged;

    protected virtual void OnPropertyChanged(string propertyName)
    {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }

    /// <summary>
    /// Looks first for an intrastat.xml cache in the application folder. When that is absent and
    /// OrgPath is set, it looks in OrgPath instead. When no cache exists, the table is built from
    /// Intrastat.org (with OrgPath) or intrastat_csf.DBF (without), then saved as the cache at the
    /// path just checked. Later runs then read the XML.
    /// </summary>
    internal void FillIntrastatCode()
    {
        DataSet dsCodeIntra = new DataSet();
        string dir = AppContext.BaseDirectory; ;

        string dbFile;
        string strPath = Path.Combine(dir, "intrastat.xml");
        if (!string.IsNullOrEmpty(OrgPath) && !File.Exists(strPath))
        {
            strPath = Path.Combine(OrgPath, "intrastat.xml");
        }
        if (!File.Exists(strPath))
        {
            WbDatabase wbDatabase = new WbDatabase(null);
            if (!string.IsNullOrEmpty(OrgPath))
            {
                dbFile = Path.Combine(OrgPath, "Intrastat.org");
                wbDatabase.InitConnection(OrgPath, "Org.data");
            }
            else
            {
                dbFile = Path.Combine(dir, "intrastat_csf.DBF");
                wbDatabase.InitConnection(dir, "folder.data");
            }

            if (wbDatabase.TableExists(dbFile))
            {
                dtIntrastatCodes = new("INTRASTAT");
                dsCodeIntra.Tables.Add(dtIntrastatCodes);
                DataTable tableCodeIntra = new("INTRASTAT");
                wbDatabase.OpenTable(dbFile, "CODE", out int hTable);
                var fields = wbDatabase.GetFieldsInformation(hTable);
                foreach (var field in fields)
                {
                    switch (field.FieldType)
                    {
                        case AdsFieldType.Logical:
                            dtIntrastatCodes.Columns.Add(field.Name, typeof(Boolean));
                            break;
                        case AdsFieldType.Integer:
                            dtIntrastatCodes.Columns.Add(field.Name, typeof(int));
                            break;
                        case AdsFieldType.Double:
                        case AdsFieldType.Numeric:
                            dtIntrastatCodes.Columns.Add(field.Name, typeof(decimal));
                            break;
                        default:
                            dtIntrastatCodes.Columns.Add(field.Name, typeof(string));
                            break;
                    }
                }
                //We fill all record from tables codes
                while (!wbDatabase.IsTableEOF(hTable))
                {
                    object[] objValues = new object[fields.Length];
                    for (int c = 0; c < fields.Length; c++)
                    {
                        switch (fields[c].FieldType)
                        {
                            case AdsFieldType.Logical:
                                objValues[c] = wbDatabase.GetBoolValue(hTable, fields[c].Name);
                                break;
                            case AdsFieldType.Double:
                            case AdsFieldType.Numeric:
                            case AdsFieldType.Integer:
                                // All numeric fields are read as double and converted to the
                                // column type when the row is added.
                                objValues[c] = wbDatabase.GetDoubleValue(hTable, fields[c].Name);
                                break;
                            default:
                                objValues[c] = wbDatabase.GetStringValue(hTable, fields[c].Name, 500).Trim();
                                break;
                        }
                    }
                    //We add the row in the datatable
                    dtIntrastatCodes.Rows.Add(objValues);
                    wbDatabase.Skip(hTable, 1);
                }
                wbDatabase.CloseTable(hTable);
                // Writing the schema keeps the column types, so a later ReadXml restores bool and
                // numeric columns.
                dsCodeIntra.WriteXml(strPath, XmlWriteMode.WriteSchema);
            }
            else
            {
                // After this message dtIntrastatCodes stays null.
                System.Windows.Forms.MessageBox.Show("Intrastat code file not found", "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }
        else
        {
            dsCodeIntra.ReadXml(strPath, XmlReadMode.Auto);
            // The table name "INTRASTAT" matches the name used when the cache was written.
            dtIntrastatCodes = dsCodeIntra.Tables["INTRASTAT"];
        }
        // Rows.Find in IsCodeWithWeight depends on CODE being the primary key, whether the table
        // was just built or read from the cache.
        if (dtIntrastatCodes != null) dtIntrastatCodes.PrimaryKey = new DataColumn[] { dtIntrastatCodes.Columns["CODE"] };
    }

    internal bool IsCodeWithWeight(string code)
    {
        // Throws when dtIntrastatCodes is null. Otherwise the lookup uses the CODE primary key set
        // by FillIntrastatCode.
        DataRow rowCode = dtIntrastatCodes.Rows.Find(code);
        if (rowCode != null)
        {
            // A known code needs a weight unless its KGOPTIONAL flag is set. An unknown code
            // returns false.
            return !rowCode.Field<bool>("KGOPTIONAL");
        }
        return false;
    }
}
