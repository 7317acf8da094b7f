/*
 * Bindable state shared by the interface: society, book year and period choices, file and folder
 * paths, language, the error and warning list with its filters and counts, and origin and
 * destination lists for customers, suppliers and accounts. Each notifying setter raises
 * PropertyChanged only when the new value differs, by value for strings, numbers and dates and by
 * reference for lists and the view, so adding to a list in place raises nothing. The constructor
 * creates a COM object from its class id and keeps it in Wb, and LanguageInUse keeps
 * CultureInfoUsed in step. LogMessage appends to a text file and ignores any failure.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Windows;
using FensaRia;

namespace WbLinkInterfaceNet8.Model
{
    internal class ParamPropertie : INotifyPropertyChanged
    {
        private string _society;
        private string _bookyear;
        private string _fileName;
        private string _pathName;
        private string _txtInfo1;
        private string _txtInfo2;
        private List<string> _listPeriod;
        private List<string> _listBookyear;
        private List<string> _listSoc;
        private int _defaultPeriod;
        private int _fileFormat;
        private string _workingDirectory;
        private List<Error_Warning> _listErrorAndWarning;
        private bool _errorIsChecked;
        private bool _warningIsChecked;
        private bool _isWihtoutResoChecked;
        private bool _isErrorAndWarningEanbled;
        private string _txtResult;
        private string _languageInUse;
        private int _selectedIndexLanguage;
        private string _resultTvaGuide;
        private string _tvaCode;
        private int _selectedIndexCliFou;
        private DateTime _date;
        private string _resultDateGuide;
        private string _title;
        private string _errorCount;
        private string _warningCount;
        private List<string> _listCustomerOrigin;
        private List<string> _listSupplierOrigin;
        private List<string> _listAccountOrigin;
        private List<string> _listCustomerDest;
        private List<string> _listSupplierDest;
        private List<string> _listAccountDest;
        /// <summary>
        /// Written only by the LanguageInUse setter.
        /// </summary>
        private CultureInfo _cultureInfoUsed;
        /// <summary>
        /// Holds a view supplied from outside; this class never creates one.
        /// </summary>
        private ICollectionView _filteredErrorAndWarning;

        /// <summary>
        /// Assigned once in the constructor; the public setter lets it be replaced later without
        /// any notification.
        /// </summary>
        public ObdalinObject Wb { get; set; }
        /// <summary>
        /// Username and Password are plain properties that raise no change notification.
        /// </summary>
        public string Username { get; set; }
        public string Password { get; set; }

        public string Society
        {
            get { return _society; }
            set
            {
                if (_society != value)
                {
                    _society = value;
                    OnPropertyChanged("Society");
                }
            }
        }

        public string Bookyear
        {
            get { return _bookyear; }
            set
            {
                if (_bookyear != value)
                {
                    _bookyear = value;
                    OnPropertyChanged("Bookyear");
                }
            }
        }

        public List<string> ListPeriod
        {
            get { return _listPeriod; }
            set
            {
                if (_listPeriod != value)
                {
                    _listPeriod = value;
                    OnPropertyChanged("ListPeriod");
                }
            }
        }

        public List<string> ListBookyear
        {
            get { return _listBookyear; }
            set
            {
                if (_listBookyear != value)
                {
                    _listBookyear = value;
                    OnPropertyChanged("ListBookyear");
                }
            }
        }

        /// <summary>
        /// Nothing in this class keeps this index in step with LanguageInUse, so the two are set
        /// separately.
        /// </summary>
        public int SelectedIndexLanguage
        {
            get { return _selectedIndexLanguage; }
            set
            {
                if (_selectedIndexLanguage != value)
                {
                    _selectedIndexLanguage = value;
                    OnPropertyChanged("SelectedIndexLanguage");
                }
            }
        }

        /// <summary>
        /// Nothing here checks DefaultPeriod against the entries of ListPeriod.
        /// </summary>
        public int DefaultPeriod
        {
            get { return _defaultPeriod; }
            set
            {
                if (_defaultPeriod != value)
                {
                    _defaultPeriod = value;
                    OnPropertyChanged("DefaultPeriod");
                }
            }
        }

        /// <summary>
        /// Stored as an int; nothing here limits its range.
        /// </summary>
        public int FileFormat
        {
            get { return _fileFormat; }
            set
            {
                if (_fileFormat != value)
                {
                    _fileFormat = value;
                    OnPropertyChanged("FileFormat");
                }
            }
        }

        public string WorkingDirectory
        {
            get { return _workingDirectory; }
            set
            {
                if (_workingDirectory != value)
                {
                    _workingDirectory = value;
                    OnPropertyChanged("WorkingDirectory");
                }
            }
        }

        /// <summary>
        /// Setting a culture name such as "fr-BE" stores it and builds the matching CultureInfo
        /// before notifying, so a handler that reads CultureInfoUsed sees the new culture; an empty
        /// string gives the invariant culture.
        /// </summary>
        public string LanguageInUse
        {
            get { return _languageInUse; }
            set
            {
                if (_languageInUse != value)
                {
                    _languageInUse = value;
                    // A null name, or a name that CultureInfo rejects, makes this line throw after
                    // the name field has already changed, so CultureInfoUsed keeps its old value
                    // and no event is raised.
                    _cultureInfoUsed = new CultureInfo(_languageInUse);
                    OnPropertyChanged("LanguageInUse");
                }
            }
        }

        /// <summary>
        /// Null until LanguageInUse is first set; it raises no PropertyChanged of its own, so
        /// bindings on it are not told when it changes.
        /// </summary>
        public CultureInfo CultureInfoUsed
        {
            get { return _cultureInfoUsed; }
        }


        /// <summary>
        /// The ChkParam and Cb properties are plain auto-properties, so the view is not told when
        /// code changes them.
        /// </summary>
        public bool ChkParam0 { get; set; }
        public bool ChkParam1 { get; set; }
        public bool ChkParam2 { get; set; }
        public bool ChkParam5 { get; set; }
        public bool ChkParam6 { get; set; }
        public bool ChkParam7 { get; set; }
        public bool ChkParam8 { get; set; }
        public string CbGen { get; set; }
        public string CbTxt { get; set; }
        public string CbCorr { get; set; }
        public string CbField { get; set; }
        public string FileName
        {
            get { return _fileName; }
            set
            {
                if (_fileName != value)
                {
                    _fileName = value;
                    OnPropertyChanged("FileName");
                }
            }
        }

        public string PathName
        {
            get { return _pathName; }
            set
            {
                if (_pathName != value)
                {
                    _pathName = value;
                    OnPropertyChanged("PathName");
                }
            }
        }
        
        public string TxtInfo1
        {
            get { return _txtInfo1; }
            set
            {
                if (_txtInfo1 != value)
                {
                    _txtInfo1 = value;
                    OnPropertyChanged("TxtInfo1");
                }
            }
        }
        
        public string TxtInfo2
        {
            get { return _txtInfo2; }
            set
            {
                if (_txtInfo2 != value)
                {
                    _txtInfo2 = value;
                    OnPropertyChanged("TxtInfo2");
                }
            }
        }

        /// <summary>
        /// A plain flag; setting it raises no event.
        /// </summary>
        public bool Isloaded{get; set;}

        /// <summary>
        /// Starts as the empty list created in the constructor. Assigning a new list leaves
        /// FilteredErrorAndWarning unchanged, because nothing in this class links the two, so a
        /// view built over the old list keeps showing that list.
        /// </summary>
        public List<Error_Warning> ListErrorAndWarning
        {
            get { return _listErrorAndWarning; }
            set
            {
                if (_listErrorAndWarning != value)
                {
                    _listErrorAndWarning = value;
                    OnPropertyChanged("ListErrorAndWarning");
                }
            }
        }

        public List<string> ListSoc
        {
            get { return _listSoc; }
            set
            {
                if (_listSoc != value)
                {
                    _listSoc = value;
                    OnPropertyChanged("ListSoc");
                }
            }
        }

        /// <summary>
        /// ErrorIsChecked, WarningIsChecked and IsShowWithoutResoChecked only store and announce
        /// the filter choices; nothing in this class applies them to FilteredErrorAndWarning.
        /// </summary>
        public bool ErrorIsChecked
        {
            get { return _errorIsChecked; }
            set
            {
                if (_errorIsChecked != value)
                {
                    _errorIsChecked = value;
                    OnPropertyChanged("ErrorIsChecked");
                }
            }
        }

        public bool WarningIsChecked
        {
            get { return _warningIsChecked; }
            set
            {
                if (_warningIsChecked != value)
                {
                    _warningIsChecked = value;
                    OnPropertyChanged("WarningIsChecked");
                }
            }
        }

        public bool IsShowWithoutResoChecked
        {
            get { return _isWihtoutResoChecked; }
            set
            {
                if (_isWihtoutResoChecked != value)
                {
                    _isWihtoutResoChecked = value;
                    OnPropertyChanged("IsShowWithoutResoChecked");
                }
            }
        }

        public bool IsErrorAndWarningEnabled
        {
            get { return _isErrorAndWarningEanbled; }
            set
            {
                if (_isErrorAndWarningEanbled != value)
                {
                    _isErrorAndWarningEanbled = value;
                    OnPropertyChanged("IsErrorAndWarningEnabled");
                }
            }
        }

        public string TxtResult
        {
            get { return _txtResult; }
            set
            {
                if (_txtResult != value)
                {
                    _txtResult = value;
                    OnPropertyChanged("TxtResult");
                }
            }
        }

        public string ResultTvaGuide
        {
            get { return _resultTvaGuide; }
            set
            {
                if (_resultTvaGuide != value)
                {
                    _resultTvaGuide = value;
                    OnPropertyChanged("ResultTvaGuide");
                }
            }
        }

        public string TvaCode
        {
            get { return _tvaCode; }
            set 
            {
                if (_tvaCode != value)
                {
                    _tvaCode = value;
                    OnPropertyChanged("TvaCode");
                }
            }
        }

        public int SelectedIndexCliFou
        {
            get { return _selectedIndexCliFou; }
            set
            {
                if (_selectedIndexCliFou != value)
                {
                    _selectedIndexCliFou = value;
                    OnPropertyChanged("SelectedIndexCliFou");
                }
            }
        }

        /// <summary>
        /// Holds DateTime.MinValue until a value is assigned; the comparison is by value, so
        /// setting the same date again raises nothing.
        /// </summary>
        public DateTime Date
        {
            get { return _date; }
            set 
            {
                if (_date != value)
                {
                    _date = value;
                    OnPropertyChanged("Date");
                }
            }
        }

        public string ResultDateGuide
        {
            get { return _resultDateGuide; }
            set
            {
                if (_resultDateGuide != value)
                {
                    _resultDateGuide = value;
                    OnPropertyChanged("ResultDateGuide");
                }
            }
        }

        public string Title
        {
            get { return _title; }
            set
            {
                if (_title != value)
                {
                    _title = value;
                    OnPropertyChanged("Title");
                }
            }
        }

        /// <summary>
        /// ErrorCount and WarningCount are strings, not numbers, so callers convert the counts to
        /// text themselves.
        /// </summary>
        public string ErrorCount
        {
            get { return _errorCount; }
            set
            {
                if (_errorCount != value)
                {
                    _errorCount = value;
                    OnPropertyChanged("ErrorCount");
                }
            }
        }

        public string WarningCount
        {
            get { return _warningCount; }
            set
            {
                if (_warningCount != value)
                {
                    _warningCount = value;
                    OnPropertyChanged("WarningCount");
                }
            }
        }

        /// <summary>
        /// Origin and destination lists come in pairs for customers, suppliers and accounts; each
        /// list is replaced and announced on its own, and nothing here keeps a pair the same
        /// length.
        /// </summary>
        public List<string> ListCustomerOrigin
        {
            get { return _listCustomerOrigin; }
            set
            {
                if (_listCustomerOrigin != value)
                {
                    _listCustomerOrigin = value;
                    OnPropertyChanged("ListCustomerOrigin");
                }
            }
        }
        public List<string> ListCustomerDest
        {
            get { return _listCustomerDest; }
            set
            {
                if (_listCustomerDest != value)
                {
                    _listCustomerDest = value;
                    OnPropertyChanged("ListCustomerDest");
                }
            }
        }

        public List<string> ListSupplierOrigin
        {
            get { return _listSupplierOrigin; }
            set
            {
                if (_listSupplierOrigin != value)
                {
                    _listSupplierOrigin = value;
                    OnPropertyChanged("ListSupplierOrigin");
                }
            }
        }
        public List<string> ListSupplierDest
        {
            get { return _listSupplierDest; }
            set
            {
                if (_listSupplierDest != value)
                {
                    _listSupplierDest = value;
                    OnPropertyChanged("ListSupplierDest");
                }
            }
        }

        public List<string> ListAccountOrigin
        {
            get { return _listAccountOrigin; }
            set
            {
                if (_listAccountOrigin != value)
                {
                    _listAccountOrigin = value;
                    OnPropertyChanged("ListAccountOrigin");
                }
            }
        }
        public List<string> ListAccountDest
        {
            get { return _listAccountDest; }
            set
            {
                if (_listAccountDest != value)
                {
                    _listAccountDest = value;
                    OnPropertyChanged("ListAccountDest");
                }
            }
        }

        /// <summary>
        /// The view is only stored and announced here; its source and filter are whatever the
        /// assigner gave it.
        /// </summary>
        public ICollectionView FilteredErrorAndWarning
        {
            get => _filteredErrorAndWarning;
            set
            {
                if (_filteredErrorAndWarning != value)
                {
                    _filteredErrorAndWarning = value;
                    OnPropertyChanged("FilteredErrorAndWarning");
                }
            }
        }

        public string TxtBackup { get; set; }

        public ParamPropertie()
        {
            // GetTypeFromCLSID gives a type for the class id, and CreateInstance starts the COM
            // object, which throws when the class is not registered. Any such failure, or a failed
            // cast, leaves the constructor, so no instance exists without Wb.
            Type _wbType = Type.GetTypeFromCLSID(new Guid("B67F206D-2887-4898-89D8-8AD5691B6DF0"));
            Wb = (ObdalinObject)Activator.CreateInstance(_wbType);

            // Only this list is created here; every other list property starts null until
            // assigned, so code that reads them first must allow for null.
            _listErrorAndWarning = new List<Error_Warning>();
        }

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// The setters pass names as literals, so the CallerMemberName default is not used; a
        /// renamed property needs its literal changed too, or bindings stop updating.
        /// </summary>
        protected void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = null)
        {
            // With no subscribers the event is null and the call does nothing.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
        public void LogMessage(string message)
        {
            try
            {
                // The file sits in the application base directory and is opened, appended to and
                // closed again on every call; nothing here trims it, so it keeps growing.
                string logFilePath = AppDomain.CurrentDomain.BaseDirectory + "\\logFile.txt";
                using (System.IO.StreamWriter writer = new System.IO.StreamWriter(logFilePath, true))
                {
                    // For the message "start", the line holds the current local time in the
                    // current culture's default format, then a colon, a space and start.
                    writer.WriteLine($"{DateTime.Now}: {message}");
                }
            }
            catch (Exception)
            {
                // In case logging fails, do not interrupt the program
            }
        }

        /// <summary>
        /// Returns the message unchanged; no resource lookup takes place.
        /// </summary>
        public string Translate(string message)
        {
            return message;
        }
    }
}
