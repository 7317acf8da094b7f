/*
 * Wraps the Advantage Database Server client engine in ace64.dll for DBF tables with CDX indexes.
 * It connects, opens and closes tables under string aliases, moves a record pointer, reads and
 * writes fields, builds indexes, scopes and filters, and runs SQL statements that return static
 * cursors. Initialize must run first: it sets the engine-wide date format, epoch and
 * deleted-record visibility, opens the local connection and creates both collections. Open tables
 * are tracked in colAdsTable, which links each alias to its engine handle, file path, active index
 * handle and insertion order; named queries live in colAdsQuery. Most record methods act on
 * CurrentSelectedFileHandle and CurrentSelectedIndexHandle, so ActivateAlias, or a method that
 * calls it, must come before them. Handles are tagged through AdsSetHandleLong (2 for tables, 5
 * for SQL cursors, 9 for other tables that SQL opened), and CloseAlias and ActivateAlias read the
 * tag back to choose how to close a handle or which index to use.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;

namespace SolnoMex.Tools
{
    /// <summary>
    /// Holds the connection handles, the current selection and the table and query collections for
    /// one session. Almost every member is virtual and can be overridden. Engine calls return 0 on
    /// success; a non-zero code is usually turned into text by ConvertADSErrNumToString and written
    /// to the log rather than thrown.
    /// </summary>
    public class DBClass_ADS
    {
        /// <summary>
        /// One entry per table opened through OpenFile or CreateNewTable. Lookups by alias return
        /// the first matching entry, while CloseAlias, sx_WorkArea and OpenFile's order logic use
        /// the last entry holding a handle. The list is null until Initialize creates it.
        /// </summary>
        protected List<AdsPropertyClass> colAdsTable;  // collection ADS Type

        public const int SDENTX = 1;
        public const int SDEFOX = 2;

        /// <summary>
        /// Trim options for AdsGetString. GetFieldValue and sx_GetString pass ADS_NONE so the
        /// padding stays in the text, and sx_CreateFrom passes ADS_TRIM so the length written back
        /// is that of the trimmed value.
        /// </summary>
        protected const int ADS_NONE = 0;
        protected const int ADS_LTRIM = 1;
        protected const int ADS_RTRIM = 2;
        protected const int ADS_TRIM = 3;

        /// <summary>
        /// These are this class's own open-mode codes. OpenFileExternal, OpenFileParam and
        /// FileOpenExternal pick them from mode strings, and OpenFile turns them into engine flags:
        /// READONLY (1) becomes ADS_READONLY (2), EXCLUSIVE (2) becomes ADS_EXCLUSIVE (1), and
        /// anything else becomes ADS_SHARED (4). The two sets share numbers with different
        /// meanings, so they must not be mixed.
        /// </summary>
        protected const int READWRITE = 0;
        protected const int READONLY = 1;
        public const int EXCLUSIVE = 2;
        /// <summary>
        /// Second argument given to Tools.UnTrim and Tools.InsertCharInString when query names are
        /// stored or looked up, so stored names and lookup keys are built the same way.
        /// </summary>
        protected const int MAX_STR_LEN = 25;
        /// <summary>
        /// Returned by sx_Tagname when there is no index handle whose name could be read.
        /// </summary>
        protected const String Banco_TagNameError = "tag_err";
        /// <summary>
        /// Engine open-option flags; OpenFile passes one of them as ulOptions to AdsOpenTable.
        /// </summary>
        protected const int ADS_EXCLUSIVE = 1;
        protected const int ADS_READONLY = 2;
        protected const int ADS_SHARED = 4;
        protected const int ADS_CLIPPER_MEMOS = 8;

        protected const int ADS_DEFAULT = 0;
        /// <summary>
        /// Table types. ADS_CDX (2) is used for every table and statement here, and the same value
        /// is written as a handle tag by AdsSetHandleLong, where it equals ADS_TABLE. FileOpen also
        /// passes ADS_DATABASE_TABLE (0) as an open mode, where it equals READWRITE.
        /// </summary>
        protected const int ADS_DATABASE_TABLE = 0;
        public const int ADS_NTX = 1;
        public const int ADS_CDX = 2;
        public const int ADS_ADT = 3;
        /// <summary>
        /// Character types; every open, create and statement in this class passes ADS_ANSI, while
        /// field text is decoded with the 1252 code page in dbfEncoding.
        /// </summary>
        public const UInt16 ADS_ANSI = 1;
        public const UInt16 ADS_OEM = 2;

        /// <summary>
        /// Rights and locking modes; every open, create and statement here uses ADS_IGNORERIGHTS
        /// and ADS_COMPATIBLE_LOCKING.
        /// </summary>
        public const int ADS_CHECKRIGHTS = 1;
        public const int ADS_IGNORERIGHTS = 2;
        public const int ADS_COMPATIBLE_LOCKING = 0;
        public const int ADS_PROPRIETARY_LOCKING = 1;

        /// <summary>
        /// Seek modes; SeekKey is the only seek and uses ADS_HARDSEEK.
        /// </summary>
        protected const int ADS_SOFTSEEK = 1;
        protected const int ADS_HARDSEEK = 2; /*seek positions on key directly with no additional movement*/
        protected const int ADS_SEEKGT = 4;

        /// <summary>
        /// Handle-tag values compared with what AdsGetHandleLong returns. ADS_TABLE (2) equals the
        /// ADS_CDX tag set on tables opened by OpenFile, and ADS_CURSOR (5) is the tag
        /// ExecutePrivateSql sets on SQL cursors.
        /// </summary>
        protected const int ADS_TABLE = 2;
        protected const int ADS_INDEX_ORDER = 3;
        protected const int ADS_STATEMENT = 4;
        protected const int ADS_CURSOR = 5;
        protected const int ADS_DICTIONARY_CONNECTION = 6;
        protected const int ADS_DICTIONARY = 7;

        /// <summary>
        /// Server-type bit flags. OpenFile combines them, so the AUTOMATIC mode from the settings
        /// file passes 1 | 2 = 3.
        /// </summary>
        protected const short ADS_LOCAL_SERVER = 1;
        protected const short ADS_REMOTE_SERVER = 2;
        protected const short ADS_AIS_SERVER = 4;

        /// <summary>
        /// Filter options for record counts. ADS_RESPECTSCOPES (3) is the default in
        /// GetRecordCount, and ADS_IGNOREFILTERS is used for record numbers and the count in
        /// OpenFile. Being UInt16, these constants select the UInt16 declaration of
        /// AdsGetRecordCount.
        /// </summary>
        public const UInt16 ADS_RESPECTFILTERS = 1;
        public const UInt16 ADS_IGNOREFILTERS = 2;
        public const UInt16 ADS_RESPECTSCOPES = 3;

        /// <summary>
        /// Field type codes as AdsGetFieldType reports them; GetFieldValue, PutFieldValue,
        /// sx_FieldType and GetFieldType switch on them. ADS_DOUBLE, ADS_INTEGER and ADS_SHORTINT
        /// are also reused as plain numbers (10, 11, 12) for buffer sizes and a Tools.UnTrim
        /// argument elsewhere.
        /// </summary>
        protected const int ADS_TYPE_UNKNOW = 0;
        protected const int ADS_LOGICAL = 1;
        protected const int ADS_NUMERIC = 2;
        protected const int ADS_DATE = 3;
        protected const int ADS_STRING = 4;
        protected const int ADS_MEMO = 5;
        protected const int ADS_BINARY = 6;
        protected const int ADS_IMAGE = 7;
        protected const int ADS_VARCHAR = 8;
        protected const int ADS_COMPACTDATE = 9;
        protected const int ADS_DOUBLE = 10;
        protected const int ADS_INTEGER = 11;
        protected const int ADS_SHORTINT = 12;
        protected const int ADS_TIME = 13;
        protected const int ADS_TIMESTAMP = 14;
        protected const int ADS_SQLSTRING = 23;

        /// <summary>
        /// Key data types for AdsSeek and AdsSetScope; every seek and scope in this class uses
        /// ADS_STRINGKEY.
        /// </summary>
        protected const int ADS_RAWKEY = 1;
        protected const int ADS_STRINGKEY = 2;
        protected const int ADS_DOUBLEKEY = 4;

        /// <summary>
        /// ADS_CURSOR_READONLY is the value passed to AdsStmtSetTableReadOnly for every statement
        /// this class creates.
        /// </summary>
        public const int ADS_CURSOR_READONLY = 1;
        public const int ADS_CURSOR_READWRITE = 2;

        // table property
        protected const int ADS_BASENAME = 1;
        /// <summary>
        /// Filename options for AdsGetTableFilename; both BaseName overloads ask for
        /// ADS_FULLPATHNAME.
        /// </summary>
        protected const int ADS_BASENAMEANDEXT = 2;
        protected const int ADS_FULLPATHNAME = 3;
        protected const int ADS_DATADICTIONARY_NAME = 4;

        // index property
        protected const int ADS_TOP = 1;
        /// <summary>
        /// Scope ends for AdsSetScope, used by sx_SetScope; on a descending index the two ends
        /// receive swapped keys.
        /// </summary>
        protected const int ADS_BOTTOM = 2;

        /// <summary>
        /// Index option bits combined in CreateNewIndexes. ADS_ASCENDING is 0, so an ascending
        /// index is simply one without the ADS_DESCENDING bit.
        /// </summary>
        protected const int ADS_ASCENDING = 0;
        protected const int ADS_UNIQUE = 1;
        protected const int ADS_COMPOUND = 2;
        protected const int ADS_CUSTOM = 4;
        protected const int ADS_DESCENDING = 8;
        protected const int ADS_USER_DEFINED = 16;
        /// <summary>
        /// Engine result codes. Success is 0 everywhere, and RecordAdd stops retrying at once on
        /// AE_TABLE_READONLY.
        /// </summary>
        protected const int AE_SUCCESS = 0;
        protected const int AE_TABLE_READONLY = 5072;

        public const int IDX_NONE = 0;
        public const int IDX_UNIQUE = 1;
        public const int IDX_EMPTY = 2;

        /// <summary>
        /// Engine entry points imported by name from ace64.dll; each returns 0 on success or an
        /// engine error code. Handles travel as IntPtr, and out IntPtr parameters also carry small
        /// integers and flags that callers read with ToInt32. Parameters typed int* are in/out
        /// lengths: the caller stores the buffer size, the engine writes back the length used, and
        /// callers cut the decoded buffer to that length.
        /// </summary>
        [DllImport("ace64.dll")]
        static extern int AdsSetDateFormat(Byte[] pucFormat);

        [DllImport("ace64.dll")]
        static extern int AdsCloseAllTables();

        [DllImport("ace64.dll")]
        static extern int AdsSetEpoch( int usCentury); 

        [DllImport("ace64.dll")]
        static extern int AdsShowDeleted( int bShowDeleted); 

        [DllImport("ace64.dll")]
        static extern int AdsConnect26(string pucServerName, int usServerTypes, out IntPtr phConnect);

        [DllImport("ace64.dll")]
        static extern int AdsConnect60(string pucServerPath, int usServerTypes, string pucUserName, string pucPassword, int ulOptions, out IntPtr phConnect);

        [DllImport("ace64.dll")]
        static extern unsafe int AdsDDGetViewProperty(IntPtr hTable, string pucViewName, int usPropertyID, Byte[] pvProperty, int* pusPropertyLen);
        
        [DllImport("ace64.dll")]
        static extern int AdsCacheOpenCursors(int usOpen);

        /// <summary>
        /// There are two AdsEnableEncryption declarations. SetPassword passes an IntPtr handle, so
        /// the IntPtr/int declaration further down is the one called.
        /// </summary>
        [DllImport("ace64.dll")]
        static extern long AdsEnableEncryption(long hTable, string pucPassword); 

        [DllImport("ace64.dll")]
            static extern int AdsOpenTable(IntPtr hConnect, string pucName, string pucAlias, int usTableType, ushort usCharType, int usLockType, int usCheckRights, int ulOptions, out IntPtr phTable); 

        /// <summary>
        /// Fills ahTables with the handles of all open tables; on entry *pusArrayLen is the array
        /// size, and on return it is the count. FileCloseAll, GetAllTables and ExecutePrivateSql
        /// retry once with a new array when the result is 5005, the code they label bad count.
        /// </summary>
        [DllImport("ace64.dll")]
        static extern unsafe int AdsGetAllTables([MarshalAs(UnmanagedType.LPArray)]IntPtr[] ahTables, int* pusArrayLen); 

        [DllImport("ace64.dll")]
        static extern unsafe int AdsGetNumOpenTables(int* pusArrayLen);
        
        [DllImport("ace64.dll")]
        static extern unsafe int AdsGetTableAlias(IntPtr hTable, [MarshalAs(UnmanagedType.LPArray)] byte[] pucAlias, int* pusLen);
       
        [DllImport("ace64.dll")]
        static extern int AdsGetHandleLong(IntPtr hObj, out IntPtr pulVal); 
        
        [DllImport("ace64.dll")]
        static extern int AdsGetSQLStatementHandle(IntPtr hndlOpenTable, out IntPtr sqlHandle);
        
        [DllImport("ace64.dll")]
        static extern int AdsSetHandleLong(IntPtr hObj, int ulVal);
        
        [DllImport("ace64.dll")]
        static extern unsafe int AdsGetAllIndexes(IntPtr hTable, [MarshalAs(UnmanagedType.LPArray)]IntPtr[] ahTables, int* pusArrayLen);
        
        /// <summary>
        /// Declared twice: this declaration receives the UInt16 filter constants, and the int
        /// declaration further down receives int arguments.
        /// </summary>
        [DllImport("ace64.dll")]
        static extern int AdsGetRecordCount(IntPtr hTable, UInt16 usFilterOption, out IntPtr pulCount);
        
        [DllImport("ace64.dll")]
        static extern int AdsGetConnectionType(IntPtr hTable, out IntPtr pusConnectType);
        
        [DllImport("ace64.dll")]
        static extern int AdsEnableEncryption(IntPtr hTable, string pucPassword);
        
        [DllImport("ace64.dll")]
        static extern int AdsLocate(IntPtr hTable, string pucExpr, int bForward, out IntPtr pbFound);
        
        [DllImport("ace64.dll")]
        static extern int AdsContinue(IntPtr hTable, out IntPtr pbFound);
       
        [DllImport("ace64.dll")]
        static extern int AdsGotoTop(IntPtr hObj);
        
        [DllImport("ace64.dll")]
        static extern int AdsAtEOF(IntPtr hTable, out IntPtr pbEof);
        
        [DllImport("ace64.dll")]
        static extern int AdsAtBOF(IntPtr hTable, out IntPtr pbEof);
        
        [DllImport("ace64.dll")]
        static extern int AdsGetFieldType(IntPtr hTable, Byte[] pucFldName, out IntPtr pusType);
        
        [DllImport("ace64.dll")]
        static extern unsafe int AdsGetDouble(IntPtr hTable, Byte[] pucFldName, Double* pdValue);
        
        [DllImport("ace64.dll")]
        static extern int AdsGetDateFormat(Byte[] pucFormat, out IntPtr pusLen);
        
        [DllImport("ace64.dll")]
        static extern unsafe int AdsGetDate(IntPtr hTable, Byte[] pucFldName, Byte[] pucBuf, int* pusLen);
        
        [DllImport("ace64.dll")]
        static extern int AdsGetLogical(IntPtr hTable, Byte[] pucFldName, out IntPtr epbValue);
        
        [DllImport("ace64.dll")]
        static extern int AdsSkip(IntPtr hObj, int lRecs);
        
        [DllImport("ace64.dll")]
        static extern unsafe int AdsGetString(IntPtr hTable, Byte[] pucFldName, [MarshalAs(UnmanagedType.LPArray)] Byte[] pucBuf, int* pulLen, UInt16 usOption);
        
        [DllImport("ace64.dll")]
        static extern unsafe int AdsGetShort(IntPtr hTable, Byte[] pucFldName, int* psValue);
        
        [DllImport("ace64.dll")]
        static extern int AdsSeek(IntPtr hIndex, Byte[] pucKey, int usKeyLen, int usDataType, int usSeekType, out IntPtr pbFound);
        
        [DllImport("ace64.dll")]
        static extern int AdsCreateSQLStatement(IntPtr hConnect, out IntPtr phStatement);
        
        [DllImport("ace64.dll")]
        static extern int AdsGetFieldLength(IntPtr hTable, Byte[] pucFldName, out IntPtr pulLength);
        
        [DllImport("ace64.dll")]
        static extern int AdsStmtSetTableRights(IntPtr hStatement, int usCheckRights);
        
        [DllImport("ace64.dll")]
        static extern int AdsStmtSetTableCharType(IntPtr hStatement, int usCharType);
        
        [DllImport("ace64.dll")]
        static extern int AdsStmtSetTableReadOnly(IntPtr hStatement, int usReadOnly);
        
        [DllImport("ace64.dll")]
        static extern unsafe int AdsGetTableFilename(IntPtr hTable, int usOption, Byte[] pucName, int* pusLen);
        
        [DllImport("ace64.dll")]
        static extern int AdsExecuteSQL(IntPtr hStatement, out IntPtr phCursor);
        
        [DllImport("ace64.dll")]
        static extern int AdsPrepareSQL(IntPtr hStatement, Byte[] pucSQL);
        
        [DllImport("ace64.dll")]
        static extern int AdsStmtSetTableLockType(IntPtr hStatement, int usLockType);
        
        [DllImport("ace64.dll")]
        static extern int AdsGetNumFields(IntPtr hTable, out IntPtr pusCount);
        
        [DllImport("ace64.dll")]
        static extern unsafe int AdsGetFieldName(IntPtr hTable, int usFld, Byte[] pucName, int* pusBufLen);
        
        [DllImport("ace64.dll")]
        static extern unsafe int AdsGetFieldDecimals(IntPtr hTable, Byte[] pucFldName, int* pusDecimals);
        
        [DllImport("ace64.dll")]
        static extern unsafe int AdsGetLastError(out IntPtr pulErrCode, Byte[] pucBuf, int* pusBufLen);
        
        [DllImport("ace64.dll")]
        static extern unsafe int AdsGetErrorString(int ulErrCode, Byte[] pucBuf, int* pusBufLen);
        
        [DllImport("ace64.dll")]
        static extern int AdsCloseSQLStatement(IntPtr hStatement);
        
        [DllImport("ace64.dll")]
        static extern int AdsStmtSetTableType(IntPtr hStatement, int usTableType);
        
        [DllImport("ace64.dll")]
        static extern int AdsGetEpoch(out IntPtr pusCentury);
        
        [DllImport("ace64.dll")]
        static extern int AdsCloseTable(IntPtr hTable);

        [DllImport("ace64.dll")]
        static extern int AdsIsIndexCompound(IntPtr hIndex, out IntPtr pbCompound);
        
        [DllImport("ace64.dll")]
        static extern unsafe int AdsGetIndexName(IntPtr hIndex, Byte[] pucName, int* pusLen);
        
        [DllImport("ace64.dll")]
        static extern int AdsGetIndexHandleByOrder(IntPtr hTable, int usIndexOrder, out IntPtr phIndex);
        
        [DllImport("ace64.dll")]
        static extern int AdsCloseIndex(IntPtr hIndex);
        
        [DllImport("ace64.dll")]
        static extern int AdsGetRecordNum(IntPtr hTable, int usFilterOption, out IntPtr pulRec);
        
        [DllImport("ace64.dll")]
        static extern int AdsGotoRecord(IntPtr hTable, int ulRec);
        
        [DllImport("ace64.dll")]
        static extern int AdsGetIndexHandle(IntPtr hTable, Byte[] pucIndexOrder, out IntPtr phIndex);
        
        [DllImport("ace64.dll")]
        static extern int AdsClearAOF(IntPtr hTable);
        
        [DllImport("ace64.dll")]
        static extern int AdsSetAOF(IntPtr hTable, Byte[] byteFilter, int nAOFOption);
        
        [DllImport("ace64.dll")]
        static extern int AdsIsIndexDescending(IntPtr hIndex, out IntPtr pbDescending);
        
        [DllImport("ace64.dll")]
        static extern int AdsSetFilter(IntPtr hIndex, Byte[] byteFilter);
        
        [DllImport("ace64.dll")]
        static extern int AdsSetScope(IntPtr hIndex, UInt16 usScopeOption, Byte[] pucScope, int usScopeLen, int usDataType);
        
        [DllImport("ace64.dll")]
        static extern int AdsAppendRecord(IntPtr hTable);
        
        [DllImport("ace64.dll")]
        static extern int AdsSetString(IntPtr htable, Byte[] pucFldName, Byte[] pucBuff, int ulLen);
        
        [DllImport("ace64.dll")]
        static extern int AdsSetDouble(IntPtr hTable, Byte[] pucFldName, Double dValue);
        
        [DllImport("ace64.dll")]
        static extern int AdsSetShort(IntPtr hTable, Byte[] pucFldName, Int16 value);
        
        [DllImport("ace64.dll")]
        static extern int AdsSetLogical(IntPtr hTable, Byte[] pucFldName, int bValue);
        
        [DllImport("ace64.dll")]
        static extern int AdsSetDate(IntPtr hTable, Byte[] pucFldName, Byte[] pucValue, int uLen);
        
        [DllImport("ace64.dll")]
        static extern int AdsUnlockTable(IntPtr hTable);
        
        [DllImport("ace64.dll")]
        static extern int AdsFlushFileBuffers(IntPtr hTable);
        
        [DllImport("ace64.dll")]
        static extern int AdsGetFieldNum(IntPtr hTable, Byte[] pucFldName, out IntPtr pusNum);

        [DllImport("ace64.dll")]
        static extern int AdsCreateTable(IntPtr hConnect, Byte[] pucName, Byte[] pucAlias, int usTableType, int usCharType, int usLockType, int udCheckRights, int usMemoSize, Byte[] pucFields, out IntPtr phTable);

        [DllImport("ace64.dll")]
        static extern int AdsCreateIndex(IntPtr hObj, Byte[] pucFileName, Byte[] pucTag, Byte[] pucKeyExpr, Byte[] pucConditions, Byte[] pucWhile, int ulOptions, out IntPtr phIndex);
        
        [DllImport("ace64.dll")]
        static extern int AdsGetIndexOrderByHandle(IntPtr hIndex, out IntPtr pusIndexOrder);
        
        [DllImport("ace64.dll")]
        static extern int AdsDeleteRecord(IntPtr hTable);
        
        [DllImport("ace64.dll")]
        static extern int AdsGetRecordCount(IntPtr hObj, int usFilterOptions, out IntPtr pulCount);
        
        [DllImport("ace64.dll")]
        static extern int AdsIsTableEncrypted(IntPtr hTable, out IntPtr pbEncrypted);
        
        [DllImport("ace64.dll")]
        static extern int AdsClearSQLParams(IntPtr hStatement);
        
        [DllImport("ace64.dll")]
        static extern int AdsGetDeleted(out IntPtr pbUseDeleted);
        
        [DllImport("ace64.dll")]
        static extern int AdsStmtEnableEncryption(IntPtr hStatement, string pucPassword);
        
        [DllImport("ace64.dll")]
        static extern int AdsStmtSetTablePassword(IntPtr hStatement, string pucTableName, string pucPassword);
        
        [DllImport("ace64.dll")]
        static extern int AdsDisconnect(IntPtr hConnect);
        
        [DllImport("ace64.dll")]
        static extern unsafe int AdsGetFilter(IntPtr hIndex, Byte[] pucName, int* pusLen);
        
        [DllImport("ace64.dll")]
        static extern unsafe int AdsGetScope(IntPtr hIndex, int usScopeOption, Byte[] pucScope, int* pusBufLen);
        
        [DllImport("ace64.dll")]
        static extern unsafe int AdsGetIndexExpr(IntPtr hIndex, Byte[] pucExpr, int* pusLen); 

        /// <summary>
        /// Names the backend kind as "ADS"; the property is virtual so a derived class can report
        /// another value.
        /// </summary>
        public virtual string typeOfConnection
        {
            get { return "ADS"; }
        }

        protected int m_LockTimeOut = -1;
        public int LockTimeOut { get => m_LockTimeOut; set => m_LockTimeOut = value; }
        protected string m_WbLanguage = "";
        public string WbLanguage { get => m_WbLanguage; set => m_WbLanguage = value; }
        /// <summary>
        /// OpenFile (for non-system aliases), FileOpen, FilesOpenAll, ExecutePrivateSql and
        /// GetFieldDescription read this without a null check. It must therefore be set before
        /// those run, normally through the two-argument constructor.
        /// </summary>
        internal SocParam CurrentSocParam { get; set;}
        internal SocParamAnalytical CurrentSocParamAnalytical { get; set; }
        /// <summary>
        /// Named query definitions stored by AddQuery and applied by ActivateQuery. The list is
        /// null until Initialize creates it, and IsQuery logs and returns false while it is null.
        /// </summary>
        protected List<QueryClass> colAdsQuery = null;
        /// <summary>
        /// CurrentFileName, CurrentAliasName and StrFieldsDef hold the pending table definition
        /// gathered by sx_CreateNew and sx_CreateField. sx_CreateFrom resets StrFieldsDef, rebuilds
        /// it from a structure table and passes it to AdsCreateTable.
        /// </summary>
        protected string CurrentFileName = "";
        protected string CurrentAliasName = "";
        protected string StrFieldsDef = "";
        protected string m_MainPath = "";
        public string MainPath { get => m_MainPath; set => m_MainPath = value; }
        /// <summary>
        /// Settings file read for the connection mode, the local fallback and the install serial.
        /// ExecutePrivateSql briefly points its FileName at the copy in the user folder and then
        /// sets it back to MainPath.
        /// </summary>
        internal Ini CurrentIniFile { get; set; } = new Ini();
        protected User m_User = null;
        public User USER { get => m_User; set => m_User = value; }

        public string LastErrorMessage { get; set; }
        /// <summary>
        /// Windows-1252 text encoding for field values; CodePagesEncodingProvider supplies it
        /// because .NET Core and later ship without that code page. Field names, SQL text and keys
        /// are sent as ASCII instead.
        /// </summary>
        public readonly Encoding dbfEncoding = CodePagesEncodingProvider.Instance.GetEncoding(1252);

        /// <summary>
        /// HandleLocalConnection comes from Initialize, and HandleDossierConnection is opened on
        /// demand by OpenFile. HandleConnexionUser remembers the connection used for the USERS
        /// table, and HandleStartUserInClientServerConnection, when non-zero, takes precedence for
        /// system aliases. Disconnect releases these connections.
        /// </summary>
        protected IntPtr HandleStartUserInClientServerConnection = IntPtr.Zero;
        protected IntPtr HandleConnexionUser = IntPtr.Zero;
        /// <summary>
        /// Set by ConnectWithUser, read by GetViewProperty and disconnected by ClearParams.
        /// </summary>
        protected IntPtr HandleDictionnary = IntPtr.Zero;
        /// <summary>
        /// Decimal text of the cursor handle opened by LoadUserCursor. It is kept as a string so it
        /// can be passed to IsAlias and CloseAlias as a numeric alias.
        /// </summary>
        protected string m_HandleUserSQLCusror = "";
        protected IntPtr HandleLocalConnection = IntPtr.Zero;
        protected IntPtr HandleDossierConnection = IntPtr.Zero;
        /// <summary>
        /// The current selection. Moves use CurrentSelectedIndexHandle when it is non-zero and the
        /// table handle otherwise, while field reads, locates, filters and BOF/EOF tests use the
        /// table handle. ActivateAlias sets both handles, and SetIndex and ActivateQuery replace
        /// the index.
        /// </summary>
        protected IntPtr CurrentSelectedFileHandle = IntPtr.Zero;
        protected IntPtr CurrentSelectedIndexHandle = IntPtr.Zero;
        protected string CurrentSelectedFileAlias = "";
        /// <summary>
        /// Name of the last query applied by ActivateQuery.
        /// </summary>
        protected string CurrentQueryName = "";

        public IntPtr GetHandleDictionnary()
        {
            return HandleDictionnary;
        }

        public IntPtr GetHandleDossierConnection()
        {
            return HandleDossierConnection;
        }

        public IntPtr GetHandleStartUserInClientServerConnection()
        {
            return HandleStartUserInClientServerConnection;
        }

        public IntPtr GetHandleLocalConnection()
        {
            return HandleLocalConnection;
        }

        public IntPtr GetCurrentSelectedIndexHandle
        {
            get { return CurrentSelectedIndexHandle; }
        }

        //Constructor
        public DBClass_ADS()
        {
        }

        /// <summary>
        /// Stores the CurrentSocParam and analytical settings that OpenFile, FileOpen and
        /// FilesOpenAll read. Initialize must still be called to connect and create the
        /// collections.
        /// </summary>
        public DBClass_ADS(SocParam currentsocparam, SocParamAnalytical _currentSocParamAnalytical)
        {
            CurrentSocParam = currentsocparam;
            CurrentSocParamAnalytical = _currentSocParamAnalytical;
        }

        /// <summary>
        /// Prepares the engine and opens the local connection, returning false and logging at the
        /// first step that fails. The strConnectionMode values LOCAL, CLIENTSERVER and AUTOMATIC
        /// are compared case-insensitively. Any other value connects nothing but still returns
        /// true, because lRet is still 0 from the previous step.
        /// </summary>
        public virtual bool Initialize(string strServerPath = "", string strConnectionMode = "")
        {
            long lRet = 0;
            // strConnectionMode (Local/ClientServer/Automatic)

            try
            {
                // set local Server's Date Format
                byte[] pucFormat = new ASCIIEncoding().GetBytes("DD/MM/YYYY");
                // The date format is engine-wide. GetFieldValue parses date text with
                // Convert.ToDateTime and PutFieldValue passes date strings, so both depend on this
                // format.
                lRet = AdsSetDateFormat(pucFormat);

                if (lRet != 0)
                {
                    ObdalinObject64.Log.SetDBInformation(strServerPath, "", "", "", "", "", "", strConnectionMode);
                    ObdalinObject64.Log.Error = ConvertADSErrNumToString(lRet);
                    return false;
                }

                // set Local Server's Epoch
                lRet = AdsSetEpoch(2000);
                if (lRet != 0)
                {
                    ObdalinObject64.Log.SetDBInformation(strServerPath, "", "", "", "", "", "", strConnectionMode);
                    ObdalinObject64.Log.Error = ConvertADSErrNumToString(lRet);
                    return false;
                }
                
                // Deleted records are hidden engine-wide from the start; the ShowDeleted property
                // reads and changes this setting later.
                lRet = AdsShowDeleted( 0); 
                if (lRet != 0)
                {
                    ObdalinObject64.Log.SetDBInformation(strServerPath, "", "", "", "", "", "", strConnectionMode);
                    ObdalinObject64.Log.Error = ConvertADSErrNumToString(lRet);
                    return false;
                }
                
                lRet = AdsCacheOpenCursors(0); 
                if (lRet != 0)
                {
                    ObdalinObject64.Log.SetDBInformation(strServerPath, "", "", "", "", "", "", strConnectionMode);
                    ObdalinObject64.Log.Error = ConvertADSErrNumToString(lRet);
                    return false;
                }

                // --------------------------------------------------
                // Convert Path to UNC Server:\
                // --------------------------------------------------
                if (string.IsNullOrEmpty(strServerPath))
                    strServerPath = new DirectoryInfo(Environment.GetEnvironmentVariable("windir", EnvironmentVariableTarget.Machine)).Root.Name;
                
                // --------------------------------------------------
                // define Connection Mode
                // --------------------------------------------------
                if (string.IsNullOrEmpty(strConnectionMode))
                    strConnectionMode = "AUTOMATIC";

                // An empty path becomes the root of the drive holding the Windows folder (for
                // example "C:\" when Windows is under C:\Windows), and an empty mode becomes
                // AUTOMATIC.
                switch (strConnectionMode.ToUpper())
                {
                    case "LOCAL":
                        lRet = AdsConnect26(strServerPath, ADS_LOCAL_SERVER, out HandleLocalConnection); 
                        break;
                    // CLIENTSERVER asks only for the remote server; unlike AUTOMATIC, it has no
                    // local fallback here.
                    case "CLIENTSERVER":
                        lRet = AdsConnect26(strServerPath, ADS_REMOTE_SERVER, out HandleLocalConnection); 
                        break;
                    case "AUTOMATIC":
                        // AUTOMATIC tries the remote server first and then a local connection when
                        // that returns non-zero; the second result decides whether Initialize
                        // succeeds.
                        lRet = AdsConnect26(strServerPath, ADS_REMOTE_SERVER, out HandleLocalConnection); 
                        if (lRet != 0)
                        {
                            ObdalinObject64.Log.SetDBInformation(strServerPath, "", "", "", "", "", "", strConnectionMode);
                            lRet = AdsConnect26(strServerPath, ADS_LOCAL_SERVER, out HandleLocalConnection); 
                        }
                        break;
                }

                // Create Collections
                colAdsTable = new List<AdsPropertyClass>();
                // The collections are created before the connection result is checked, so they
                // exist even when Initialize returns false.
                colAdsQuery = new List<QueryClass>();

                if (lRet != 0)
                {
                    ObdalinObject64.Log.SetDBInformation(strServerPath, "", "", "", "", "", "", strConnectionMode);
                    ObdalinObject64.Log.Error = ConvertADSErrNumToString(lRet);
                    return false;
                }
                
                return true;
            }
            catch
            {
                // An exception is logged with the last engine code, which can be 0 when the
                // exception did not come from an engine call.
                ObdalinObject64.Log.SetDBInformation(strServerPath, "", "", "", "", "", "", strConnectionMode);
                ObdalinObject64.Log.Error = ConvertADSErrNumToString(lRet);
                return false;
            }
        }

        /// <summary>
        /// Opens a DBF by path under AliasName, together with the indexes of a .CDX of the same
        /// name when that file exists. SHARED and READWRITE both give shared access, and EXCLUSIVE
        /// and READONLY their own modes. Any other mode returns false without logging.
        /// </summary>
        public virtual bool OpenFileExternal(string AliasName, string FileName, string WhichMode, bool bReturnOrder = false, bool bTryToFixCorruptedTable = false, bool openIndexFile = true)
        {
            int sOpenMode;
            switch (WhichMode.ToUpper())
            {
                case "SHARED":
                case "READWRITE":
                    sOpenMode = READWRITE;
                    break;
                case "EXCLUSIVE":
                    sOpenMode = EXCLUSIVE;
                    break;
                case "READONLY":
                    sOpenMode = READONLY;
                    break;
                default:
                    return false;
            }

            if (!File.Exists(FileName))
            {
                ObdalinObject64.Log.SetDBInformation("", "", "", "", "", FileName, AliasName, WhichMode);
                ObdalinObject64.Log.Error = string.Format("Cannot open external file.  Error:{0} ({1})", "File doesn't exist", System.Security.Principal.WindowsIdentity.GetCurrent().Name);
                return false;
            }

            // The index path is the uppercased file path with ".DBF" replaced, for example
            // "d:\data\acf.dbf" gives "D:\DATA\ACF.CDX". A name without ".DBF" stays the
            // uppercased file path.
            var strFileIndex = FileName.ToUpper().Replace(".DBF", ".CDX");

            // OpenFile returns 0 on failure and a non-zero order number on success. The dossier
            // connection is not forced here.
            long Result = OpenFile(FileName, strFileIndex, AliasName, sOpenMode, false, bReturnOrder, bTryToFixCorruptedTable);
            if (Result.Equals(0))
            {
                ObdalinObject64.Log.SetDBInformation("", "", "", "", "", FileName, AliasName, WhichMode);
                ObdalinObject64.Log.Error = string.Format("Cannot open external file.  Error ADS:{0} - {1}/{2}", Result, GetError(),System.Security.Principal.WindowsIdentity.GetCurrent().Name);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Opens one table and registers it in colAdsTable, returning 0 on failure. The aliases
        /// USERS, LICENSES, SQL and ACTTOT use HandleStartUserInClientServerConnection when it is
        /// set, else the local connection. Other aliases use the dossier connection, which is
        /// opened at the first such call from the Connection section of the settings file. Success
        /// returns 1, or with bReturnOrder the Order of the new entry; OpenFileParam relies on 1
        /// meaning success.
        /// </summary>
        private unsafe int OpenFile(string filename, string indexname, string alias, int openmode, bool ForceDossierConnection = false, bool bReturnOrder = false, bool bTryToFixCorruptedTable = false)
        {
            IntPtr pConnection = IntPtr.Zero;
            IntPtr TableHandle = IntPtr.Zero;
            // Array capacity given to AdsGetAllIndexes; the engine overwrites it with the number
            // of indexes it found.
            var NumberIndex = 15;
            int lRet = 0;
            var NumberCachedRecord = 1;
            int sFileMode = 1;

            // For example, openmode READONLY (1) gives ADS_READONLY (2). FileOpen passes 0, which
            // is READWRITE, so its tables open shared.
            var ulOptions = (openmode == READONLY ? ADS_READONLY : ((openmode == EXCLUSIVE) ? ADS_EXCLUSIVE : ADS_SHARED)); // AdsConnect26 Option
            int* psIndex = &NumberIndex;
            string strStartUserModeSession = string.Empty;
            string strClientServerMode = string.Empty;

            // -------------------------------------
            // define Connection
            // -------------------------------------

            //- System Alias
            if (alias.ToUpper().Equals("USERS") || alias.ToUpper().Equals("LICENSES") || alias.ToUpper().Equals("SQL") || alias.ToUpper().Equals("ACTTOT"))
            {
                //- connect in local
                if (HandleStartUserInClientServerConnection != IntPtr.Zero)
                    pConnection = HandleStartUserInClientServerConnection;
                else
                    pConnection = HandleLocalConnection;
                //- save local user connection
                if (alias.ToUpper().Equals("USERS")) HandleConnexionUser = pConnection;

            }
            //- detect this file is in dossier folder
            else
            {
                // The dossier connection is opened only here, and only when CurrentSocParam has a
                // path and no connection exists yet. Once it exists this block is skipped, and the
                // fallback further down assigns the dossier handle to the open.
                if (!string.IsNullOrEmpty(CurrentSocParam.PathName))
                {
                    // -------------------------------------
                    // connect to Dossier folder on demand
                    // -------------------------------------
                    if (HandleDossierConnection == IntPtr.Zero)
                    {
                        // -------------------------------------
                        // define Connection Mode
                        // -------------------------------------
                        strStartUserModeSession = CurrentIniFile.ReadValue("Connection", "Mode").ToUpper();
                        //- Precache records 
                        if (!string.IsNullOrEmpty(CurrentIniFile.ReadValue("Connection", "CachedRecord"))) // not necessary in client server connectio
                            NumberCachedRecord = Convert.ToInt32(CurrentIniFile.ReadValue("Connection", "CachedRecord"));
                        //- detect if we accept the connection in local
                        strClientServerMode = CurrentIniFile.ReadValue("Connection", "AskLocal");

                        // -------------------------------------
                        // define Mode Working
                        // -------------------------------------
                        switch (strStartUserModeSession)
                        {
                            // Mode from the settings file: CLIENTSERVER is remote only, AUTOMATIC
                            // passes local|remote (3) and INTERNET the AIS type. Anything else,
                            // including an empty value, means local.
                            case "CLIENTSERVER":
                                sFileMode = ADS_REMOTE_SERVER;
                                break;
                            case "AUTOMATIC":
                                sFileMode = ADS_LOCAL_SERVER | ADS_REMOTE_SERVER;
                                break;
                            case "INTERNET":
                                sFileMode = ADS_AIS_SERVER;
                                break;
                            default:
                                sFileMode = ADS_LOCAL_SERVER;
                                break;
                        }

                        // -------------------------------------
                        // if connection's mode is CLIENTSERVER and problem of connection, test in local mode
                        // -------------------------------------
                        if (HandleDossierConnection == IntPtr.Zero)
                        {
                            lRet = AdsConnect26(CurrentSocParam.PathName, sFileMode, out HandleDossierConnection);

                            // Only the remote-only mode falls back to local, and only when
                            // AskLocal reads YES in any letter case; AUTOMATIC already includes
                            // local.
                            if (HandleDossierConnection == IntPtr.Zero && sFileMode == ADS_REMOTE_SERVER && !string.IsNullOrEmpty(strClientServerMode) && strClientServerMode.ToUpper() == "YES")
                            {
                                sFileMode = ADS_LOCAL_SERVER;
                                lRet = AdsConnect26(CurrentSocParam.PathName, sFileMode, out HandleDossierConnection);
                            }

                            // A failed connection ends the open before any table is touched, and
                            // LastErrorMessage receives the text and code for the caller.
                            if (HandleDossierConnection == IntPtr.Zero)
                            {
                                ObdalinObject64.Log.SetDBInformation("", "", "", "", "", CurrentSocParam.PathName, "", strStartUserModeSession);
                                LastErrorMessage = $"{ConvertADSErrNumToString(lRet)} (Code: {lRet})";
                                ObdalinObject64.Log.Error = string.Format("Cannot connect to folder.  Error ads:{0} - {1}/{2}", lRet, GetError(), System.Security.Principal.WindowsIdentity.GetCurrent().Name);
                                return 0;
                            }
                        }

                        //- Use dossier connection if in dossier work 
                        if (new FileInfo(filename).Directory.Equals(CurrentSocParam.PathName) | ForceDossierConnection)
                            pConnection = HandleDossierConnection;
                    }
                }
            }

            // what happen if HandleDossierConnection is not set ? use HandleLocalConnection : .xtd SetValueOption("Local_Level", "Remote_Level")
            if (pConnection == IntPtr.Zero)
            {
                // A forced dossier open has no fallback. Without forcing, a table outside the
                // system aliases ends up on HandleDossierConnection, which is still zero when
                // CurrentSocParam.PathName is empty.
                if (ForceDossierConnection)
                {
                    LastErrorMessage = "Cant force dossier connection";
                    return 0;
                }
                else
                {
                    pConnection = HandleDossierConnection;
                }
            }

            //---------------------------
            //- Arrêt dans les exports en parametres
            if (!alias.Equals("USERS") && !alias.EndsWith("PARAM"))
            { 
                // USERS and any alias ending in PARAM skip the exclusive-use check. After it,
                // CloseAlias(alias) closes whatever table is already open under this alias, so
                // reopening an alias replaces the earlier table instead of adding a second handle.
                if (Tools.IsFileOpenInExclusive(filename))
                {
                    LastErrorMessage = "File early opend in exclusive mode";
                    return 0;
                }
            }
            //---------------------------

            CloseAlias(alias);

                //- Debug -> Declenche un erreur si le fichier n'existe pas ou s’il est en exclusif
                ObdalinObject64.Log.Info($"Filename=\"{filename}\"");

                // -------------------------------------
                // Open the table
                // -------------------------------------
                lRet = AdsOpenTable(pConnection, filename, alias, ADS_CDX, ADS_ANSI, ADS_COMPATIBLE_LOCKING, ADS_IGNORERIGHTS, ulOptions, out TableHandle); 
                // Both open attempts use the CDX table type, ANSI characters, compatible locking
                // and ignored rights. The earlier table under this alias has already been closed,
                // so a failed open leaves the alias closed.
                if (!lRet.Equals(0))
                {
                    // Only error 7016 triggers TryToFixCorruptedTable and one reopen. Any other
                    // error, or a failed reopen, is logged and the open fails with 0.
                    if (bTryToFixCorruptedTable && lRet.Equals(7016))
                    {
                        TryToFixCorruptedTable(filename);
                        lRet = AdsOpenTable(pConnection, filename, alias, ADS_CDX, ADS_ANSI, ADS_COMPATIBLE_LOCKING, ADS_IGNORERIGHTS, ulOptions, out TableHandle);
                        if (!lRet.Equals(0))
                        { 
                            ObdalinObject64.Log.SetDBInformation("", "", "", "", "", filename, "", "");
                            ObdalinObject64.Log.Error = ConvertADSErrNumToString(lRet);
                        }
                    }
                    else
                    {
                        ObdalinObject64.Log.SetDBInformation("", "", "", "", "", filename, "", "");
                        ObdalinObject64.Log.Error = ConvertADSErrNumToString(lRet);
                    }
                    if (!lRet.Equals(0)) return 0;
                }

                int lOrder = 1;
                // Order is one more than the Order of the last entry in the collection, or 1 when
                // the collection is empty. For example, entries ordered 1, 2, 5 give 6.
                // CreateNewTable adds entries with Order 0, so a table opened right after one gets
                // 1.
                AdsPropertyClass dbtable = new AdsPropertyClass();
                dbtable.ActiveIndexHandle = IntPtr.Zero;

                // return order number
                dbtable.Order = colAdsTable.Count > 0 ? colAdsTable.ElementAt(colAdsTable.Count - 1).Order + 1 : 1;

                IntPtr NumberRecord = IntPtr.Zero;

                // The record count is only checked for an error; a failure is logged but does not
                // stop the open.
                lRet = AdsGetRecordCount(TableHandle, ADS_IGNOREFILTERS, out NumberRecord);
                if (lRet != 0)
                {
                    ObdalinObject64.Log.SetDBInformation("", "", "", "", "", filename, "", "");
                    ObdalinObject64.Log.Error = ConvertADSErrNumToString(lRet);
                }

                // When indexname is empty, ActiveIndexHandle keeps the zero set above. When the
                // index file does not exist, element 0 of this fresh array is zero. Either way,
                // moves on this table then use the table handle.
                IntPtr[] pIndexHandle = new IntPtr[NumberIndex];
                if (!string.IsNullOrEmpty(indexname))
                {
                    // --------------------------------------------------
                    // test if the file index is the folder
                    // --------------------------------------------------
                    if (File.Exists(indexname))
                    {
                        // Get index and put in the property
                        lRet = AdsGetAllIndexes(TableHandle, pIndexHandle, psIndex); 
                        // An existing CDX reporting no indexes is treated as corrupted: the table
                        // is closed and the open fails without adding an entry to the collection.
                        if (NumberIndex.Equals(0))
                        {
                            ObdalinObject64.Log.SetDBInformation("", "", "", "", "", filename, "", "");
                            ObdalinObject64.Log.Error = string.Format("Indexes corrupted: \"{0}\" {1}", indexname, System.Security.Principal.WindowsIdentity.GetCurrent().Name);
                            LastErrorMessage = "Indexes corrupted";
                            AdsCloseTable(TableHandle);

                            return 0;
                        }
                    }
                    // The first index returned becomes the table's default order, which
                    // ActivateAlias later restores through GetLastIndexHandleInCollection.
                    dbtable.ActiveIndexHandle = pIndexHandle[0];   // set cursor to the first index
                }

                dbtable.Alias = alias;
                dbtable.Base = filename;
                dbtable.Handle = TableHandle;
                colAdsTable.Add(dbtable);

                // With bReturnOrder, the Order of the last entry holding this handle is returned,
                // which is the entry just added.
                if (bReturnOrder)
                {
                    var _dbtables = colAdsTable.Where(hh => hh.Handle.Equals(TableHandle));
                    foreach (AdsPropertyClass dbitem in _dbtables) lOrder = dbitem.Order;
                }

                // -------------------------------------
                // return Order number
                // -------------------------------------
                if (TableHandle != IntPtr.Zero)
                {
                    // Tags the handle with 2 (ADS_CDX, which equals ADS_TABLE). CloseAlias and
                    // ActivateAlias read this tag to treat the handle as a table rather than a SQL
                    // cursor.
                    lRet = AdsSetHandleLong(TableHandle, ADS_CDX);
                }

                return lOrder;
        }

        /// <summary>
        /// Removes any "-suffix" from the alias and, when a dossier connection exists, appends the
        /// dossier handle in decimal. For example, "ACT-17" with dossier handle 4096 gives
        /// "ACT-4096", and with no dossier connection it gives "ACT". "USERS" is returned
        /// unchanged.
        /// </summary>
        protected string GetAlias(string Alias)
        {
            if (Alias.Equals("USERS")) return Alias;
            if (Alias.IndexOf('-') > -1) Alias = Alias.Substring(0, Alias.IndexOf('-'));
            if (HandleDossierConnection.Equals(IntPtr.Zero)) return Alias;

            return Alias + "-" + Convert.ToString((long)HandleDossierConnection);
        }

        /// <summary>
        /// Closes a table or SQL cursor, named by alias or by the decimal text of a handle, and
        /// drops its entry from colAdsTable; an unknown alias does nothing. A handle tagged 2 is
        /// closed as a table. Any other tag is treated as a cursor: its statement handle is
        /// fetched, the cursor is closed, and then the statement is closed too.
        /// </summary>
        public virtual void CloseAlias(string Alias)
        {
            var lRet = 0;
            IntPtr HandleStatement = IntPtr.Zero;
            // use Alias name, or the handle that a purely numeric alias is (see ActivateAlias)
            var hHandle = Tools.IsNumeric(Alias) ? Tools.ConvertStringToIntPtr(Alias) : GetTableHandleFromAlias(Alias);
            if (hHandle == IntPtr.Zero) return;
            IntPtr pulVal = IntPtr.Zero;
            lRet = AdsGetHandleLong(hHandle, out pulVal);
            if (pulVal.ToInt32() == ADS_TABLE)
            {
                lRet = AdsCloseTable(hHandle);
            }
            else
            {
                AdsGetSQLStatementHandle(hHandle, out HandleStatement);
                AdsCloseTable(hHandle);
                if (!(HandleStatement == IntPtr.Zero)) { CloseSqlStatement(HandleStatement); }
            }

            // delete from Collection
            if (lRet.Equals(0))
            {
                // Only a zero result removes an entry. The last entry holding this handle is the
                // one removed, and when none matches, Remove(null) changes nothing.
                AdsPropertyClass pRemoveTable = null;
                var _dbtables = colAdsTable.Where(hh => hh.Handle.Equals(hHandle));
                foreach (AdsPropertyClass dbitem in _dbtables) pRemoveTable = dbitem;

                // then remove
                colAdsTable.Remove(pRemoveTable);
            }
        }

        /// <summary>
        /// Closes a handle without touching colAdsTable. Exceptions from the call are swallowed and
        /// a non-zero result is logged. FilesOpenAll relies on this and clears the collection
        /// itself afterwards.
        /// </summary>
        public virtual void CloseAlias(IntPtr hHandle)
        {
            int lRet = 0;

            try
            {
                lRet = AdsCloseTable(hHandle);
            }
            catch
            {
            }

            if (lRet != 0)
            {
                ObdalinObject64.Log.Error = ConvertADSErrNumToString(lRet);
            }
        }

        /// <summary>
        /// Builds "Error (code) : text" from the engine's message for the code; for code 5005 the
        /// result starts with "Error (5005) : ". The 1000-byte buffer is cut to the length the
        /// engine writes back. An exception is logged and leaves the result empty.
        /// </summary>
        public virtual unsafe string ConvertADSErrNumToString(long AdsErrorNum)
        {
            int lRet = 0;
            int MAX_MESSAGE_LENGTH = 1000; // message size
            byte[] pBuffAdsError = new byte[MAX_MESSAGE_LENGTH];
            int* psLen = &MAX_MESSAGE_LENGTH;
            string szTmpMsg = "";

            try
            {
                // Convert.ToInt32 throws for a code outside the int range, and that exception
                // lands in the catch below.
                lRet = AdsGetErrorString(Convert.ToInt32(AdsErrorNum), pBuffAdsError, psLen); 
                szTmpMsg = $"Error ({AdsErrorNum}) : {new System.Text.ASCIIEncoding().GetString(pBuffAdsError).Substring(0, *psLen)}";

            }
            catch (Exception)
            {
                ObdalinObject64.Log.Error = string.Format("Error when getting error message {0}", AdsErrorNum);
            }

            return szTmpMsg;
        }

        /// <summary>
        /// Opens USERS.DBF from the user data folder in shared mode and checks that it is readable
        /// by locating the SYSTEM user with a key taken from the install serial. It returns false
        /// when the file is missing or cannot be opened, or when SYSTEM cannot be found. It also
        /// returns false when SYSTEM is found only with the alternative key tried at the end.
        /// </summary>
        public virtual bool OpenUserFile(bool IsExclusive)
        {

            string DatabaseKey = "";

            // --------------------------------------------------
            // Open USERS Table and SetIndex to "NAME"
            // --------------------------------------------------
            string sFile = CurrentIniFile.UserDbfPath + "USERS.DBF";

            if (!File.Exists(sFile)) return false;
            if (!OpenFileExternal("USERS", sFile, "SHARED", false, false))  return false;

            try
            {
                #region anciens codes
                // --------------------------------------------------
                // Tester le User si il est chiffré
                // d'abord avec la version chiffrée
                // --------------------------------------------------
                string EncryptedPassword = CurrentIniFile.ReadValue("Install", "Serial").Substring(1, 7);

                // EncryptedPassword is the seven characters starting at index 1 of the serial; a
                // serial shorter than eight characters makes Substring throw, and the catch turns
                // that into false. SetPassword acts on the current table, which is why
                // ActivateAlias comes first.
                ActivateAlias("USERS");
                SetPassword(EncryptedPassword);
                if (!Locate("NAME='SYSTEM'", true))
                {
                    LastErrorMessage = $"The user file ({sFile}) is unreadable or corresponds to another Obdalin software !";
                    ObdalinObject64.Log.Error = $"The user file ({sFile}) is unreadable or corresponds to another Obdalin software ! {System.Security.Principal.WindowsIdentity.GetCurrent().Name}";

                    return false;
                }

                // The file is opened a second time under the same alias. OpenFile closes the first
                // handle before reopening, so the key is set again below on the new handle.
                if (!OpenFileExternal("USERS", sFile, "SHARED", false, false))
                {
                    ObdalinObject64.Log.Error = "Impossible to open the user file ";
                    return false;
                }
                ActivateAlias("USERS");

                #endregion
                // The key has seven characters, so EncryptedPassword.Length - 7 is 0 and
                // DatabaseKey is the whole trimmed key. For example, " ABCDEF" becomes "ABCDEF".
                DatabaseKey = EncryptedPassword.Trim().Substring(EncryptedPassword.Length - 7);
                SetPassword(DatabaseKey);

                // test if dataset readable in clear
                if (!Locate("NAME='SYSTEM'", true))
                {
                    // When the serial-derived key cannot find SYSTEM, another key is tried.
                    // Finding SYSTEM with that key makes the method return false, while not
                    // finding it still reaches the true below.
                    SetPassword("<USERS_TABLE_KEY>");

                    // test if dataset readable in clear
                    if (Locate("NAME='SYSTEM'", true))
                        return false; //if we open CLEAR, we don't want

                }

                return true;
            }
            catch
            {
                //if error, exit
                return false;
            }
        }

        /// <summary>
        /// Makes an alias current. A non-numeric alias is looked up in colAdsTable, and a numeric
        /// one is taken as a handle; SQL cursors returned by ExecuteSQL are addressed this way. An
        /// empty or unknown alias leaves the selection unchanged.
        /// </summary>
        public virtual void ActivateAlias(string alias)
        {
            int lRet = 0;           // because it the return number from AdsGetHandle
            IntPtr pvHandle = IntPtr.Zero;
            IntPtr pulVal = IntPtr.Zero;


            if (string.IsNullOrEmpty(alias)) return;
            if (!Tools.IsNumeric(alias))
                pvHandle = GetTableHandleFromAlias(alias.Trim());
            else
                pvHandle = Tools.ConvertStringToIntPtr(alias.Trim());

            if (pvHandle != IntPtr.Zero)
            {
                CurrentSelectedFileHandle = pvHandle;
                CurrentSelectedFileAlias = alias.Trim();

                // The index is cleared first, so a lookup that finds nothing leaves moves on the
                // table handle.
                CurrentSelectedIndexHandle = IntPtr.Zero;

                lRet = AdsGetHandleLong(pvHandle, out pulVal);
                // A handle tagged 2 takes its index from its collection entry, and anything else,
                // such as a SQL cursor, takes the first index the engine lists for it.
                if (pulVal.ToInt32() == ADS_TABLE) // table opened by OpenFile
                {
                    CurrentSelectedIndexHandle = GetLastIndexHandleInCollection(alias);
                }
                else
                {
                    CurrentSelectedIndexHandle = CursorIndexHandle(pvHandle);
                }
            }
        }

        /// <summary>
        /// Returns the first index handle of a table or cursor. The array holds five handles, and
        /// the engine is told that size.
        /// </summary>
        private unsafe IntPtr CursorIndexHandle(IntPtr tablehandle)
        {
            int lRet = 0;
            int usIndexCount = 5;
            int* pusIndexCount = &usIndexCount;
            IntPtr[] aIndexHandles = new IntPtr[usIndexCount];
            lRet = AdsGetAllIndexes(tablehandle, aIndexHandles, pusIndexCount);

            if (lRet != 0)
            {
                ObdalinObject64.Log.Error = ConvertADSErrNumToString(lRet);
            }

            // Element 0 stays zero when the engine lists no index; LoadPathCursor tests for that.
            return aIndexHandles[0];
        }

        /// <summary>
        /// Returns ActiveIndexHandle of the first entry whose alias equals the trimmed name, or
        /// zero when there is none.
        /// </summary>
        protected IntPtr GetLastIndexHandleInCollection(string aliasname)
        {
            var _dbtables = colAdsTable.Where(x => x.Alias == aliasname.Trim());
            foreach (AdsPropertyClass dbitem in _dbtables)
                return dbitem.ActiveIndexHandle;
            return IntPtr.Zero;
        }

        /// <summary>
        /// Returns the handle of the first entry whose alias equals the name without trailing
        /// spaces, or zero when the alias is not open. Matching is case-sensitive: "ACF  " finds
        /// "ACF", but "acf" does not.
        /// </summary>
        public IntPtr GetTableHandleFromAlias(string AliasName)
        {
            AliasName = AliasName.TrimEnd();

            var _dbtables = colAdsTable.Where(h => h.Alias.Equals(AliasName));
            foreach (AdsPropertyClass dbitem in _dbtables)
                return dbitem.Handle;
            return IntPtr.Zero;
        }

        /// <summary>
        /// Asks the engine how many tables are open and returns 99 when the call fails or reports
        /// none; callers size their handle arrays from this.
        /// </summary>
        private unsafe int GetNumberOfOpenTables()
        {
            int iOpenCount = 99;       // preset for all open tables
            int* psOpenCount = &iOpenCount;  // pointer to CountOpen

            int lRet = AdsGetNumOpenTables(psOpenCount); // get open count
            if (lRet != 0 || *psOpenCount == 0)
            {
                *psOpenCount = 99;       // preset for all open tables
            }
            return iOpenCount;
        }

        /// <summary>
        /// Returns true when encryption was enabled on the current table handle, so the Locate
        /// calls that follow can read records that need the key.
        /// </summary>
        private bool SetPassword(string Key)
        {
            int lRet = 0;

            // It is not really necessary to enable encryption if 
            // the table offers no encrypted contents.
            // However, to enable the individual record access with AdsExtractRecord(), 
            // encryption must be enabled. As of WinWBL v1.1, WinWBL includes a 
            // method TableEncrypted() which checks if the opened table is encrypted. 
            // Therefore enabling encryption in general is no limitation at all.
            // Furthermore, including encrypted tables which do not require encryption 
            // (because of limi-tations of the table to character data fields) in places
            // where encrypted tables may occur no performance decrease has to be expected.
            // If you are absolutely sure that a file is not encrypted, you may want to skip 
            // encryption enabling.
            lRet = AdsEnableEncryption(CurrentSelectedFileHandle, Key);
            if (lRet != 0)
            {
                ObdalinObject64.Log.Error = "Error when setting password";
            }

            return (lRet == 0);
        }

        /// <summary>
        /// Searches the current table with an engine expression. FromBegin starts a forward locate
        /// with Filter; otherwise Filter is ignored and the previous locate continues. Returns
        /// whether the engine reported a record found.
        /// </summary>
        public virtual bool Locate(string Filter, bool FromBegin)
        {
            int lRet = 0;
            IntPtr Found = IntPtr.Zero;

            if (FromBegin)
            {
                lRet = AdsLocate(CurrentSelectedFileHandle, Filter, 1, out Found); 
            }
            else
            {
                lRet = AdsContinue(CurrentSelectedFileHandle, out Found); 
            }

            if (lRet != 0)
            {
                ObdalinObject64.Log.Error = ConvertADSErrNumToString(lRet);
            }

            return Found != IntPtr.Zero;
        }

        /// <summary>
        /// A non-numeric name counts as an alias while colAdsTable holds an entry for it.
        /// </summary>
        public virtual bool IsAlias(string AliasName)
        {
            // A purely numeric alias is a cursor handle, as ActivateAlias takes it, and stays an
            // alias while the engine still knows the handle.
            IntPtr pulVal;
            if (Tools.IsNumeric(AliasName)) return AdsGetHandleLong(Tools.ConvertStringToIntPtr(AliasName), out pulVal).Equals(0);
            //return false if no found
            return GetTableHandleFromAlias(AliasName).Equals(IntPtr.Zero) ? false : true;
        }

        /// <summary>
        /// Goes to the first record in index order when an index is selected, and in table order
        /// otherwise.
        /// </summary>
        public virtual void MoveTop()
        {
            int lRet = AdsGotoTop(CurrentSelectedIndexHandle.Equals(IntPtr.Zero) ? CurrentSelectedFileHandle : CurrentSelectedIndexHandle);
            if (lRet != 0)
            {
                ObdalinObject64.Log.Error = ConvertADSErrNumToString(lRet);
            }
        }

        /// <summary>
        /// A zero handle means the current table handle, not its index.
        /// </summary>
        public virtual void MoveTop(IntPtr hTable)
        {
            int lRet = AdsGotoTop(hTable.Equals(IntPtr.Zero) ? CurrentSelectedFileHandle : hTable);
            if (lRet != 0)
            {
                ObdalinObject64.Log.Error = ConvertADSErrNumToString(lRet);
            }
        }

        /// <summary>
        /// Engine-wide switch for showing deleted records. The getter returns the flag as an int
        /// and the setter passes the value to AdsShowDeleted; Initialize starts it at 0.
        /// </summary>
        public virtual int ShowDeleted
        {
            get
            {
                IntPtr pbUseDeleted = IntPtr.Zero;

                int lRet = AdsGetDeleted(out pbUseDeleted);
                if (lRet != 0)
                {
                    ObdalinObject64.Log.Error = ConvertADSErrNumToString(lRet);
                }

                return pbUseDeleted.ToInt32();
            }
            set
            {
                int lRet = AdsShowDeleted(value);
                if (lRet != 0)
                {
                    ObdalinObject64.Log.Error = ConvertADSErrNumToString(lRet);
                }
            }
        }

        /// <summary>
        /// Tests the current table handle, whichever handle the moves went through.
        /// </summary>
        public virtual bool SelectionBof()
        {
            return SelectionBof(CurrentSelectedFileHandle);
        }

        /// <summary>
        /// True when the engine reports the beginning of file for this handle; a failed call is
        /// logged.
        /// </summary>
        public virtual bool SelectionBof(IntPtr hHandle)
        {
            int lRet = 0;
            IntPtr pbBof = IntPtr.Zero;

            lRet = AdsAtBOF(hHandle, out pbBof);
            if (lRet != 0)
            {
                ObdalinObject64.Log.Error = ConvertADSErrNumToString(lRet);
            }

            return !(pbBof.Equals(IntPtr.Zero));
        }

        public virtual bool SelectionEof()
        {
            return SelectionEof(CurrentSelectedFileHandle);
        }

        /// <summary>
        /// True when the engine reports end of file for this handle; a failed call is logged.
        /// </summary>
        public virtual bool SelectionEof(IntPtr hTable)
        {
            int lRet = 0;
            IntPtr pbEOF = IntPtr.Zero;
            lRet = AdsAtEOF(hTable, out pbEOF);
            if (lRet != 0)
            {
                ObdalinObject64.Log.Error = ConvertADSErrNumToString(lRet);
            }

            return !(pbEOF == IntPtr.Zero);
        }

        /// <summary>
        /// Skips one record forward on the current index, or on the table when no index is
        /// selected; SelectionEof then tells whether the end was passed.
        /// </summary>
        public virtual void MoveNext()
        {
            int lRet = AdsSkip(CurrentSelectedIndexHandle.Equals(IntPtr.Zero) ? CurrentSelectedFileHandle : CurrentSelectedIndexHandle, 1);
            if (lRet != 0)
            {
                ObdalinObject64.Log.Error = ConvertADSErrNumToString(lRet);
            }
        }

        /// <summary>
        /// Skips one record forward on exactly the handle given, with no fallback to the current
        /// table.
        /// </summary>
        public virtual void MoveNext(IntPtr hTable)
        {
            int lRet = AdsSkip(hTable, 1);
            if (lRet != 0)
            {
                ObdalinObject64.Log.Error = ConvertADSErrNumToString(lRet);
            }
        }

        /// <summary>
        /// Skips nPos records relative to the current position, with negative values going back. It
        /// does not go to an absolute record number; MoveAbsolute does that.
        /// </summary>
        public virtual void AdsSkipToPos(IntPtr hTable, int nPos)
        {
            int lRet = AdsSkip(hTable, nPos);
            if (lRet != 0)
            {
                ObdalinObject64.Log.Error = ConvertADSErrNumToString(lRet);
            }
        }

        /// <summary>
        /// Skips one record back on the current index, or on the table when no index is selected;
        /// SelectionBof tells whether the start was passed.
        /// </summary>
        public virtual void MovePrevious()
        {
            int lRet = AdsSkip(CurrentSelectedIndexHandle.Equals(IntPtr.Zero) ? CurrentSelectedFileHandle : CurrentSelectedIndexHandle, -1);
            if (lRet != 0)
            {
                ObdalinObject64.Log.Error = ConvertADSErrNumToString(lRet);
            }
        }

        /// <summary>
        /// Reads a field through GetFieldValue and parses its text as double. Null, dates, logical
        /// values and strings that do not parse all give 0, because the exception is swallowed. For
        /// example, a numeric field holding 12.5 round-trips through its current-culture text to
        /// 12.5.
        /// </summary>
        public double GetDoubleValue(string fieldname)
        {
            // /written to optimise sam in GetFieldValue
            double dRet = 0;
            try
            {
                dRet = Convert.ToDouble(GetFieldValue(fieldname).ToString());
            }
            catch
            {
            }
            return dRet;
        }

        /// <summary>
        /// Accepts "ALIAS-&gt;FIELD" or a plain field name of the current table.
        /// </summary>
        public virtual object GetFieldValue(string fieldname)
        {
            // written to optimise sam in GetFieldValue
            IntPtr HandleTable = ExtractFieldNameAndAlias(ref fieldname);
            return GetFieldValue(HandleTable, fieldname);
        }

        /// <summary>
        /// Reads a field of the current record and returns bool, double, DateTime or string by its
        /// engine type. Memo, binary, image, varchar and compact-date fields, unknown types and
        /// exceptions give null. A failed type query is logged, and the switch then runs on
        /// whatever type value came back.
        /// </summary>
        public virtual unsafe object GetFieldValue(IntPtr hTable, string fieldname, bool bConvertToDateTime = true)
        {
            // The alias buffer is 11 bytes, the value of ADS_INTEGER.
            int AliasLen = ADS_INTEGER;
            int* psAliasLen = &AliasLen;
            // A terminating NUL is appended to the name, and the byte array below is its ASCII
            // encoding including that NUL.
            fieldname += "\0";

            string AliasName = GetTableAliasFromHandle(hTable, psAliasLen).ToUpper().Trim();

            IntPtr phType = IntPtr.Zero;
            int lRet = 0;
            var ucField = fieldname.Length;
            Byte[] byteFldName = new Byte[fieldname.Length];
            byteFldName = new ASCIIEncoding().GetBytes(fieldname);

            // The type decides the branch below; numeric, double, integer and short fields all
            // come back as double.
            lRet = AdsGetFieldType(hTable, byteFldName, out phType);
            if (lRet != 0)
            {
                ObdalinObject64.Log.SetDBInformation("", "", "", "", "", BaseName(hTable), "", "", fieldname);
                ObdalinObject64.Log.Error = ConvertADSErrNumToString(lRet);
            }

            try
            {
                switch (phType.ToInt32())
                {
                    case ADS_LOGICAL:  //case 1
                        IntPtr valbool = IntPtr.Zero;
                        lRet = AdsGetLogical(hTable, byteFldName, out valbool);
                        if (lRet != 0)
                        {
                            ObdalinObject64.Log.SetDBInformation("", "", "", "", "", BaseName(hTable), "", "", fieldname);
                            ObdalinObject64.Log.Error = ConvertADSErrNumToString(lRet);
                        }
                        // True only when the engine's value is exactly 1.
                        return valbool.ToInt32().Equals(1);

                    case ADS_NUMERIC:  //case 2
                    case ADS_DOUBLE:    //case 10
                    case ADS_INTEGER:   //case 11
                    case ADS_SHORTINT:  //case 12
                        double pvValue = 0;
                        double* dblpvalue = &pvValue;
                        lRet = AdsGetDouble(hTable, byteFldName, dblpvalue);
                        if (lRet != 0)
                        {
                            ObdalinObject64.Log.SetDBInformation("", "", "", "", "", BaseName(hTable), "", "", fieldname);
                            ObdalinObject64.Log.Error = ConvertADSErrNumToString(lRet);
                        }

                        return *dblpvalue; // all Type is also same

                    case ADS_DATE: // case 3
                        // The date buffer is 11 bytes, the value of ADS_INTEGER: room for the ten
                        // characters of DD/MM/YYYY and a terminator. The length pointer starts at
                        // 11.
                        int VarLen = ADS_INTEGER;
                        var psbuffer = VarLen;
                        int* pusLen = &psbuffer;
                        var pchFormat = new IntPtr(VarLen);
                        var pucBuf = new Byte[VarLen];

                        lRet = AdsGetDate(hTable, byteFldName, pucBuf, pusLen);
                        if (lRet != 0)
                        {
                            ObdalinObject64.Log.SetDBInformation("", "", "", "", "", BaseName(hTable), "", "", fieldname);
                            ObdalinObject64.Log.Error = ConvertADSErrNumToString(lRet);
                        }

                        string strVal = dbfEncoding.GetString(pucBuf);

                        // The whole buffer is decoded and its last character dropped, so ten date
                        // characters followed by a terminator leave the ten characters.
                        if (strVal.Length > 0) strVal = strVal.Substring(0, strVal.Length - 1);

                        if (strVal.Length > 0)
                        {
                            try
                            {
                                // A date made only of spaces and slashes reduces to "//" and
                                // returns "". A real date returns a DateTime only when
                                // bConvertToDateTime is true; with false it also returns "". If
                                // parsing throws, the raw text below is returned.
                                if (strVal.ToString().Replace(" ", "") != "//")
                                {
                                    if (bConvertToDateTime)
                                    {
                                        return Convert.ToDateTime(strVal);
                                    }
                                }
                                return "";
                            }
                            catch
                            {
                            }
                        }
                        return strVal;

                    case ADS_STRING:  // case 4
                    case ADS_SQLSTRING: //case 23
                        IntPtr ppdwValue = IntPtr.Zero;
                        lRet = AdsGetFieldLength(hTable, byteFldName, out ppdwValue);

                        // init buffer with the field length, else error "out of memory" if we continue with wrong value
                        int plDim = ppdwValue.ToInt32() + 1;
                        byte[] pBuff = new byte[plDim];
                        int* plDimaddress = &plDim;

                        lRet = AdsGetString(hTable, byteFldName, pBuff, plDimaddress, ADS_NONE);
                        if (lRet != 0)
                        {
                            ObdalinObject64.Log.SetDBInformation("", "", "", "", "", BaseName(hTable), "", "", fieldname);
                            ObdalinObject64.Log.Error = ConvertADSErrNumToString(lRet);
                        }

                        // The buffer is field width + 1 bytes; decoding all of it and dropping the
                        // last character removes the terminator slot. For example, a 5-character
                        // field holding "AB" gives "AB" followed by three spaces, because ADS_NONE
                        // keeps the padding.
                        string retval = dbfEncoding.GetString(pBuff);

                        if (retval.Length > 0) retval = retval.Substring(0, retval.Length - 1);
                        if (string.IsNullOrEmpty(retval.Trim('\0'))) retval = "";   // empty string with \0 <> empty string

                        return retval;

                    // These types leave the switch, and the method returns null.
                    case ADS_MEMO:  //case 5
                    case ADS_BINARY:  //case 6
                    case ADS_IMAGE:  //case 7
                    case ADS_VARCHAR:   //case 8
                    case ADS_COMPACTDATE: //case 9  
                        break;
                }
            }
            catch (Exception ex)
            {
                ObdalinObject64.Log.SetDBInformation("", "", "", "", "", BaseName(hTable), "", "", fieldname);
                ObdalinObject64.Log.Error = string.Format("GetFieldValue(\"{0}\") ->{1}", fieldname, ex.Message);
            }

            return null;
        }

        /// <summary>
        /// Splits "ALIAS-&gt;FIELD": fieldname is rewritten to the part after the arrow, and the
        /// handle of the alias is returned, which is zero when that alias is not open. Without an
        /// arrow, fieldname is unchanged and the current table handle is returned. For example,
        /// "ACF-&gt;NUMBER" gives NUMBER and the ACF handle.
        /// </summary>
        public IntPtr ExtractFieldNameAndAlias(ref string fieldname)
        {
            var pPosition = fieldname.IndexOf("->");
            if (!pPosition.Equals(-1))
            {
                var FileHandle = fieldname.Substring(0, pPosition);
                fieldname = fieldname.Substring(pPosition + 2, fieldname.Length - pPosition - 2);
                return GetTableHandleFromAlias(FileHandle);
            }
            return CurrentSelectedFileHandle;
        }

        /// <summary>
        /// Walks the tables the engine reports open and passes each alias to CloseAlias, which
        /// closes it only when colAdsTable knows the alias or the alias is numeric. USERS is
        /// skipped, and PARAM too when DontCloseParam is true. The collection is then cleared, so
        /// entries for skipped tables are dropped while their handles stay open.
        /// </summary>
        public virtual unsafe void FileCloseAll(bool DontCloseParam = false)
        {
            // The array gets at least 99 slots, or one more than the open count when that count is
            // 99 or more; for example, 120 open tables give 121 slots.
            int iOpenCount = 99;       // preset for all open tables
            int iCount = GetNumberOfOpenTables();
            if (iOpenCount <= iCount)
            {
                iOpenCount = iCount + 1;
            }
            int* psOpenCount = &iOpenCount;  // pointer to CountOpen

            // get open handles
            int lRet;
            IntPtr[] pOpenHandles = new IntPtr[iOpenCount];
            IntPtr PtrSQLHandle = IntPtr.Zero;

            lRet = AdsGetAllTables(pOpenHandles, psOpenCount); // get open handles

            if (lRet != 0)
            {
                // ADS_DATABASE_TABLE is 0, so this compares the result with 5005. The retry
                // allocates an array sized by whatever the engine wrote into iOpenCount.
                if ((lRet == ADS_DATABASE_TABLE + 5005) /*bad count*/)
                {
                    pOpenHandles = null;
                    pOpenHandles = new IntPtr[iOpenCount];
                    lRet = AdsGetAllTables(pOpenHandles, psOpenCount); // get open handles
                }
                else
                {
                    ObdalinObject64.Log.Error = ConvertADSErrNumToString(lRet);
                }
            }

            for (int i = 0; i < *psOpenCount; i++)
            {
                int AliasLen = ADS_INTEGER;
                int* psAliasLen = &AliasLen;
                string strAlias = GetTableAliasFromHandle(pOpenHandles[i], psAliasLen).ToUpper().Trim();

                // The alias buffer is ADS_INTEGER (11) bytes long. AdsGetTableAlias writes the
                // real length back into AliasLen, and the string is cut to it. For example, "ACF"
                // gives length 3.
                if (strAlias != "") strAlias = strAlias.Substring(0, AliasLen).ToUpper();

                if (!strAlias.Equals("USERS")) // if not system table
                {
                    // USERS is never closed here, and PARAM is closed only when DontCloseParam is
                    // false.
                    if (!DontCloseParam || !strAlias.Equals("PARAM"))
                        CloseAlias(strAlias);
                }
            }

            // Clearing also removes the entries of a USERS or PARAM table left open above.
            colAdsTable.Clear();
        }

        /// <summary>
        /// Same as CloseAlias with an alias or a numeric handle text.
        /// </summary>
        public virtual void FileClose(string alias)
        {
            CloseAlias(alias);
        }

        /// <summary>
        /// Opens path\name_PARAM.DBF with its CDX under the fixed alias PARAM; EXCLUSIVE gives
        /// exclusive access and any other mode gives shared access. For example, path "D:\X" and
        /// name "ABC" give "D:\X\ABC_PARAM.DBF". Returns true only when OpenFile returns 1, which
        /// is its success value without bReturnOrder.
        /// </summary>
        public virtual bool OpenFileParam(string path, string name, string mode)
        {
            int intMode = 0;
            string filename = string.Format("{0}\\{1}_PARAM.DBF", path, name);
            string strFilePathIndex = string.Format("{0}\\{1}_PARAM.CDX", path, name);

            switch (mode.ToUpper())
            {
                case "EXCLUSIVE":
                    intMode = EXCLUSIVE;
                    break;
                case "SHARED":
                default:
                    intMode = READWRITE;
                    break;
            }

            return OpenFile(filename, strFilePathIndex, "PARAM", intMode).Equals(1);
        }

        /// <summary>
        /// Reads the alias of a handle into a buffer of *len bytes and sets *len to the alias
        /// length. The returned string is the whole buffer, so callers cut it to *len. On error it
        /// logs and returns "".
        /// </summary>
        public virtual unsafe string GetTableAliasFromHandle(IntPtr handle, int* len)
        {
            int lRet = 0;
            byte[] buff = new byte[*len];
            lRet = AdsGetTableAlias(handle, buff, len);
            if (lRet != 0)
            {
                ObdalinObject64.Log.Error = ConvertADSErrNumToString(lRet);
                return "";
            }

            return new ASCIIEncoding().GetString(buff);
        }

        /// <summary>
        /// Alias text as last passed to ActivateAlias, trimmed; it can be the decimal text of a
        /// cursor handle.
        /// </summary>
        public virtual string GetCurrentAlias()
        {
            return CurrentSelectedFileAlias;
        }

        /// <summary>
        /// Seeks an exact string key on the current index. The key is sent untrimmed with its full
        /// length, so trailing spaces are part of the match, and true means the engine's found flag
        /// is 1.
        /// </summary>
        public virtual bool SeekKey(string key)
        {
            //extract "Trim()" which create bug with "LBUSTUD6.DBF"
            var usKeylen = key.Length;
            int lRet = 0;
            Byte[] pucKeyValue = new Byte[usKeylen];
            pucKeyValue = new ASCIIEncoding().GetBytes(key);
            IntPtr bFound = IntPtr.Zero;
            lRet = AdsSeek(CurrentSelectedIndexHandle, pucKeyValue, usKeylen, ADS_STRINGKEY, ADS_HARDSEEK, out bFound);
            if (lRet != 0)
            {
                ObdalinObject64.Log.Error = ConvertADSErrNumToString(lRet);
            }

            return bFound.ToInt32().Equals(1);
        }

        /// <summary>
        /// Reopens the tables used for one year. Every tracked table except PARAM is closed by
        /// handle and the collection is reduced to PARAM. Then the standard tables, followed by the
        /// optional ones chosen by module settings or by file presence, are opened in a fixed
        /// order, so their Order numbers follow that order. FileOpen's result is not checked, so a
        /// table that fails to open is simply missing.
        /// </summary>
        public virtual void FilesOpenAll(string year, string wichmode)
        {

            AdsPropertyClass param = null;

            //- Si export, restaure paramètres
            foreach (var p in colAdsTable)
            {
                // CloseAlias(IntPtr) does not change colAdsTable, so the foreach can go on; the
                // list is rebuilt just after.
                if (p.Alias.Equals("PARAM")) {  param = p; } else CloseAlias(p.Handle);
            }
            
            // Optional tables are detected with SocShortName, while FileOpen builds paths from
            // Name. Both must give the same file prefix for an existing file to be opened.
            string _cpath = CurrentSocParam.PathName;
            string _cname = CurrentSocParam.SocShortName;

            // The collection is rebuilt with only the PARAM entry, or empty when no PARAM table
            // was open. Every FileOpen below then appends after it.
            colAdsTable.Clear();
            if (param != null) colAdsTable.Add(param);
            //-----------------------

            FileOpen("ACT", year);
            FileOpen("ACF", year);
            FileOpen("CSF", year);
            FileOpen("ZIPCODE", year);
            FileOpen("CURRENCY", year);
            FileOpen("TABLE", year);
            FileOpen("COUNTRY", year);
            FileOpen("DBK", year);
            FileOpen("CODEVAT", year);
            FileOpen("MEMO", year);

            // These five tables open only when IsInvoice is set.
            if (CurrentSocParam.IsInvoice)
            {
                FileOpen("ART", year);
                FileOpen("HDC", year);
                FileOpen("LDC", year);
                FileOpen("LAY", year);
                FileOpen("MEMOINV", year); // record the id of memo of invoicing.  Rd.Body <> Rd.Header
            }

            // These three tables open only when the analytical settings report IsInstalled.
            if (CurrentSocParamAnalytical.IsInstalled())
            {
                FileOpen("ANF", year);
                FileOpen("ANT", year);
                FileOpen("ANMEMO", year); // stock the memo notes of analytical accounting 
            }

            // ASACC opens only when IsAsset is set and its file exists.
            if (CurrentSocParam.IsAsset)
            {
                FileOpen("ASF", year);
                FileOpen("AST", year);
                FileOpen("ASMEMO", year);

                if (File.Exists(_cpath + "\\" + _cname.Trim() + "_ASACC.DBF"))
                {
                    FileOpen("ASACC", year);
                }
            }

            // The OPERCODA alias reads the _OPCODA file, which FileOpen maps by name.
            if (File.Exists(_cpath + "\\" + _cname.Trim() + "_OPCODA.DBF"))
            {
                FileOpen("OPERCODA", year);
            }

            // Coda facturation 
            if (File.Exists(_cpath + "\\" + _cname.Trim() + "_BNKCODA.DBF"))
            {
                FileOpen("BNKCODA", year);
            }

            // BPAYBENEF opens when any of the three module checks passes and its file exists.
            if (CurrentSocParam.IsModuleRegistered(0L, 8387584L) ||
                CurrentSocParam.IsModuleRegistered(0L, 131056L) ||
                CurrentSocParam.IsModuleRegistered(0L, 8192L))
            {
                if (File.Exists(_cpath + "\\" + _cname.Trim() + "_BPAYBENEF.DBF"))
                {
                    FileOpen("BPAYBENEF", year);
                }
            }

            // File.Exists ignores letter case on Windows file systems, so the lower-case "dbf"
            // here still finds an upper-case file.
            if (File.Exists(_cpath + "\\" + _cname.Trim() + "_logbook.dbf"))
            {
                FileOpen("LOGBOOK", year);
            }

            if (File.Exists(_cpath + "\\" + _cname.Trim() + "_CODENAE.dbf"))
            {
                FileOpen("CODENAE", year);
            }
            // Forfait
            if (File.Exists(_cpath + "\\" + _cname.Trim() + "_TABSETPR.dbf"))
            {
                FileOpen("FORFAIT", year);
            }
            // Ristourne
            if (File.Exists(_cpath + "\\" + _cname.Trim() + "_TABSETPR2.dbf"))
            {
                FileOpen("RISTOU", year);
            }
            if (File.Exists(_cpath + "\\" + _cname.Trim() + "_LUXTREE.dbf"))
            {
                FileOpen("LUXTREE", year);
            }
        }

        //- MVT if the file
        public virtual void FileOpen(string alias, string year)
        {
            // Builds the .DBF and .CDX paths for an alias and opens them shared through OpenFile,
            // ignoring the result. By default the name is PathName\Name_ALIAS.DBF with Name
            // untrimmed. DBK adds the year as two digits, ACTTOT appends "_TOTPER0" and the year
            // text, and the other listed aliases map to fixed file names with Name trimmed.
            string filename = "{0}\\{1}_{2}.DBF";
            string strFilePathIndex = "{0}\\{1}_{2}.CDX";

            var retOpenFile = 0;

            if (alias.Equals("DBK"))
            {
                filename = "{0}\\{1}_{2}_{3:00}.DBF";
                strFilePathIndex = "{0}\\{1}_{2}_{3:00}.CDX";

                // For example, PathName "D:\X", Name "ABC" and year "3" give
                // "D:\X\ABC_DBK_03.DBF". Convert.ToInt32 throws when year is not a number.
                filename = string.Format(filename, CurrentSocParam.PathName, CurrentSocParam.Name, alias, Convert.ToInt32(year));
                strFilePathIndex = string.Format(strFilePathIndex, CurrentSocParam.PathName, CurrentSocParam.Name, alias, Convert.ToInt32(year));
            }
                // Sets file names of some of the tables that it duplicates.
            else if (alias.Equals("OPERCODA"))
            {
                filename = CurrentSocParam.PathName + "\\" + CurrentSocParam.Name.Trim() + "_OPCODA.DBF";
                strFilePathIndex = CurrentSocParam.PathName + "\\" + CurrentSocParam.Name.Trim() + "_OPCODA.CDX";
            }
            else if (alias.Equals("ART"))
            {
                filename = CurrentSocParam.PathName + "\\" + CurrentSocParam.Name.Trim() + "_iart.DBF";
                strFilePathIndex = CurrentSocParam.PathName + "\\" + CurrentSocParam.Name.Trim() + "_iart.CDX";
            }
            else if (alias.Equals("HDC"))
            {
                filename = CurrentSocParam.PathName + "\\" + CurrentSocParam.Name.Trim() + "_ihdc.DBF";
                strFilePathIndex = CurrentSocParam.PathName + "\\" + CurrentSocParam.Name.Trim() + "_ihdc.CDX";
            }
            else if (alias.Equals("LDC"))
            {
                filename = CurrentSocParam.PathName + "\\" + CurrentSocParam.Name.Trim() + "_ildc.DBF";
                strFilePathIndex = CurrentSocParam.PathName + "\\" + CurrentSocParam.Name.Trim() + "_ildc.CDX";
            }
            else if (alias.Equals("LAY"))
            {
                filename = CurrentSocParam.PathName + "\\" + CurrentSocParam.Name.Trim() + "_ilayout.DBF";
                strFilePathIndex = CurrentSocParam.PathName + "\\" + CurrentSocParam.Name.Trim() + "_ilayout.CDX";
            }
            else if (alias.Equals("DICO"))
            {
                filename = CurrentSocParam.PathName + "\\" + CurrentSocParam.Name.Trim() + "_dic.DBF";
                strFilePathIndex = CurrentSocParam.PathName + "\\" + CurrentSocParam.Name.Trim() + "_dic.CDX";
            }
            else if (alias.Equals("DICOTREE"))
            {
                filename = CurrentSocParam.PathName + "\\" + CurrentSocParam.Name.Trim() + "_dictree.DBF";
                strFilePathIndex = CurrentSocParam.PathName + "\\" + CurrentSocParam.Name.Trim() + "_dictree.CDX";
            }
            else if (alias.Equals("ACTTOT"))
            {
                // For example, year "1" gives ABC_TOTPER01.DBF. ACTTOT is a system alias in
                // OpenFile, so it opens on the start-user or local connection.
                filename = CurrentSocParam.PathName + "\\" + CurrentSocParam.Name.Trim() + "_TOTPER0" + year + ".DBF";
                strFilePathIndex = CurrentSocParam.PathName + "\\" + CurrentSocParam.Name.Trim() + "_TOTPER0" + year + ".CDX";
            }
            else if (alias.Equals("HSUB"))
            {
                filename = CurrentSocParam.PathName + "\\" + CurrentSocParam.Name.Trim() + "_IHSUB.DBF";
                strFilePathIndex = CurrentSocParam.PathName + "\\" + CurrentSocParam.Name.Trim() + "_IHSUB.CDX";
            }
            else if (alias.Equals("LSUB"))
            {
                filename = CurrentSocParam.PathName + "\\" + CurrentSocParam.Name.Trim() + "_ILSUB.DBF";
                strFilePathIndex = CurrentSocParam.PathName + "\\" + CurrentSocParam.Name.Trim() + "_ILSUB.CDX";
            }
            // Forfait
            else if (alias.Equals("FORFAIT"))
            {
                filename = CurrentSocParam.PathName + "\\" + CurrentSocParam.Name.Trim() + "_TABSETPR.DBF";
                strFilePathIndex = CurrentSocParam.PathName + "\\" + CurrentSocParam.Name.Trim() + "_TABSETPR.CDX";
            }
            // Ristourne
            else if (alias.Equals("RISTOU"))
            {
                filename = CurrentSocParam.PathName + "\\" + CurrentSocParam.Name.Trim() + "_TABSETPR2.DBF";
                strFilePathIndex = CurrentSocParam.PathName + "\\" + CurrentSocParam.Name.Trim() + "_TABSETPR2.CDX";
            }
            else
            {
                // For example, alias "ACF" gives "D:\X\ABC_ACF.DBF" with Name used as stored,
                // including any padding.
                filename = string.Format(filename, CurrentSocParam.PathName, CurrentSocParam.Name, alias);
                strFilePathIndex = string.Format(strFilePathIndex, CurrentSocParam.PathName, CurrentSocParam.Name, alias);
            }

            // ADS_DATABASE_TABLE is 0, which OpenFile treats as READWRITE, so the table opens
            // shared.
            retOpenFile = OpenFile(filename, strFilePathIndex, alias, ADS_DATABASE_TABLE);
        }

        /// <summary>
        /// Returns the full path of the table behind a handle, cut to the length the engine writes
        /// back into the 255-byte buffer. It supplies log context and the path that replaces
        /// aliases in SQL.
        /// </summary>
        public virtual unsafe string BaseName(IntPtr hAlias)
        {
            int lRet = 0;
            int MAX_LEN = 255;
            byte[] cBuffer = new byte[MAX_LEN];
            int* uslen = &MAX_LEN;
            lRet = AdsGetTableFilename(hAlias, ADS_FULLPATHNAME, cBuffer, uslen);

            if (lRet != 0)
            {
                ObdalinObject64.Log.Error = ConvertADSErrNumToString(lRet);
            }

            return new ASCIIEncoding().GetString(cBuffer).Substring(0, *uslen);
        }

        /// <summary>
        /// Same lookup by alias; an alias missing from colAdsTable passes a zero handle, and the
        /// engine error is logged.
        /// </summary>
        public virtual unsafe string BaseName(string alias)
        {
            int lRet = 0;
            int MAX_LEN = 255;
            IntPtr pTableHandle = IntPtr.Zero;
            byte[] cBuffer = new byte[MAX_LEN];
            int* uslen = &MAX_LEN;

            pTableHandle = GetTableHandleFromAlias(alias);
            lRet = AdsGetTableFilename(pTableHandle, ADS_FULLPATHNAME, cBuffer, uslen);
            if (lRet != 0)
            {
                ObdalinObject64.Log.Error = ConvertADSErrNumToString(lRet);
            }

            return new ASCIIEncoding().GetString(cBuffer).Substring(0, *uslen);
        }

        /// <summary>
        /// Closes a SQL statement handle; a non-zero result is logged.
        /// </summary>
        public virtual void CloseSqlStatement(IntPtr hCursor)
        {
            int lRet = 0;
            lRet = AdsCloseSQLStatement(hCursor);
            if (lRet != 0)
            {
                ObdalinObject64.Log.Error = ConvertADSErrNumToString(lRet);
            }
        }

        /// <summary>
        /// Creates and prepares a SQL statement. The text [USERS] anywhere selects the USERS
        /// connection; otherwise the dossier connection is used. Each [ALIAS] known in colAdsTable
        /// is replaced by its quoted file path, and statement is updated through ref. Returns the
        /// prepared handle, or zero after closing the handle when preparing fails.
        /// </summary>
        public virtual IntPtr CreateSqlStatement(ref string statement)
        {
            int lRet = 0;
            IntPtr HandleStatement = IntPtr.Zero;

            lRet = AdsCreateSQLStatement(statement.IndexOf("[USERS]") != -1 ? HandleConnexionUser : HandleDossierConnection, out HandleStatement);
            if (lRet != 0)
            {
                ObdalinObject64.Log.Error = ConvertADSErrNumToString(lRet);
            }

            // These options match those set in CreateSQLStatement and ExecutePrivateSql: CDX
            // tables, ignored rights, ANSI, a read-only cursor and compatible locking. Each
            // failure is logged and preparation goes on.
            lRet = AdsStmtSetTableType(HandleStatement, ADS_CDX);
            if (lRet != 0)
            {
                ObdalinObject64.Log.Error = ConvertADSErrNumToString(lRet);
            }

            lRet = AdsStmtSetTableRights(HandleStatement, ADS_IGNORERIGHTS);
            if (lRet != 0)
            {
                ObdalinObject64.Log.Error = ConvertADSErrNumToString(lRet);
            }

            lRet = AdsStmtSetTableCharType(HandleStatement, ADS_ANSI);
            if (lRet != 0)
            {
                ObdalinObject64.Log.Error = ConvertADSErrNumToString(lRet);
            }

            lRet = AdsStmtSetTableReadOnly(HandleStatement, ADS_CURSOR_READONLY);
            if (lRet != 0)
            {
                ObdalinObject64.Log.Error = ConvertADSErrNumToString(lRet);
            }

            lRet = AdsStmtSetTableLockType(HandleStatement, ADS_COMPATIBLE_LOCKING);
            if (lRet != 0)
            {
                ObdalinObject64.Log.Error = ConvertADSErrNumToString(lRet);
            }

            // replace correct path from USERS
            foreach (AdsPropertyClass dbtable in colAdsTable)
            {
                // For example, with ACF open from "D:\X\ABC_ACF.DBF", "select * from [ACF]"
                // becomes select * from "D:\X\ABC_ACF.DBF" with a space on each side of the
                // quotes. Unlike ExecutePrivateSql, this keeps the case of the text.
                if (!statement.IndexOf("[" + dbtable.Alias.Trim() + "]").Equals(-1))
                {
                    statement = statement.Replace("[" + dbtable.Alias.Trim() + "]", " \"" + dbtable.Base.Trim() + "\" ");
                }

            }

            byte[] byteStatement = new byte[statement.Length];
            byteStatement = new ASCIIEncoding().GetBytes(statement);

            lRet = AdsPrepareSQL(HandleStatement, byteStatement);

            // Only a successful prepare returns the handle. A statement handle created before a
            // failed prepare is closed, not returned to the caller.
            if (lRet.Equals(0))
                return HandleStatement;

            ObdalinObject64.Log.Error = ConvertADSErrNumToString(lRet);
            AdsCloseSQLStatement(HandleStatement);

            return IntPtr.Zero;
        }

        /// <summary>
        /// Executes a prepared statement and returns the cursor handle. phCursor starts at zero,
        /// and a failure is logged.
        /// </summary>
        public virtual IntPtr ExecuteSqlStatement(IntPtr hstatement)
        {
            int lRet = 0;
            IntPtr phCursor = IntPtr.Zero;

            lRet = AdsExecuteSQL(hstatement, out phCursor);
            if (lRet != 0)
            {
                ObdalinObject64.Log.Error = ConvertADSErrNumToString(lRet);
            }

            return phCursor;
        }

        /// <summary>
        /// Same, with the engine code also handed back in lRet.
        /// </summary>
        public virtual IntPtr ExecuteSqlStatement(IntPtr hstatement, out int lRet)
        {
            lRet = 0;
            IntPtr phCursor = IntPtr.Zero;

            lRet = AdsExecuteSQL(hstatement, out phCursor);
            if (lRet != 0)
            {
                ObdalinObject64.Log.Error = ConvertADSErrNumToString(lRet);
            }

            return phCursor;
        }

        /// <summary>
        /// Counts the records of the current table with ADS_RESPECTSCOPES.
        /// </summary>
        public virtual int GetRecordCount()
        {
            int lRet = 0;
            IntPtr count = IntPtr.Zero;

            lRet = AdsGetRecordCount(CurrentSelectedFileHandle, ADS_RESPECTSCOPES, out count); 
            if (lRet != 0)
            {
                ObdalinObject64.Log.Error = ConvertADSErrNumToString(lRet);
            }

            return count.ToInt32();
        }

        /// <summary>
        /// Counts the records of any table or cursor handle with ADS_RESPECTSCOPES.
        /// </summary>
        public virtual int GetRecordCount(IntPtr cursor)
        {
            int lRet = 0;
            IntPtr count = IntPtr.Zero;

            lRet = AdsGetRecordCount(cursor, ADS_RESPECTSCOPES, out count); 
            if (lRet != 0)
            {
                ObdalinObject64.Log.Error = ConvertADSErrNumToString(lRet);
            }

            return count.ToInt32();
        }

        public virtual int GetRecordCount(IntPtr cursor, out int lRet)
        {
            lRet = 0;
            IntPtr count = IntPtr.Zero;

            lRet = AdsGetRecordCount(cursor, ADS_RESPECTSCOPES, out count); 
            if (lRet != 0)
            {
                ObdalinObject64.Log.Error = ConvertADSErrNumToString(lRet);
            }

            return count.ToInt32();
        }

        /// <summary>
        /// Lets the caller choose the filter option; for example, ADS_IGNOREFILTERS (2) counts
        /// every record.
        /// </summary>
        public virtual int GetRecordCount(IntPtr cursor, UInt16 filteroption, out int lRet)
        {
            lRet = 0;
            IntPtr count = IntPtr.Zero;

            // filteroption : Parameter indicating how to count filtered records in the table.
            lRet = AdsGetRecordCount(cursor, filteroption, out count); 
            if (lRet != 0)
            {
                ObdalinObject64.Log.Error = ConvertADSErrNumToString(lRet);
            }

            return count.ToInt32();
        }

        /// <summary>
        /// Number of fields of the current table.
        /// </summary>
        public virtual int GetFieldsCount()
        {
            return GetFieldsCount(CurrentSelectedFileHandle);
        }

        /// <summary>
        /// Number of fields of any table or cursor handle; a failed call is logged.
        /// </summary>
        public virtual int GetFieldsCount(IntPtr cursor)
        {
            int lRet = 0;
            IntPtr count = IntPtr.Zero;
            lRet = AdsGetNumFields(cursor, out count);
            if (lRet != 0)
            {
                ObdalinObject64.Log.Error = ConvertADSErrNumToString(lRet);
            }

            return count.ToInt32();
        }

        /// <summary>
        /// Returns the text of the engine's last error, cut to the length the engine writes back
        /// into a 500-byte buffer. The numeric code is read but not returned.
        /// </summary>
        public virtual unsafe string GetError()
        {
            int lRet = 0;
            IntPtr ErrorCode = IntPtr.Zero;
            int bufflen = 500;//bufflen [in in-out buffer length] = Number of bytes to receive the related text message.

            byte[] buff = new byte[bufflen];
            int* pBufflen = &bufflen;

            try
            {
                lRet = AdsGetLastError(out ErrorCode, buff, pBufflen);
            }
            catch (Exception)
            {
                ObdalinObject64.Log.Error = string.Format("Error when getting last error");
            }


            return new ASCIIEncoding().GetString(buff).Substring(0, *pBufflen);
        }

        /// <summary>
        /// Returns the trimmed name of field number idx on the given handle;
        /// sx_CopyStructureExtended passes 1 for the first field.
        /// </summary>
        public virtual unsafe string GetFieldName(int idx, IntPtr htable)
        {
            int lRet = 0;
            int bufflen = 50;

            byte[] buff = new byte[bufflen];
            int* pBufflen = &bufflen;

            lRet = AdsGetFieldName(htable, idx, buff, pBufflen); 
            if (lRet != 0)
            {
                ObdalinObject64.Log.Error = ConvertADSErrNumToString(lRet);
            }

            return new ASCIIEncoding().GetString(buff).Substring(0, *pBufflen).Trim();
        }

        /// <summary>
        /// Same on the current table.
        /// </summary>
        public virtual string GetFieldName(int idx)
        {
            return GetFieldName(idx, CurrentSelectedFileHandle);
        }

        /// <summary>
        /// Reads the decimal count of a field, accepting "ALIAS-&gt;FIELD"; decimals starts at 0.
        /// </summary>
        public virtual unsafe int FieldDecimals(string FieldName)
        {

            IntPtr HandleTable = ExtractFieldNameAndAlias(ref FieldName);

            Byte[] byteFldName = new Byte[FieldName.Length];
            byteFldName = new ASCIIEncoding().GetBytes(FieldName);
            int decimals = 0;   // the field's decimals
            int* psDecimals = &decimals;
            int lRet = AdsGetFieldDecimals(HandleTable, byteFldName, psDecimals);
        
            if (lRet != 0)
            {
                ObdalinObject64.Log.Error = ConvertADSErrNumToString(lRet);
            }

            return decimals;
        }

        /// <summary>
        /// Stores a named query (alias, index, filter, scopes, comment) in colAdsQuery and replaces
        /// any query with the same stored name. Before that, non-compound indexes of the alias are
        /// closed when their name equals the replaced query's IndexName and differs from queryname.
        /// The current index is cleared when it was one of them.
        /// </summary>
        public virtual unsafe void AddQuery(string alias, string queryname, string indexname, string filterexpression, long recnum, string begscope, string endscope, string comment)
        {
            QueryClass ItemCol = new QueryClass();

            // point on Item collection
            int lRet = 0;
            // The array holds 15 index handles, and the loop stops with a log entry if the engine
            // reports more.
            int psIndexCount = 15; // size may be > than psIndexCount = number of Index
            int bufflen = 255; //bufflen has the same value all along the function
            int islen = 0;
            IntPtr[] hIndex = new IntPtr[15];
            IntPtr pbCompound = IntPtr.Zero;
            int* pcount = &psIndexCount;
            byte[] buff = new byte[bufflen];
            int* pbufflen = &islen;

            // Alias and Name go through Tools.UnTrim with 10 (ADS_DOUBLE) and 25 (MAX_STR_LEN).
            // ActivateQuery prepares its lookup name the same way with 25, so names are compared
            // in that form.
            ItemCol.Alias = Tools.UnTrim(alias, ADS_DOUBLE);
            ItemCol.Name = Tools.UnTrim(queryname, MAX_STR_LEN);
            ItemCol.IndexName = indexname;
            ItemCol.BegScope = begscope;
            ItemCol.EndScope = endscope;
            ItemCol.Comment = comment;
            ItemCol.FilterExpression = filterexpression;

            // as set the title if recchanged
            string pszPrevTitle = "";
            // A previous query is found by the prepared name, and its IndexName is the index that
            // may be closed below. colAdsQuery must exist, so Initialize must have run.
            QueryClass prevquery = colAdsQuery.Find(query => query.Name == ItemCol.Name);
            if (prevquery != null)
                pszPrevTitle = prevquery.IndexName;

            // find in all index handle (created by button Esc/Close)
            IntPtr HandleTable = GetTableHandleFromAlias(alias);

            // if index to close is query's index (ex:by line in r018611)
            bool qindex = true;

            // close no simple index
            lRet = AdsGetAllIndexes(HandleTable, hIndex, pcount);
            // The loop below uses the count the engine wrote into psIndexCount.
            if (lRet != 0)
            {
                ObdalinObject64.Log.Error = ConvertADSErrNumToString(lRet);
            }

            // close all possible index
            for (int i = 0; i < *pcount; i++)
            {

                if (i >= hIndex.Length)
                {
                    ObdalinObject64.Log.Error = "index out of bound AdsGetAllIndexes " + lRet.ToString();
                    break;
                }

                // Each pass takes a fresh 255-byte buffer and resets islen, which pbufflen points
                // to, so AdsGetIndexName sees the full size and writes the name length back.
                buff = new byte[bufflen];
                islen = bufflen;

                // prev index name in the following case
                // N select another QUERY by line "is obsolete ?
                // Y Quit to close Query
                lRet = AdsIsIndexCompound(hIndex[i], out pbCompound);

                if (lRet != 0)
                {
                    ObdalinObject64.Log.Error = ConvertADSErrNumToString(lRet);
                }

                // pbCompound holds the compound flag from AdsIsIndexCompound here. Only
                // non-compound indexes are candidates for closing.
                if (pbCompound.ToInt32().Equals(0))
                {

                    lRet = AdsGetIndexName(hIndex[i], buff, pbufflen);
                    string strIndexName = new ASCIIEncoding().GetString(buff).Substring(0, *pbufflen);
                    if (!string.IsNullOrEmpty(strIndexName) && strIndexName != null)
                    {
                        // For example, if the old query used index "NAME" and the new one is named
                        // "LIST", an open non-compound index "NAME" is closed. An index whose name
                        // equals queryname is kept.
                        if (strIndexName == pszPrevTitle && strIndexName != queryname) // no close witch index is select ?
                        {
                            // close then remove index into collection
                            lRet = AdsCloseIndex(hIndex[i]);
                            if (CurrentSelectedIndexHandle == hIndex[i])
                            {
                                CurrentSelectedIndexHandle = IntPtr.Zero;
                            }
                        }
                    }
                }
            }

            // remove 2nd query with the same title
            if (prevquery != null)
                colAdsQuery.Remove(prevquery);

            // set the title
            colAdsQuery.Add(ItemCol);

        }

        /// <summary>
        /// Record number in the current table, read with ADS_IGNOREFILTERS.
        /// </summary>
        public virtual int RecNo()
        {
            return RecNo(CurrentSelectedFileHandle);
        }

        /// <summary>
        /// Record number of the table open under an alias; an unknown alias passes a zero handle.
        /// </summary>
        public virtual int RecNo(string aliasname)
        {
            return RecNo(GetTableHandleFromAlias(aliasname));
        }

        /// <summary>
        /// Returns the engine's record number for any handle; a failed call is logged.
        /// </summary>
        public virtual int RecNo(IntPtr hAlias)
        {
            int lRet = 0;
            IntPtr phRec;

            lRet = AdsGetRecordNum(hAlias, ADS_IGNOREFILTERS, out phRec);
            if (lRet != 0)
            {
                ObdalinObject64.Log.Error = ConvertADSErrNumToString(lRet);
            }

            return phRec.ToInt32();
        }

        /// <summary>
        /// Applies every stored query with this name. It activates the query's alias, switches to
        /// its index and replaces the table's AOF with the query filter. It then stores the index
        /// in the collection entry and sets scopes from BegScope and EndScope. Finally it returns
        /// to the record that was current, or to the top when that leaves the pointer at EOF or
        /// BOF.
        /// </summary>
        public virtual void ActivateQuery(string queryname)
        {
            int lRet = 0;
            // The lookup name is prepared the way AddQuery stores it, so plain and padded callers
            // match.
            queryname = Tools.UnTrim(queryname, MAX_STR_LEN);
            var _dbqueries = colAdsQuery.Where(item => item.Name.Equals(queryname));
            foreach (QueryClass query in _dbqueries)
            {
                int lrec = 0;
                IntPtr pbDescending = IntPtr.Zero;
                IntPtr pIndexHandle = IntPtr.Zero;
                Byte[] pszIndexName = new Byte[query.IndexName.Length];
                pszIndexName = new ASCIIEncoding().GetBytes(query.IndexName);

                // set AOF on the original handle
                ActivateAlias(query.Alias);

                // The index is first looked up on the current table; when it differs from the
                // current index, it is looked up again through the alias and made current.
                lRet = AdsGetIndexHandle(CurrentSelectedFileHandle, pszIndexName, out pIndexHandle);
                if (lRet != 0)
                {
                    ObdalinObject64.Log.Error = ConvertADSErrNumToString(lRet);
                }

                if (!CurrentSelectedIndexHandle.Equals(pIndexHandle))
                {
                    // active the new index handle
                    lRet = AdsGetIndexHandle(GetTableHandleFromAlias(query.Alias), pszIndexName, out pIndexHandle);
                    if (lRet != 0)
                    {
                        ObdalinObject64.Log.Error = ConvertADSErrNumToString(lRet);
                    }

                    CurrentSelectedIndexHandle = pIndexHandle;
                }

                // ! Use Query's Filter
                string s = query.FilterExpression.Trim();
                // Clearing first means a query with an empty filter removes any earlier AOF. The
                // result 5037, which the code labels none to clear, is not logged.
                lRet = AdsClearAOF(CurrentSelectedFileHandle);
                if (lRet != 0 && (!lRet.Equals(5037) /*none to clear*/))
                {
                    ObdalinObject64.Log.Error = ConvertADSErrNumToString(lRet);
                }

                if (s != "")
                {
                    Byte[] strFilter = new Byte[s.Length];
                    strFilter = new ASCIIEncoding().GetBytes(s);
                    // The AOF option passed is 2, and the result is not checked.
                    lRet = AdsSetAOF(CurrentSelectedFileHandle, strFilter, 2);
                }

                // save RecNo before not to move the order ads
                lrec = RecNo(CurrentSelectedFileHandle);

                // memorize the index handle = no reason not to do this
                var _dbtables = colAdsTable.Where(aih => aih.Alias == query.Alias.Trim());
                // The record number was saved before the index changed, and MoveAbsolute below
                // returns to it after the scopes are set. Every collection entry for the alias
                // gets the new index, so ActivateAlias will bring it back.
                foreach (AdsPropertyClass dbtable in _dbtables) dbtable.ActiveIndexHandle = CurrentSelectedIndexHandle;

                // Descending genre MySQL ("ORDER BY LINENUMBER DESC")
                lRet = AdsIsIndexDescending(CurrentSelectedIndexHandle, out pbDescending);
                if (lRet != 0)
                {
                    ObdalinObject64.Log.Error = ConvertADSErrNumToString(lRet);
                }

                // ! Use Query's Scopes
                s = query.BegScope;
                var s2 = query.EndScope;
                // Empty scope ends become "0" and "z"; for example, BegScope "" and EndScope ""
                // scope the index from "0" to "z".
                if (s == "") s = "0";
                if (s2 == "") s2 = "z";

                sx_SetScope(s, s2); // BegScope & EndScope

                // replace on allright record number
                if (!lrec.Equals(0)) MoveAbsolute(lrec, CurrentSelectedFileHandle);
                // SelectionEof and SelectionBof test the table handle after the move.
                if (SelectionEof() || SelectionBof()) MoveTop();

                CurrentQueryName = queryname;
            }
        }

        /// <summary>
        /// Sets or clears the AOF of the current table; a blank expression clears it. A non-blank
        /// expression goes to the engine as ASCII with option 2, as in ActivateQuery.
        /// </summary>
        public virtual void SetFilterOnCurrentAlias(string FilterExpression)
        {
            int lRet = 0;

            if (FilterExpression.Trim() == "")
            {
                lRet = AdsClearAOF(CurrentSelectedFileHandle);
            }
            else
            {
                Byte[] strFilter = new Byte[FilterExpression.Length];
                strFilter = new ASCIIEncoding().GetBytes(FilterExpression);
                lRet = AdsSetAOF(CurrentSelectedFileHandle, strFilter, 2);
            }

            if (lRet != 0)
            {
                ObdalinObject64.Log.Error = ConvertADSErrNumToString(lRet);
            }
        }

        /// <summary>
        /// Goes to a record number in the current table.
        /// </summary>
        public void MoveAbsolute(int recno)
        {
            MoveAbsolute(recno, CurrentSelectedFileHandle);
        }

        public void MoveAbsolute(int recno, string alias)
        {
            MoveAbsolute(recno, GetTableHandleFromAlias(alias));
        }

        /// <summary>
        /// Goes to the record number recno on the handle given; ActivateQuery calls this only when
        /// the saved number is non-zero.
        /// </summary>
        public virtual void MoveAbsolute(int recno, IntPtr halias)
        {
            var lRet = 0;
            lRet = AdsGotoRecord(halias, recno);
            if (lRet != 0)
            {
                ObdalinObject64.Log.Error = ConvertADSErrNumToString(lRet);
            }
        }

        public bool RecordAdd()
        {
            return RecordAdd(CurrentSelectedFileHandle);
        }

        public bool RecordAdd(string Alias)
        {
            return RecordAdd(GetTableHandleFromAlias(Alias));
        }

        /// <summary>
        /// Appends a blank record and retries after each failure. A read-only table stops at once,
        /// and after 5000 failed attempts the method returns false. Each failure is logged, so a
        /// persistent error writes up to 5000 log entries.
        /// </summary>
        public virtual bool RecordAdd(IntPtr hHandle)
        {
            int lRet = 0;
            int nCount = 0;
            while (true)
            {
                lRet = AdsAppendRecord(hHandle);
                if (!lRet.Equals(0))
                {
                    if (lRet.Equals(AE_TABLE_READONLY)) /*read only database*/
                    {
                        ObdalinObject64.Log.Error = "read only database";
                        return false;
                    }

                    nCount++;

                    ObdalinObject64.Log.Error = ConvertADSErrNumToString(lRet);

                    if (nCount.Equals(5000))
                    {
                        return false;
                    }
                }
                else
                {
                    return true;
                }
            }
        }

        /// <summary>
        /// Writes one field of the current table.
        /// </summary>
        public virtual bool PutFieldValue(string fieldname, object fieldvalue)
        {
            return PutFieldValue(CurrentSelectedFileHandle, fieldname, fieldvalue);
        }

        /// <summary>
        /// Takes name/value pairs in one array, for example {"NAME","X","AMOUNT",1.5}, and writes
        /// each pair to the current table. Returns true when at least one write succeeded; an odd
        /// trailing element is ignored.
        /// </summary>
        public virtual bool PutFieldValue(object[] field)
        {
            var _put_success = false;
            for (int i = 1; i < field.Length; i += 2)
            {
                _put_success |= PutFieldValue(CurrentSelectedFileHandle, (string)field[i - 1], field[i]);
            }
            return _put_success;
        }

        /// <summary>
        /// Same as the array form, on the table open under Alias.
        /// </summary>
        public virtual bool PutFieldValue(string Alias, object[] field)
        {
            var _put_success = false;
            var phandle = GetTableHandleFromAlias(Alias);
            for (int i = 1; i < field.Length; i += 2)
            {
                _put_success |= PutFieldValue(phandle, (string)field[i - 1], field[i]);
            }
            return _put_success;
        }

        /// <summary>
        /// Writes one field of the current record according to its engine type; logical,
        /// numeric-family, date and fixed string fields are handled. Other types and exceptions
        /// return false. A failed type query is logged, and the switch then runs on whatever type
        /// value came back.
        /// </summary>
        public virtual bool PutFieldValue(IntPtr hTable, string fieldname, object fielvalue)
        {
            int lRet = 0;
            IntPtr phType = IntPtr.Zero;
            Byte[] strFldName = new Byte[fieldname.Length];
            strFldName = new ASCIIEncoding().GetBytes(fieldname);

            lRet = AdsGetFieldType(hTable, strFldName, out phType);
            if (lRet != 0)
            {
                ObdalinObject64.Log.SetDBInformation("", "", "", "", "", BaseName(hTable), "", "", fieldname);
                ObdalinObject64.Log.Error = ConvertADSErrNumToString(lRet);
            }

            try
            {
                switch (phType.ToInt32())
                {
                    case ADS_LOGICAL: // Boolean, Logical
                        // Convert.ToInt32 turns true into 1 and false into 0; a string value such
                        // as "T" throws and is logged.
                        lRet = AdsSetLogical(hTable, strFldName, Convert.ToInt32(fielvalue));
                        if (lRet != 0)
                        {
                            ObdalinObject64.Log.Error = ConvertADSErrNumToString(lRet);
                        }
                        return lRet.Equals(0);

                    case ADS_NUMERIC: // case 2 'Single
                    case ADS_DOUBLE: // case 10
                    case ADS_INTEGER: // case 11
                    case ADS_SHORTINT:// case 12
                        lRet = AdsSetDouble(hTable, strFldName, Convert.ToDouble(fielvalue));
                        if (lRet != 0)
                        {
                            ObdalinObject64.Log.Error = ConvertADSErrNumToString(lRet);
                        }
                        return lRet.Equals(0);

                    case ADS_DATE: // case 3
                        int plen = ADS_SHORTINT;
                        var stBuff = new Byte[plen];
                        // The value must be a string: the cast throws for a DateTime and lands in
                        // the catch. The text is sent as ASCII with a length argument of 12, the
                        // value of ADS_SHORTINT, and callers pass text in the date format set by
                        // Initialize.
                        stBuff = new ASCIIEncoding().GetBytes((string)fielvalue);
                        lRet = AdsSetDate(hTable, strFldName, stBuff, plen); // 03
                        if (lRet != 0)
                        {
                            ObdalinObject64.Log.Error = ConvertADSErrNumToString(lRet);
                        }

                        return lRet.Equals(0);

                    case ADS_STRING: // case 4 'Char, String Fixed Length
                        IntPtr ppdwValue = IntPtr.Zero;
                        lRet = AdsGetFieldLength(hTable, strFldName, out ppdwValue);
                        var ulLen = ppdwValue.ToInt32();

                        var szBuff = new Byte[ulLen];
                        // The text is encoded with code page 1252, and its character count is
                        // passed as the length; in that single-byte code page the count equals the
                        // byte count.
                        szBuff = dbfEncoding.GetBytes((string)fielvalue);

                        lRet = AdsSetString(hTable, strFldName, szBuff, ((string)fielvalue).Length);
                        if (lRet != 0)
                        {
                            ObdalinObject64.Log.Error = ConvertADSErrNumToString(lRet);
                        }

                        return lRet.Equals(0);

                    // Binary fields leave the switch, and the method returns false.
                    case ADS_BINARY: // case 6
                        break;
                }
            }
            catch (Exception ex)
            {
                ObdalinObject64.Log.Error = string.Format("PutFieldValue(\"{0}\") Value={1} ->{2}", fieldname, fielvalue, ex.Message);
            }

            return false;
        }

        public int GetFieldNum(string fieldname)
        {
            return GetFieldNum(CurrentSelectedFileHandle, fieldname);
        }

        /// <summary>
        /// Field number of a name in a table; the result starts at zero.
        /// </summary>
        public virtual int GetFieldNum(IntPtr hTable, string fieldname)
        {
            int lRet = 0;
            IntPtr ppdwValue = IntPtr.Zero;
            Byte[] StrFldName = new Byte[fieldname.Length];
            StrFldName = new ASCIIEncoding().GetBytes(fieldname);

            lRet = AdsGetFieldNum(hTable, StrFldName, out ppdwValue); // Gets the Item Field number
            if (lRet != 0)
            {
                ObdalinObject64.Log.Error = ConvertADSErrNumToString(lRet);
            }

            return ppdwValue.ToInt32();
        }

        /// <summary>
        /// Creates a CDX table on the dossier connection from a FileStructure and adds it to
        /// colAdsTable with Order 0. Each field becomes "NAME,Type,Len,Decimal;", with the letter
        /// types C, N, L, D and M spelled out. For example, CODE C 10 0 and AMT N 12 2 give
        /// "CODE,Char,10,0;AMT,Numeric,12,2;".
        /// </summary>
        public virtual bool CreateNewTable(FileStructure filestructure, bool bActivateAlias = false)
        {
            int lRet = 0;

            IntPtr HandleTable = IntPtr.Zero;
            // The path is Path\Name.DBF; the alias is stored trimmed but sent to the engine as
            // given.
            string cFilePath = filestructure.Path + "\\" + filestructure.Name + ".DBF";
            string fieldstruct = "";

            foreach (Fields f in filestructure.Fields)
                fieldstruct += f.Name + "," + GetTypeToString(f.Type) + "," + f.Len + "," + f.Decimal + ";";

            Byte[] pucName = new Byte[cFilePath.Length];
            Byte[] pucFields = new Byte[fieldstruct.Length];
            Byte[] pucAlias = new Byte[filestructure.Alias.Length];

            pucName = new ASCIIEncoding().GetBytes(cFilePath);
            pucFields = new ASCIIEncoding().GetBytes(fieldstruct);
            pucAlias = new ASCIIEncoding().GetBytes(filestructure.Alias);

            lRet = AdsCreateTable(HandleDossierConnection, pucName, pucAlias, ADS_CDX, ADS_ANSI, ADS_COMPATIBLE_LOCKING, ADS_IGNORERIGHTS, 0, pucFields, out HandleTable);

            if (lRet.Equals(0))
            {
                AdsPropertyClass dbComtable = new AdsPropertyClass();
                dbComtable.Alias = filestructure.Alias.Trim();
                dbComtable.Base = cFilePath;
                dbComtable.ActiveIndexHandle = IntPtr.Zero;
                // Order 0 keeps this entry out of the 1-based numbering; the next OpenFile then
                // gives Order 1.
                dbComtable.Order = 0;
                dbComtable.Handle = HandleTable;
                colAdsTable.Add(dbComtable);

                // With bActivateAlias, the handle is tagged 2 like OpenFile's tables and then made
                // current. Without it, the handle keeps whatever tag the engine gives it, and
                // CloseAlias takes the table path only for tag 2.
                if (bActivateAlias)
                {
                    if (AdsSetHandleLong(HandleTable, ADS_CDX).Equals(0))
                    {
                        ActivateAlias(filestructure.Alias);
                    }
                }
            }
            else
            {
                ObdalinObject64.Log.Error = string.Format("Creation table failed (error ads:{0} - {1}/{2} - hndl:{3}", lRet, GetError(), System.Security.Principal.WindowsIdentity.GetCurrent().Name, HandleDossierConnection);
            }

            return lRet.Equals(0);
        }

        /// <summary>
        /// Creates an index without asking for its order number, because the null it passes makes
        /// the other overload skip that output.
        /// </summary>
        public virtual bool CreateNewIndexes(IndexStructure indexstructure)
        {
            IntPtr ? retIndexHandler = null;
            return CreateNewIndexes(indexstructure, ref retIndexHandler);
        }

        /// <summary>
        /// Creates an index on the table behind indexstructure.Alias, in file FileName with tag
        /// Name and key Key, with no condition or while clause, and then makes it the alias's index
        /// through SetIndex. retIndexHandler receives the index order number, not a handle, and
        /// only when the caller passed a non-null value.
        /// </summary>
        public virtual bool CreateNewIndexes(IndexStructure indexstructure, ref IntPtr ? retIndexHandler)
        {
            int lRet = 0;
            int ulOpts = 0;
            IntPtr phIndex = IntPtr.Zero;
            IntPtr pIndexOrder = IntPtr.Zero;
            Byte[] CFileName = new Byte[indexstructure.FileName.Length];
            Byte[] pszTag = new Byte[indexstructure.Name.Length];
            Byte[] aExpKeys = new Byte[indexstructure.Key.Length];
            Byte[] pszConditional = new Byte[0];
            Byte[] pszWhile = new Byte[0];

            CFileName = new ASCIIEncoding().GetBytes(indexstructure.FileName);
            pszTag = new ASCIIEncoding().GetBytes(indexstructure.Name);
            aExpKeys = new ASCIIEncoding().GetBytes(indexstructure.Key);

            // An IndexType outside these two cases leaves ulOpts at 0.
            switch (indexstructure.Type)
            {
                case IndexStructure.IndexType.idxNone:
                    // Both types are compound (2). For example, unique and descending gives 2 | 1
                    // | 8 = 11, while non-unique and ascending gives 2.
                    ulOpts = ADS_COMPOUND | (indexstructure.Direction.Equals(IndexStructure.IndexDirection.idxDescend) ? ADS_DESCENDING : ADS_ASCENDING);
                    break;
                case IndexStructure.IndexType.idxUnique:
                    ulOpts = ADS_COMPOUND | (indexstructure.Direction.Equals(IndexStructure.IndexDirection.idxDescend) ? ADS_UNIQUE | ADS_DESCENDING : ADS_UNIQUE | ADS_ASCENDING);
                    break;
            }

            lRet = AdsCreateIndex(GetTableHandleFromAlias(indexstructure.Alias), CFileName, pszTag, aExpKeys, pszConditional, pszWhile, ulOpts, out phIndex);
            if (lRet.Equals(0))
            {
                // The order number is read right after creation and handed back below when the
                // caller asked for it.
                lRet = AdsGetIndexOrderByHandle(phIndex, out pIndexOrder);

                // Must ADS index be activate when create it ?
                SetIndex(indexstructure.Alias, indexstructure.Name);

                if (retIndexHandler.HasValue)
                {
                    retIndexHandler = pIndexOrder;
                }

                return true;
            }
            ObdalinObject64.Log.Error = string.Format("Cannot create index - Error ads:{0} - {1}/{2}", lRet, GetError(), System.Security.Principal.WindowsIdentity.GetCurrent().Name);
            return false;
        }

        /// <summary>
        /// Maps one-letter DBF types to the names used in AdsCreateTable field lists; anything else
        /// passes through unchanged.
        /// </summary>
        protected string GetTypeToString(string type)
        {
            switch (type.ToUpper())
            {
                case "C":
                    return "Char";
                case "N":
                    return "Numeric";
                case "L":
                    return "Logical";
                case "D":
                    return "Date";
                case "M":
                    return "Memo";
                default:
                    return type;
            }
        }

        /// <summary>
        /// Unlocks and flushes the current table.
        /// </summary>
        public virtual void FlushAndUnLock()
        {
            FlushAndUnlock(CurrentSelectedFileHandle);
        }

        public virtual void FlushAndUnLock(string alias)
        {
            FlushAndUnlock(GetTableHandleFromAlias(alias));
        }

        /// <summary>
        /// Unlocks first, then flushes; each step logs its own failure with the table path, and the
        /// second step runs even when the first fails.
        /// </summary>
        public virtual void FlushAndUnlock(IntPtr hHandle)
        {
            int lRet = 0;

            lRet = AdsUnlockTable(hHandle);
            if (lRet != 0)
            {
                ObdalinObject64.Log.SetDBInformation("", "", "", "", "", BaseName(hHandle), "", "", "");
                ObdalinObject64.Log.Error = ConvertADSErrNumToString(lRet);
            }
            lRet = AdsFlushFileBuffers(hHandle);
            if (lRet != 0)
            {
                ObdalinObject64.Log.SetDBInformation("", "", "", "", "", BaseName(hHandle), "", "", "");
                ObdalinObject64.Log.Error = ConvertADSErrNumToString(lRet);
            }
        }

        public virtual void Flush()
        {
            Flush(CurrentSelectedFileHandle);
        }

        public virtual void Flush(string alias)
        {
            Flush(GetTableHandleFromAlias(alias));
        }

        /// <summary>
        /// Flushes the handle's file buffers; a non-zero result is logged.
        /// </summary>
        public virtual void Flush(IntPtr hHandle)
        {
            int lRet = 0;

            lRet = AdsFlushFileBuffers(hHandle);
            if (lRet != 0)
            {
                ObdalinObject64.Log.Error = ConvertADSErrNumToString(lRet);
            }
        }

        /// <summary>
        /// Looks up an index by name on the alias's table and stores it as ActiveIndexHandle on
        /// every collection entry with that alias. It also makes the index current when the alias
        /// is the current table. An empty alias stores a zero index, which switches moves to table
        /// order.
        /// </summary>
        public virtual void SetIndex(string alias, string indexname)
        {

            IntPtr hIndex = IntPtr.Zero;
            int lRet = 0;
            Byte[] pszIndexName = new Byte[indexname.Length];
            pszIndexName = new ASCIIEncoding().GetBytes(indexname);

            if (!string.IsNullOrEmpty(alias))
            {
                lRet = AdsGetIndexHandle(GetTableHandleFromAlias(alias), pszIndexName, out hIndex);
                if (lRet != 0)
                {
                    ObdalinObject64.Log.Error = ConvertADSErrNumToString(lRet);
                }
            }


            // memorize the index handle in the collection
            var _dbtables = colAdsTable.Where(v => v.Alias.Equals(alias));
            // The current index changes on the next line only when the alias's handle equals the
            // current table handle.
            foreach (AdsPropertyClass p in _dbtables) p.ActiveIndexHandle = hIndex;


            // update value if alias is current active
            if (GetTableHandleFromAlias(alias).Equals(CurrentSelectedFileHandle)) CurrentSelectedIndexHandle = hIndex;
        }

        public virtual bool RecordDelete()
        {
            return RecordDelete(CurrentSelectedFileHandle);
        }

        public virtual bool RecordDelete(string alias)
        {
            return RecordDelete(GetTableHandleFromAlias(alias));
        }

        /// <summary>
        /// Marks the record at the handle's current position deleted and returns whether the engine
        /// accepted it.
        /// </summary>
        public virtual bool RecordDelete(IntPtr htable)
        {
            return AdsDeleteRecord(htable).Equals(0);
        }

        /// <summary>
        /// Goes to recordnum on the alias's table and deletes that record.
        /// </summary>
        public virtual bool RecordDelete(string alias, int recordnum)
        {
            var hHandle = GetTableHandleFromAlias(alias);
            MoveAbsolute(recordnum, hHandle);
            return RecordDelete(hHandle);
        }

        /// <summary>
        /// Counts the records of the current selection. With no filter expression and an index
        /// selected, the count on the index respects scopes. Otherwise the count respects filters,
        /// on the index or, when no index is selected, on the table.
        /// </summary>
        public virtual int SelectionRecCount
        {
            get
            {
                int lRet = 0;
                IntPtr count = IntPtr.Zero;

                if (CurrentFilterExpression.Trim() == "" && !(CurrentSelectedIndexHandle == IntPtr.Zero))
                {
                    lRet = AdsGetRecordCount(CurrentSelectedIndexHandle, ADS_RESPECTSCOPES, out count); 
                }
                else
                {
                    lRet = AdsGetRecordCount(CurrentSelectedIndexHandle == IntPtr.Zero ? CurrentSelectedFileHandle : CurrentSelectedIndexHandle, ADS_RESPECTFILTERS, out count);
                }

                if (lRet != 0)
                {
                    ObdalinObject64.Log.Error = ConvertADSErrNumToString(lRet);
                }
                return count.ToInt32();
            }
        }

        /// <summary>
        /// Static, so the name of the user whose cursor is loaded is shared by all instances, while
        /// the cursor handle text belongs to each instance.
        /// </summary>
        protected static string m_UserNameForCursor = "";
        /// <summary>
        /// Opens a static SQL cursor over the USERS rows for MyName and keeps its handle text in
        /// m_HandleUserSQLCusror. The reload is skipped while the same name's cursor is still
        /// alive, unless ForceReload is set. The previous cursor is closed first, m_User must be
        /// set, and the alias current on entry is reactivated at the end.
        /// </summary>
        public virtual void LoadUserCursor(string MyName, bool ForceReload = false)
        {
            string strSql = "";
            IntPtr HandleConnection = IntPtr.Zero;
            string CurrentAlias = GetCurrentAlias();

            if (m_UserNameForCursor == MyName && IsAlias(m_HandleUserSQLCusror) && ForceReload == false)
            {
                // previous user cursor is same as current, exit method to keep previous cursor
                return;
            }

            if (m_User == null)
            {
                ObdalinObject64.Log.Error = "No user defined in DbClass";
                return;
            }

            // close previous user cursor
            if (IsAlias(m_HandleUserSQLCusror)) CloseAlias(m_HandleUserSQLCusror);

            // Count Number of user
            string duplicationname = Tools.InsertCharInString(Tools.GetItemFromList(m_User.GetAlternateUsernameAndDossier(MyName, false), 1L), ' ', 15);

            // To fix the user's cursor
            // Note: Don't change the variable HandleLocalConnection to HandleStartUserInClientServerConnection
            //       HandleStartUserInClientServerConnection can contain ANOTHER connection after the user search

            if (!(HandleStartUserInClientServerConnection == IntPtr.Zero))
                HandleConnection = HandleStartUserInClientServerConnection;
            else
                HandleConnection = HandleLocalConnection;

            // Only rows whose PATH has a character other than '1' at position 36 are kept.
            string no_secret_user = "SUBSTRING(PATH," + (36).ToString() + ",1)<>'1'"; // doesn't take care duplicat user but secret

            // Single quotes are doubled so a name containing an apostrophe stays one SQL literal.
            string quotedName = MyName.Replace("'", "''");

            // The system user's query returns CODESOC and PATH; other users' queries return NAME
            // and also apply the position-36 test.
            if (MyName.Trim() == ConstVariables.USERSYSTEM.Trim())
            {
                strSql = "select ROWID,CODESOC,PATH from [USERS] where NAME ='" + quotedName + "'";
            }
            else
            {
                // La condition ajoutée doit toujours être valable en plus du LIKE
                // select all record user
                if (duplicationname.Trim() == "")
                {
                    strSql = "select ROWID,CODESOC,NAME from [USERS] where ( NAME ='" + quotedName + "' AND " + no_secret_user + ") ";
                }
                else
                {
                    // When an alternate name exists, both names are matched; the alternate goes
                    // through Tools.InsertCharInString with 15 again before quoting.
                    strSql = "select ROWID,CODESOC,NAME from [USERS] where (NAME IN ('" + quotedName + "','" + Tools.InsertCharInString(duplicationname, ' ', 15).Replace("'", "''") + "') AND " + no_secret_user + ")";
                }
            }

            // Utiliser la structure USERS deja ouverte dans la fonction ExecuteSQL
            // Connexion par defaut aux "USERS" = "HandleStartUserInClientServerConnection"

            strSql = ExecuteSQL(strSql, false, HandleConnection);

            // ExecuteSQL returns "statement,cursor" or "" on failure; the cursor part, taken by
            // Tools.GetItemFromList at position 2, is kept as the numeric alias.
            m_HandleUserSQLCusror = Tools.GetItemFromList(strSql, 2);
            m_UserNameForCursor = MyName;

            if (CurrentAlias.Trim() != "")
            {
                ActivateAlias(CurrentAlias);
            }

        }

        /// <summary>
        /// Runs a statement and returns "statementHandle,cursorHandle" in decimal, or "" on
        /// failure. When no connection is passed (the default zero) and the first attempt fails, it
        /// retries on the local connection.
        /// </summary>
        public virtual string ExecuteSQL(string SqlStatement, bool ObsoleteParamWithDeleted = false, IntPtr HandleConnection = new IntPtr())
        {
            // return nothing if fail
            string RDE_ExecuteSQLReturnValue = ExecutePrivateSql(SqlStatement, HandleConnection);

            // on défini ici que si la file est dans le même connexion qu'ADS (logique)
            if (RDE_ExecuteSQLReturnValue == "" && HandleConnection == IntPtr.Zero)
            {
                // try another connect if file use DB Table
                RDE_ExecuteSQLReturnValue = ExecutePrivateSql(SqlStatement, HandleLocalConnection);
            }

            return RDE_ExecuteSQLReturnValue;
        }

        /// <summary>
        /// Returns whether the alias's table is encrypted; an unknown alias or an engine error is
        /// logged and gives false.
        /// </summary>
        public virtual bool FileIsEncrypted(string AliasName)
        {
            int lRet = 0;
            IntPtr pbEncrypted;
            IntPtr HandleTable = IntPtr.Zero;
            
            HandleTable = GetTableHandleFromAlias(AliasName);
            lRet = AdsIsTableEncrypted(HandleTable, out pbEncrypted);
            if (lRet.Equals(0))
            {
                return pbEncrypted == IntPtr.Zero ? false : true;
            }

            ObdalinObject64.Log.Error = ConvertADSErrNumToString(lRet);
            return false;
        }

        /// <summary>
        /// Releases what a SQL run left behind: clears the parameters and closes the statement,
        /// then closes the cursor through CloseAlias(IntPtr), then disconnects the dictionary
        /// connection when one is set. Zero handles are skipped.
        /// </summary>
        public virtual void ClearParams(IntPtr hSqli, IntPtr H_Cursor)
        {
            int lRet;

            if (!(hSqli == IntPtr.Zero))
            {
                lRet = AdsClearSQLParams(hSqli);
                if (lRet != 0)
                {
                    ObdalinObject64.Log.Error = ConvertADSErrNumToString(lRet);
                }

                lRet = AdsCloseSQLStatement(hSqli);
                if (lRet != 0)
                {
                    ObdalinObject64.Log.Error = ConvertADSErrNumToString(lRet);
                }
            }

            if (!(H_Cursor == IntPtr.Zero))
            {
                CloseAlias(H_Cursor);
            }

            if (!(HandleDictionnary == IntPtr.Zero))
            {
                lRet = AdsDisconnect(HandleDictionnary);
                if (lRet != 0)
                {
                    ObdalinObject64.Log.Error = ConvertADSErrNumToString(lRet);
                }
            }
        }

        /// <summary>
        /// Creates a statement on the given connection with the same options as ExecutePrivateSql
        /// and sets hSql. The return value is the result of the lock-type call alone, so an earlier
        /// failure shows only in the log.
        /// </summary>
        public virtual int CreateSQLStatement(IntPtr HandleConnection, out IntPtr hSql)
        {

            int lRet = AdsCreateSQLStatement(HandleConnection, out hSql);
            if (lRet != 0)
            {
                ObdalinObject64.Log.Error = ConvertADSErrNumToString(lRet);
            }

            lRet = AdsStmtSetTableType(hSql, ADS_CDX);
            if (lRet != 0)
            {
                ObdalinObject64.Log.Error = ConvertADSErrNumToString(lRet);
            }

            lRet = AdsStmtSetTableRights(hSql, ADS_IGNORERIGHTS);
            if (lRet != 0)
            {
                ObdalinObject64.Log.Error = ConvertADSErrNumToString(lRet);
            }

            lRet = AdsStmtSetTableCharType(hSql, ADS_ANSI);
            if (lRet != 0)
            {
                ObdalinObject64.Log.Error = ConvertADSErrNumToString(lRet);
            }

            lRet = AdsStmtSetTableReadOnly(hSql, ADS_CURSOR_READONLY);
            if (lRet != 0)
            {
                ObdalinObject64.Log.Error = ConvertADSErrNumToString(lRet);
            }

            lRet = AdsStmtSetTableLockType(hSql, ADS_COMPATIBLE_LOCKING);
            if (lRet != 0)
            {
                ObdalinObject64.Log.Error = ConvertADSErrNumToString(lRet);
            }

            return lRet;
        }

        /// <summary>
        /// Enables an encryption key on a statement; a non-zero result is logged and returned.
        /// </summary>
        public virtual int EnableEncryption(IntPtr hStatement, string KeyPass)
        {
            int lRet = AdsStmtEnableEncryption(hStatement, KeyPass);
            if (lRet != 0)
            {
                ObdalinObject64.Log.Error = ConvertADSErrNumToString(lRet);
            }

            return lRet;
        }

        /// <summary>
        /// The path goes through Tools.GetUniversalPath before it reaches the engine, as
        /// ExecutePrivateSql does for encrypted tables.
        /// </summary>
        public virtual int SetTablePassword(IntPtr hStatement, string strPath, string KeyPass)
        {
            int lRet = AdsStmtSetTablePassword(hStatement, Tools.GetUniversalPath(strPath), KeyPass);
            if (lRet != 0)
            {
                ObdalinObject64.Log.Error = ConvertADSErrNumToString(lRet);
            }

            return lRet;
        }

        /// <summary>
        /// Sends the SQL text as ASCII, so any character outside ASCII becomes '?'.
        /// </summary>
        public virtual int PrepareSQL(IntPtr hSql, string SqlStatement)
        {

            Byte[] szSql = new Byte[SqlStatement.Length];
            szSql = new ASCIIEncoding().GetBytes(SqlStatement);
            int lRet = AdsPrepareSQL(hSql, szSql);
            if (lRet != 0)
            {
                ObdalinObject64.Log.Error = ConvertADSErrNumToString(lRet);
            }

            return lRet;
        }

        /// <summary>
        /// Fills handleTables with every open table handle and sets *pNumberTable to the count. The
        /// count is raised to at least the open count + 1, and the array is replaced when it is
        /// smaller. A 5005 result triggers one retry with a new array of the size the engine wrote
        /// back.
        /// </summary>
        public virtual unsafe int GetAllTables(ref IntPtr[] handleTables, int* pNumberTable)
        {
            int lRet;
            // number of open tables (also includes system table)
            int iOpenCount = GetNumberOfOpenTables();
            if (*pNumberTable <= iOpenCount)
            {
                *pNumberTable = iOpenCount + 1;
            }
            
            if (handleTables.Length < *pNumberTable)
            {
                handleTables = null;
                handleTables = new IntPtr[*pNumberTable];
            }

            lRet = AdsGetAllTables(handleTables, pNumberTable); // get open handles

            if (lRet != 0)
            {
                if (lRet.Equals(ADS_DATABASE_TABLE + 5005)) /*bad count*/
                {
                    handleTables = null;
                    handleTables = new IntPtr[*pNumberTable];
                    lRet = AdsGetAllTables(handleTables, pNumberTable); // get open handles
                }
                else
                {
                    ObdalinObject64.Log.Error = ConvertADSErrNumToString(lRet);
                }
            }

            return lRet;
        }

        /// <summary>
        /// Runs one SQL statement. It creates a statement with the standard options, rewrites each
        /// [ALIAS] of an open table into its quoted universal path and supplies keys for encrypted
        /// tables. It turns a SELECT into a static cursor, then prepares and executes. On success
        /// it tags the cursor 5, tags every other handle the execution opened 9, and returns
        /// "statement,cursor"; on failure it closes the statement and returns "".
        /// </summary>
        private unsafe string ExecutePrivateSql(string SqlStatement, IntPtr HandleConnection = new IntPtr())
        {

            IntPtr HandleSql;
            Int64 lRet;
            IntPtr HandleCursor = IntPtr.Zero;
            IntPtr CurrentDeletedExtractState = IntPtr.Zero;
            // Starting capacity for the list of open tables; it is raised above the engine's open
            // count when that count reaches 99.
            int HandleLen = 99;
            int AliasLen;
            string FileAlias;
            string strPasswordUsed = "";
            string ReturnValue = "";
            string alltableshandle = "";
            string sUserPath = "";


            // create SQL
            lRet = AdsCreateSQLStatement(HandleConnection, out HandleSql);
            if (lRet != 0)
            {
                ObdalinObject64.Log.Error = ConvertADSErrNumToString(lRet);
            }

            // Init params
            lRet = AdsClearSQLParams(HandleSql);
            if (lRet != 0)
            {
                ObdalinObject64.Log.Error = ConvertADSErrNumToString(lRet);
            }

            lRet = AdsStmtSetTableType(HandleSql, ADS_CDX);
            if (lRet != 0)
            {
                ObdalinObject64.Log.Error = ConvertADSErrNumToString(lRet);
            }

            lRet = AdsStmtSetTableRights(HandleSql, ADS_IGNORERIGHTS);
            if (lRet != 0)
            {
                ObdalinObject64.Log.Error = ConvertADSErrNumToString(lRet);
            }

            lRet = AdsStmtSetTableCharType(HandleSql, ADS_ANSI);
            if (lRet != 0)
            {
                ObdalinObject64.Log.Error = ConvertADSErrNumToString(lRet);
            }

            lRet = AdsStmtSetTableReadOnly(HandleSql, ADS_CURSOR_READONLY);
            if (lRet != 0)
            {
                ObdalinObject64.Log.Error = ConvertADSErrNumToString(lRet);
            }

            lRet = AdsStmtSetTableLockType(HandleSql, ADS_COMPATIBLE_LOCKING);
            if (lRet != 0)
            {
                ObdalinObject64.Log.Error = ConvertADSErrNumToString(lRet);
            }

            lRet = AdsGetDeleted(out CurrentDeletedExtractState);
            if (lRet != 0)
            {
                ObdalinObject64.Log.Error = ConvertADSErrNumToString(lRet);
            }


            // add detection with password file
            // increase table (includes Query's Cursor):: ACTTOT, CODEVAT
            int iOpenCount = GetNumberOfOpenTables();
            if (HandleLen <= iOpenCount)
            {
                HandleLen = iOpenCount + 1;
            }

            // point on Hle len
            int* plus = &HandleLen;

            // define Handle File
            IntPtr[] hndls = new IntPtr[HandleLen];
            // The handles open before execution are recorded below in alltableshandle, so tables
            // the statement opens itself can be told apart afterwards.
            lRet = AdsGetAllTables(hndls, plus); // get open handles

            if (lRet != 0)
            {
                if (lRet == 5005) /*bad count*/
                {
                    hndls = null;
                    hndls = new IntPtr[HandleLen];
                    lRet = AdsGetAllTables(hndls, plus); // get open handles
                }
                else
                {
                    ObdalinObject64.Log.Error = ConvertADSErrNumToString(lRet);
                }
            }



            for (int i = 0; i < *plus; i++)
            {
                // Each handle is wrapped in $ signs, for example "$4096$", so a later search for
                // "$40$" cannot match inside a longer number.
                alltableshandle = alltableshandle + "$" + hndls[i].ToString() + "$";

                // get open Handle
                // get the alias in the magic string opened (returned length 8 min)
                AliasLen = ADS_INTEGER;
                FileAlias = Tools.InsertCharInString("", ' ', AliasLen);
                int* psAliasLen = &AliasLen;
                string strHandle = GetTableAliasFromHandle(hndls[i], psAliasLen);

                // The alias is cut to the length the engine wrote back and uppercased, so bracket
                // matching ignores letter case.
                if (strHandle != "")
                {
                    FileAlias = strHandle.Substring(0, AliasLen).ToUpper();
                }

                // For example, with ACF open, "select * from [acf] where name='x'" becomes SELECT
                // * FROM followed by ACF's quoted universal path and WHERE NAME='X'. The whole
                // statement is uppercased, literals included.
                strPasswordUsed = "";
                // check SqlStatement include Alias
                if (!(SqlStatement.ToUpper().IndexOf("[" + FileAlias.ToUpper() + "]") == -1))
                {
                    //- Set the alias's name in the sql statement with the DBfile's name
                    SqlStatement = SqlStatement.ToUpper().Replace("[" + FileAlias.ToUpper() + "]", "\"" + Tools.GetUniversalPath(BaseName(FileAlias)) + "\"");

                    //- Apply selected password
                    if (FileIsEncrypted(FileAlias))
                    {
                        // if the request is for the USERS (this case for the new menu) 
                        if (FileAlias.ToUpper() == "USERS")
                        {
                            //- Modifier pour accepter les compte passe dossier
                            MainPath = Tools.GetObdaLinMainPath();
                            // For USERS, the key comes from the Install Serial in the settings
                            // file of the user folder when one exists there, and otherwise from
                            // the main settings file. CurrentIniFile is pointed back at the main
                            // file afterwards, and MainPath is updated along the way.
                            CurrentIniFile.FileName = MainPath + "\\obdalin.ini";

                            sUserPath = CurrentIniFile.UserDbfPath;
                            if (File.Exists(sUserPath + "\\obdalin.ini"))
                            {
                                CurrentIniFile.FileName = sUserPath + "\\obdalin.ini";
                            }

                            strPasswordUsed = CurrentIniFile.ReadValue("Install", "Serial");
                            // The last seven characters of the serial are the key; a serial
                            // shorter than seven characters throws, and nothing here catches it.
                            strPasswordUsed = strPasswordUsed.Substring(strPasswordUsed.Length - 7);

                            // A voir ensuite comment il a ete enregistre ...
                            //- ensuite on remet l'ini dossier
                            CurrentIniFile.FileName = MainPath + "\\obdalin.ini";
                        }
                        else // Utilisation du password en dur codé en dur du dossier
                        {
                            // Other encrypted tables use the ProtectBy value of CurrentSocParam;
                            // when it is empty, no key is set for them.
                            if (CurrentSocParam.ProtectBy != "")
                            {
                                strPasswordUsed = CurrentSocParam.ProtectBy;
                            }
                        }

                        if (strPasswordUsed.Trim() != "")
                        {
                            // The key is enabled for the statement and registered for the table's
                            // universal path; both failures are only logged.
                            lRet = AdsStmtEnableEncryption(HandleSql, strPasswordUsed); // set Encryption Key
                            if (lRet != 0)
                            {
                                ObdalinObject64.Log.Error = ConvertADSErrNumToString(lRet);
                            }

                            lRet = AdsStmtSetTablePassword(HandleSql, Tools.GetUniversalPath(BaseName(FileAlias)), strPasswordUsed); // set Encryption Key
                            if (lRet != 0)
                            {
                                ObdalinObject64.Log.Error = ConvertADSErrNumToString(lRet);
                            }
                        }
                    }
                }
            }

            // pas de curseur en readonly [use for Modify]
            if (SqlStatement.ToUpper().IndexOf("{STATIC}") == -1 && SqlStatement.ToUpper().Trim().StartsWith("SELECT"))
            {
                // A SELECT without {STATIC} becomes "SELECT {static} " followed by everything
                // after the first six characters of the trimmed text. For example, "SELECT NAME
                // FROM X" becomes "SELECT {static}  NAME FROM X".
                FileAlias = SqlStatement.Trim();
                SqlStatement = "SELECT {static} " + FileAlias.Substring(6);
            }

            // with no params
            Byte[] StatementSql = new Byte[SqlStatement.Length];
            StatementSql = new ASCIIEncoding().GetBytes(SqlStatement);
            // A failed prepare is logged and execution is still attempted; the execute result
            // alone decides success.
            lRet = AdsPrepareSQL(HandleSql, StatementSql); // set Sql Query
            if (lRet != 0)
            {
                ObdalinObject64.Log.Error = ConvertADSErrNumToString(lRet);
            }

            lRet = AdsExecuteSQL(HandleSql, out HandleCursor); // Set HandleCursor
            if (lRet != 0)
            {
                ObdalinObject64.Log.Error = ConvertADSErrNumToString(lRet);
            }

            // ReturnValue is "statement,cursor" in decimal, for example "1234,5678". Callers use
            // the cursor part as a numeric alias for ActivateAlias, IsAlias and CloseAlias.
            if (lRet == 0)
            {
                //- store handle
                ReturnValue = $"{HandleSql},{HandleCursor}";

                // define this new handle HandleCursor for as magic SQL with {Static} handle
                lRet = AdsSetHandleLong(HandleCursor, ADS_CURSOR); // set 5 for Static Recorset
                if (lRet != 0)
                {
                    ObdalinObject64.Log.Error = ConvertADSErrNumToString(lRet);
                }

                // Fix delete record with Query Builder
                HandleLen = 99;
                // The open list is read again after execution. Any non-zero handle that is not the
                // cursor and is missing from alltableshandle was opened by the statement and is
                // tagged 9, so CloseAlias takes the cursor path for it.
                iOpenCount = GetNumberOfOpenTables();
                if (HandleLen <= iOpenCount)
                {
                    HandleLen = iOpenCount + 1;
                }

                plus = &HandleLen;
                hndls = new IntPtr[HandleLen];
                try
                {
                    lRet = AdsGetAllTables(hndls, plus); // get open handles   
                    if (lRet == 5005) /*bad count*/
                    {
                        hndls = null;
                        hndls = new IntPtr[HandleLen];
                        lRet = AdsGetAllTables(hndls, plus); // get open handles
                    }
                }
                catch (System.Runtime.InteropServices.COMException e)
                {
                    System.Console.WriteLine(e.Message);
                }


                // HandleLen is the count the engine wrote back, because plus points at it.
                for (int i = 0; i < HandleLen; i++)
                {
                    if (!(hndls[i] == HandleCursor) && !(hndls[i] == IntPtr.Zero))
                    {
                        if (alltableshandle.IndexOf("$" + hndls[i].ToString() + "$") == -1)
                        {
                            AdsSetHandleLong(hndls[i], 9); // set 9 for system cursor
                        }
                    }
                }
            }
            else
            {
                // Failures are logged here only for the local connection. The statement is closed.
                if (HandleConnection == HandleLocalConnection)
                {
                    if (lRet != 0)
                    {
                        ObdalinObject64.Log.Error = ConvertADSErrNumToString(lRet);
                    }
                }
                // The statement is closed on failure, so the caller has nothing to release.
                AdsCloseSQLStatement(HandleSql);
            }
            return ReturnValue;
        }

        /// <summary>
        /// Reports whether a query with this name is stored. When nFormNum is given, it is appended
        /// to the name before the key is built. The key comes from Tools.InsertCharInString with '
        /// ' and 25, is uppercased, and must equal a stored Name exactly.
        /// </summary>
        public bool IsQuery(string QueryName, object nFormNum = null)
        {
            // nFormNum for compatibility
            string The_Key = "";
            string The_NewKey = "";

            if (nFormNum == null)
                The_Key = Tools.InsertCharInString(QueryName, ' ', MAX_STR_LEN).ToUpper();
            else
                The_Key = Tools.InsertCharInString(QueryName + nFormNum.ToString().Trim(), ' ', MAX_STR_LEN).ToUpper();

            // The key stays "UnKnown" when nothing matches, which makes the final comparison fail.
            The_NewKey = "UnKnown";

            if (colAdsQuery != null)
            {
                if (colAdsQuery.Count > 0)
                {
                    QueryClass item = colAdsQuery.Find(query => query.Name == The_Key);
                    if (item != null)
                        The_NewKey = Tools.InsertCharInString(item.Name, ' ', MAX_STR_LEN);
                }
            }
            else
            {
                ObdalinObject64.Log.Error = "Ads query collection is empty";
                return false;
            }

            if (The_NewKey != The_Key) return false;

            return true;
        }

        /// <summary>
        /// Cursor over the SYSTEM user's rows opened by LoadPathCursor; it stays zero until then.
        /// </summary>
        protected IntPtr m_HandlePathSqlCursor = IntPtr.Zero;

        // update handle every 30 mins
        public virtual void LoadPathCursor(bool ForceReload = false)
        {
            // Opens, once per instance unless ForceReload, a static cursor over the SYSTEM rows of
            // USERS ordered by CODESOC. It uses the start-user connection when that is set, else
            // the local one. If the cursor has no index, it is closed and rebuilt with a UNION
            // that adds one row per USERS record carrying Z-filled CODESOC and PATH values. The
            // alias current on entry is reactivated.
            string strSql = "";
            IntPtr HandleConnection = IntPtr.Zero;
            string CurrentAlias = GetCurrentAlias();

            if (IsAlias(m_HandlePathSqlCursor.ToString()) && ForceReload == false)
            {
                // second access to path cursor
                return;
            }

            // close previous
            if (IsAlias(m_HandlePathSqlCursor.ToString())) CloseAlias(m_HandlePathSqlCursor.ToString());

            if (!(HandleStartUserInClientServerConnection == IntPtr.Zero))
                HandleConnection = HandleStartUserInClientServerConnection;
            else
                HandleConnection = HandleLocalConnection;



            // The name literal is SYSTEM followed by spaces up to 15 characters.
            strSql =
                "select ROWID,CODESOC,PATH from [USERS] where NAME ='SYSTEM         ' ORDER BY CODESOC";

            strSql = ExecuteSQL(strSql, false, HandleConnection);

            if (strSql != "")
            {
                // The cursor part of "statement,cursor" becomes the new handle.
                m_HandlePathSqlCursor = Tools.ConvertStringToIntPtr(Tools.GetItemFromList(strSql, 2));

                // index cursor is deleted after rescue
                // go first record return error = ADS_INDEX_CORRUPTED
                if (CursorIndexHandle(m_HandlePathSqlCursor) == IntPtr.Zero)
                {
                    CloseAlias(m_HandlePathSqlCursor);
                    strSql =
                        "select ROWID,CODESOC,PATH from [USERS] where NAME ='SYSTEM         ' UNION SELECT ROWID,'ZZZZZZZZZZZZZZZ','ZZZZZZZZZZZZZZZ' from [USERS] ORDER BY CODESOC";
                    strSql = ExecuteSQL(strSql, false, HandleConnection);

                    if (strSql != "")
                    {
                        m_HandlePathSqlCursor = Tools.ConvertStringToIntPtr(Tools.GetItemFromList(strSql, 2));
                        
                    }

                }

            }
            // An empty alias makes ActivateAlias return without any change.
            ActivateAlias(CurrentAlias);

        }

        /// <summary>
        /// Identifies the engine as "ADVANTAGE"; derived classes can override it.
        /// </summary>
        public virtual string Version()
        {
            return "ADVANTAGE";
        }

        /// <summary>
        /// True only when a dossier connection exists and the engine reports it as remote (2); a
        /// failed query gives false.
        /// </summary>
        public virtual bool IsClientServer()
        {
            int lRet = 0;
            IntPtr lConnectType;
            //*-- ADS_REMOTE_SERVER means "Client/Server Mode" in ADS.  
            if (!(HandleDossierConnection == IntPtr.Zero))
            {
                lRet = AdsGetConnectionType(HandleDossierConnection, out lConnectType);
                if (lRet.Equals(0))
                {
                    if (lConnectType.ToInt32().Equals(ADS_REMOTE_SERVER))
                    {
                        return true;
                    }

                    return false;
                }
            }
            return false;
        }

        /// <summary>
        /// True only when a dossier connection exists and the engine reports it as the AIS type
        /// (4); a failed query gives false.
        /// </summary>
        public virtual bool IsInternetServer()
        {
            int lRet = 0;
            IntPtr lConnectType;

            if (!(HandleDossierConnection == IntPtr.Zero))
            {
                lRet = AdsGetConnectionType(HandleDossierConnection, out lConnectType);
                if (lRet.Equals(0))
                {
                    if (lConnectType.ToInt32().Equals(ADS_AIS_SERVER))
                    {
                        return true;
                    }

                    return false;
                }
            }
            return false;
        }

        /// <summary>
        /// With AllConnectionsBeforeQuit, the dossier, local and start-user connections are
        /// disconnected and zeroed without closing tables first. Otherwise all tables are closed
        /// through FileCloseAll, and the dossier connection is dropped unless it is the same handle
        /// as the start-user connection. The dossier handle is zeroed either way, so the next
        /// OpenFile reconnects.
        /// </summary>
        public virtual void Disconnect(bool AllConnectionsBeforeQuit = false)
        {
            int lRet = 0;

            if (AllConnectionsBeforeQuit)
            {
                if (!(HandleDossierConnection == IntPtr.Zero))
                {
                    lRet = AdsDisconnect(HandleDossierConnection);
                    HandleDossierConnection = IntPtr.Zero;
                }

                if (!(HandleLocalConnection == IntPtr.Zero))
                {
                    lRet = AdsDisconnect(HandleLocalConnection);
                    HandleLocalConnection = IntPtr.Zero;
                }

                if (!(HandleStartUserInClientServerConnection == IntPtr.Zero))
                {
                    lRet = AdsDisconnect(HandleStartUserInClientServerConnection);
                    HandleStartUserInClientServerConnection = IntPtr.Zero;
                }

            }
            else
            {
                FileCloseAll(false);

                if (!(HandleDossierConnection == IntPtr.Zero) && (HandleDossierConnection != HandleStartUserInClientServerConnection))
                {
                    lRet = AdsDisconnect(HandleDossierConnection);
                }
                HandleDossierConnection = IntPtr.Zero;
            }
        }

        public void RemoveQuery(string QueryName)
        {
            string The_Key = "";
            string The_NewKey = "";

            // The key is the uppercased name passed through Tools.InsertCharInString with 25;
            // The_NewKey is empty, so appending it changes nothing.
            The_Key = Tools.InsertCharInString(QueryName.ToUpper() + The_NewKey, ' ', MAX_STR_LEN);
            QueryClass query = colAdsQuery.Find(query2 => query2.Name == The_Key);
            if (query != null)
            {
                colAdsQuery.Remove(query);
            }
        }

        /// <summary>
        /// Filter text of the current table as the engine reports it, cut to the returned length.
        /// An empty result makes SelectionRecCount take its index count path.
        /// </summary>
        private unsafe string CurrentFilterExpression
        {
            get
            {
                string s;
                int lRet = 0;
                int lusLen = 255;
                int* plusLen = &lusLen;
                byte[] pBuff = new byte[lusLen];

                lRet = AdsGetFilter(CurrentSelectedFileHandle, pBuff, plusLen); 
                if (lRet != 0)
                {
                    ObdalinObject64.Log.Error = ConvertADSErrNumToString(lRet);
                }

                s = new ASCIIEncoding().GetString(pBuff);
                return s.Substring(0, lusLen);
            }
        }

        /// <summary>
        /// Returns a one-line description of a field of a known table in the language chosen by
        /// WbLanguage. Unknown tables and fields give "". For ACF, CSF and ANT, some fields not in
        /// the lists are resolved from CurrentSocParam or socParam and returned directly, bypassing
        /// the language choice.
        /// </summary>
        public string GetFieldDescription(string Alias_name, string Field_name, SocParam socParam = null)
        {
            var h = "";
            var n = "";
            var s = "";
            var desc_res = "";

            string temp_fieldname;
            int icpt;

            // Table and field names are compared in upper case.
            switch (Alias_name.ToUpper())
            {
                case "ACF":
                    switch (Field_name.ToUpper())
                    {
                        case "TYPE":
                            h = "Type du compte (3=Normal,9=Titre)";
                            n = "Rekeningstype (3=gewone rek.,9=titelrek.)";
                            s = "Account type (3=Normal,9=Heading)";
                            break;
                        case "NUMBER":
                            h = "Numéro";
                            n = "Nummer";
                            s = "Number";
                            break;
                        case "NAME11":
                            h = "Libellé du compte, 1er exercice";
                            n = "Omschrijving v.d. rek. 1ste boekjaar";
                            s = "Account title, 1st bookyear";
                            break;
                        case "NAME12":
                            h = "Libellé du compte, 2ème exercice";
                            n = "Omschrijving v.d. rek. 2de boekjaar";
                            s = "Account title, 2nd bookyear";
                            break;
                        case "NAME21":
                            h = "Libellé alternatif, 1er exercice";
                            n = "Tweede omschrijving 1ste boekjaar";
                            s = "Alternative label, 1st bookyear";
                            break;
                        case "NAME22":
                            h = "Libellé alternatif, 2ème exercice";
                            n = "Tweede omschrijving 2de boekjaar";
                            s = "Alternative label, 2nd bookyear";
                            break;
                        case "ISINBY1":
                            h = "Présent dans 1er exercice";
                            n = "Aanwezig in 1ste boekjaar";
                            s = "Exists in 1st bookyear";
                            break;
                        case "ISINBY2":
                            h = "Présent dans 2ième exercice";
                            n = "Aanwezig in 2de boekjaar";
                            s = "Exists in 2nd bookyear";
                            break;
                        case "CATEGORY":
                            h = "Catégorie";
                            n = "Categorie";
                            s = "Category";
                            break;
                        case "DEBCREDFLT":
                            h = "Sens d'imputation par défaut lors de l'encodage (Débit/Crédit/Blank)";
                            n = "Default boekingsrichting tijdens het invoeren (Debet/Credit/Blanco)";
                            s = "Meaning imputation by default when encoding (Debit/Credit/Blank)";
                            break;
                        case "ISTOMATCH":
                            h = "Compte Lettrable";
                            n = "Matchbare rek.";
                            s = "Matched account";
                            break;
                        case "CENTRALID":
                            h = "Code centralisateur multiple (Client: de C1 à C9, ou Fournisseur: de S1 à S9, Financier: F + code journal financier, TVA: V + code mentionné dans le fichier TVA, REP67: compte de réouverture annuelle, Différence de paiement : P + code mnémonique, Facturation: I + code mnémonique)";
                            n = "Code centraliserende rekening (Klant: C1->C9, Leverancier: S1->S9, Financiele rek.:F + financieel dagboekcode, BTW: V + de in het btw-bestand vermelde code, REP67: rek. voor jaarlijkse heropening, Betalingsverschil: P + geheugencode, Facturatie: I + geheugencode)";
                            s = "Multiple posting-up account (Customer: from C1 to C9, or supplier: from S1 to S9, Cash book: F + cash daybook code, VAT: V + code selected in the VAT file, REP67: annual reopening account, payment difference : P + mnemonic code, Invoicing: I + mnemonic code)";
                            break;
                        case "ISLOCKED":
                            h = "Compte bloqué, non imputable";
                            n = "Geblokkeerde rekening";
                            s = "Locked account, not attribute";
                            break;
                        case "ISPRINTSUM":
                            h = "Impression résumée";
                            n = "Verkorte afdruk";
                            s = "Summarized printing";
                            break;
                        case "VATCODE":
                            h = "Code TVA par défaut";
                            n = "Default BTW code";
                            s = "VAT code by default";
                            break;
                        case "CURRENCY":
                            h = "Devise (uniquement centralisateur financier en devise)";
                            n = "Vreemde valuta (uitsluitend centraliserende rek. voor financieel dagboek in valuta)";
                            s = "Currency (only financial posting-up account in currency)";
                            break;
                        case "CNCYONLY":
                            h = "Uniquement devise";
                            n = "Enkel vreemde valuta's";
                            s = "Only currency";
                            break;
                        case "TOTDEB1":
                            h = "Total débit ex. 1";
                            n = "Totaal debet bkj. 1";
                            s = "Total debit bk. 1";
                            break;
                        case "TOTDEB2":
                            h = "Total débit ex. 2";
                            n = "Totaal debet bkj. 2";
                            s = "Total debit bk. 2";
                            break;
                        case "TOTCRE1":
                            h = "Total crédit ex. 1";
                            n = "Totaal credit bkj. 1";
                            s = "Total credit bk. 1";
                            break;
                        case "TOTCRE2":
                            h = "Total crédit ex. 2";
                            n = "Totaal credit bkj. 2";
                            s = "Total credit bk. 2";
                            break;
                        case "TOTDEBTMP1":
                            h = "Total débit temporaire ex. 1 (inutilisé)";
                            n = "Totaal debet voorlopige verrichtingen bkj. 1 (niet gebruikt)";
                            s = "Temporary total debit bk. 1 (unused)";
                            break;
                        case "TOTCRETMP1":
                            h = "Total crédit temporaire ex. 1 (inutilisé)";
                            n = "Totaal credit voorlopige verrichtingen bkj. 1 (niet gebruikt)";
                            s = "Temporary total credit bk. 1 (unused)";
                            break;
                        case "TOTDEBTMP2":
                            h = "Total débit temporaire ex. 2 (inutilisé)";
                            n = "Totaal debet voorlopige verrichtingen bkj. 2 (niet gebruikt)";
                            s = "Temporary total debit bk. 2 (unused)";
                            break;
                        case "TOTCRETMP2":
                            h = "Total crédit temporaire ex. 2 (inutilisé)";
                            n = "Totaal credit voorlopige verrichtingen bkj. 2 (niet gebruikt)";
                            s = "Temporary total credit bk. 2 (unused)";
                            break;
                        case "TOTCUR1":
                            h = "Total en devise ex. 1";
                            n = "Totaal in vreemde valuta bkj. 1";
                            s = "Total in currency bk. 1";
                            break;
                        case "TOTCUR2":
                            h = "Total en devise ex. 2";
                            n = "Totaal in vreemde valuta bkj. 2";
                            s = "Total in currency bk. 2";
                            break;
                        case "MEMOTYPE":
                            h = "Mémo associé (Blank=pas de mémo, 1=m. standard, 2=m. urgent)";
                            n = "Verbonden memo (Blanco=geen memo, 1=gewone m., 2=dringende m.)";
                            s = "Binding memo (Blank=no memo, 1=standard m., 2=urgent m.)";
                            break;
                        case "ISDOC":
                            h = "Document scanné attaché";
                            n = "Verbonden gescande document";
                            s = "Attached scanned document";
                            break;
                        case "ISANALYT":
                            h = "Plan analytique concerné (1=obligatoire,0=non concerné)";
                            n = "Betrokken analytisch plan (1=verplicht,0=niet betrokken)";
                            s = "Analytical section affected (1=mandatory,0=not affected)";
                            break;
                        case "ACCBILDB":
                            h = "Compte de reclassement bilan interne si solde débiteur";
                            n = "Herindelingrekening voor de interne balans indien debitsaldo";
                            s = "Internal balance sheet filing account if debit balance";
                            break;
                        case "ACCBILCD":
                            h = "Compte de reclassement bilan interne si solde créditeur";
                            n = "Herindelingrekening voor de interne balans indien creditsaldo";
                            s = "Internal balance sheet filing account if credit balance";
                            break;
                        case "ACCBNBDB":
                            h = "Compte de reclassement bilan BNB si solde débiteur";
                            n = "Herindelingrekening voor de NBB balans indien debitsaldo";
                            s = "BNB balance sheet filing account if debit balance";
                            break;
                        case "ACCBNBCD":
                            h = "Compte de reclassement bilan BNB si solde créditeur";
                            n = "Herindelingrekening voor de NBB balans indien creditsaldo";
                            s = "BNB balance sheet filing account if credit balance";
                            break;
                        case "F28150":
                            h = "Fiches 281.50 (1 = Commissions; 2 = Honoraires; 3 = Avantages; 4 = Frais; 5 = à préciser)";
                            n = "Fiches 281.50 (1 = Commissies; 2 = Erelonen; 3 = Voordelen; 4 = Kosten; 5 = te bepalen)";
                            s = "Cards 281.50 (1 = Commissions; 2 = Fees; 3 = Benefits; 4 = Costs; 5 = to define)";
                            break;

                        // ACF fields not listed here are searched among the GEN zone names,
                        // counting from 0 while below SigGlParamZoneCount, and the TIT1 value of
                        // the matching zone is returned. For example, if zone 2's NAME is
                        // "NAME13", a request for "name13" returns zone 2's TIT1.
                        default:
                            // the NAME## depends of the general account file parameters
                            icpt = 0;
                            while (icpt < CurrentSocParam.SigGlParamZoneCount)
                            {
                                temp_fieldname = CurrentSocParam.GetSigParamItemValue("GEN", "NAME", icpt);
                                if (temp_fieldname.ToUpper().Trim() == Field_name.ToUpper())
                                {
                                    return CurrentSocParam.GetSigParamItemValue("GEN", "TIT1", icpt);
                                }
                                else
                                    icpt += 1;
                            }
                            break;

                    }
                    break;
                case "CSF":
                    switch (Field_name.ToUpper())
                    {
                        case "NUMBER":
                            h = "Numéro";
                            n = "Nummer";
                            s = "Number";
                            break;
                        case "TYPE":
                            h = "Type (Client=1, Fournisseur=2)";
                            n = "Type (Klant=1, Leverancier=2)";
                            s = "Type (Customer=1, Supplier=2)";
                            break;
                        case "NAME1":
                            h = "Nom";
                            n = "Naam";
                            s = "Name";
                            break;
                        case "NAME2":
                            h = "Contact";
                            n = "Contact";
                            s = "Contact";
                            break;
                        case "CIVNAME1":
                            h = "Civilité Nom";
                            n = "Aanspreektitel Naam";
                            s = "Civility Name";
                            break;
                        case "CIVNAME2":
                            h = "Civilité Contact";
                            n = "Aanspreektitel Contact";
                            s = "Civility Contact";
                            break;
                        case "ADRESS1":
                            h = "Adresse 1";
                            n = "Adres 1";
                            s = "Address 1";
                            break;
                        case "ADRESS2":
                            h = "Adresse 2";
                            n = "Adres 2";
                            s = "Address 2";
                            break;
                        case "VATCAT":
                            h = "Catégorie TVA (Assujetti, Exonéré, ...)";
                            n = "BTW categorie (BTWplichtig, vrijgesteld, ...)";
                            s = "VAT category (VAT liable, Zero-rated, ...)";
                            break;
                        case "COUNTRY":
                            h = "Pays (voir table pays)";
                            n = "Land (zie tabel)";
                            s = "Country (see country table)";
                            break;
                        case "VATNUMBER":
                            h = "Numéro de TVA";
                            n = "BTW nummer";
                            s = "VAT number";
                            break;
                        case "PAYCODE":
                            h = "Code conditions de paiement (30F, ...)";
                            n = "Betalingstermijn (30F, ...)";
                            s = "Payment terms code (30F, ...)";
                            break;
                        case "TELNUMBER":
                            h = "Téléphone";
                            n = "Telefoon";
                            s = "Telephone";
                            break;
                        case "FAXNUMBER":
                            h = "Fax";
                            n = "Fax";
                            s = "Fax";
                            break;
                        case "BNKACCNT":
                            h = "Compte bancaire";
                            n = "Bankrekening";
                            s = "Bank account";
                            break;
                        case "ZIPCODE":
                            h = "Code Postal";
                            n = "Postcode";
                            s = "Post code";
                            break;
                        case "CITY":
                            h = "Localité";
                            n = "Woonplaats";
                            s = "Locality";
                            break;
                        case "DEFLTPOST":
                            h = "Compte général d'imputation par défaut ou référence dictionnaire";
                            n = "Default boekingsrekening of sjabloonreferentie";
                            s = "General allocation account by default or dictionary reference";
                            break;
                        case "LANG":
                            h = "Langue";
                            n = "Taal";
                            s = "Langauge";
                            break;
                        case "CATEGORY":
                            h = "Catégorie";
                            n = "Categorie";
                            s = "Category";
                            break;
                        case "CENTRAL":
                            h = "Compte centralisateur";
                            n = "Centraliserende rekening";
                            s = "Posting-up account";
                            break;
                        case "VATCODE":
                            h = "Code TVA par défaut";
                            n = "Default BTW code";
                            s = "VAT code by default";
                            break;
                        case "CURRENCY":
                            h = "Devise";
                            n = "Vreemde valuta";
                            s = "Currency";
                            break;
                        case "LASTREMLEV":
                            h = "Dernier niveau de rappel";
                            n = "Laatste aanmaningsniveau";
                            s = "Last level reminder";
                            break;
                        case "LASTREMDAT":
                            h = "Date dernier rappel";
                            n = "Datum laatste aanmaning";
                            s = "Last date reminder";
                            break;
                        case "TOTDEB1":
                            h = "Total débit ex. 1";
                            n = "Totaal debet bkj. 1";
                            s = "Total debit bk. 1";
                            break;
                        case "TOTCRE1":
                            h = "Total crédit ex. 1";
                            n = "Totaal credit bkj. 1";
                            s = "Total credit bk. 1";
                            break;
                        case "TOTDEB2":
                            h = "Total débit ex. 2";
                            n = "Totaal debet bkj. 2";
                            s = "Total debit bk. 2";
                            break;
                        case "TOTDEBTMP1":
                            h = "Total débit temporaire ex. 1 (inutilisé)";
                            n = "Totaal debet voorlopige verrichtingen bkj. 1 (niet gebruikt)";
                            s = "Temporary total debit bk. 1 (unused)";
                            break;
                        case "TOTCRETMP1":
                            h = "Total crédit temporaire ex. 1 (inutilisé)";
                            n = "Totaal credit voorlopige verrichtingen bkj. 1 (niet gebruikt)";
                            s = "Temporary total credit bk. 1 (unused)";
                            break;
                        case "TOTDEBTMP2":
                            h = "Total débit temporaire ex. 2 (inutilisé)";
                            n = "Totaal debet voorlopige verrichtingen bkj. 2 (niet gebruikt)";
                            s = "Temporary total debit bk. 2 (unused)";
                            break;
                        case "TOTCRETMP2":
                            h = "Total crédit temporaire ex. 2 (inutilisé)";
                            n = "Totaal credit voorlopige verrichtingen bkj. 2 (niet gebruikt)";
                            s = "Temporary total credit bk. 2 (unused)";
                            break;
                        case "TOTCRE2":
                            h = "Total crédit ex. 2";
                            n = "Totaal credit bkj. 2";
                            s = "Total credit bk. 2";
                            break;
                        case "ISLOCKED":
                            h = "Compte bloqué";
                            n = "Geblokkeerde rekening";
                            s = "Locked account";
                            break;
                        case "MEMOTYPE":
                            h = "Mémo attaché (blanc = pas de mémo; 1 = avec mémo; 2 = avec mémo URGENT)";
                            n = "Verbonden memo (blanco = geen memo; 1 = met memo; 2 = met DRINGENDE memo)";
                            s = "Binding memo (Blank = no memo; 1 = with memo; 2 = with URGENT memo)";
                            break;
                        case "ISDOC":
                            h = "Document attaché";
                            n = "Verbonden document";
                            s = "Attached document";
                            break;
                        case "F28150":
                            h = "Fiches 281.50 (1 = Commissions; 2 = Honoraires; 3 = Avantages; 4 = Frais; 5 = à préciser)";
                            n = "Fiches 281.50 (1 = Commissies; 2 = Erelonen; 3 = Voordelen; 4 = Kosten; 5 = te bepalen)";
                            s = "Cards 281.50 (1 = Commissions; 2 = Fees; 3 = Benefits; 4 = Costs; 5 = to define)";
                            break;
                        case "WBMODIFIED":
                            h = "True = modifié ou ajouté en comptabilié nécessitant une mise à jour dans Logistics";
                            n = "True = wijziging of toevoeging in de boekhouding die een update van de gegevens in Logistics vereisen";
                            s = "True = modified or added in the accounting and which need an update into Logistics";
                            break;
                        case "BICAUTO":
                            h = "Numéro de BIC";
                            n = "BIC nummer";
                            s = "BIC number";
                            break;
                        case "IBANAUTO":
                            h = "Numéro d'IBAN";
                            n = "IBAN nummer";
                            s = "IBAN number";
                            break;

                        // CSF zones are counted from 1 up to and including SigCSParamZoneCount,
                        // unlike the ACF loop, which starts at 0.
                        default:
                            // the NAME## depends of CSF file parameters
                            icpt = 1;
                            while (icpt <= CurrentSocParam.SigCSParamZoneCount)
                            {
                                temp_fieldname = CurrentSocParam.GetSigParamItemValue("CLIFOU", "NAME", icpt);
                                if (temp_fieldname.ToUpper().Trim() == Field_name.ToUpper())
                                {
                                    return CurrentSocParam.GetSigParamItemValue("CLIFOU", "TIT1", icpt);
                                }
                                else
                                {
                                    icpt += 1;
                                }
                            }
                            break;
                    }
                    break;
                case "ACT":
                    switch (Field_name.ToUpper())
                    {
                        case "DOCTYPE":
                            h = "Type de document (1=Client,2=Fournisseur,3=Général,4=TVA 0%)";
                            n = "Documenttype (1=Klant,2=Leverancier,3=Algemene rek,4=BTW 0%)";
                            s = "Document type (1=Customer,2=Supplier,3=General,4=VAT 0%)";
                            break;
                        case "DBKCODE":
                            h = "Code journal ";
                            n = "Dagboekcode ";
                            s = "Daybook ";
                            break;
                        case "DBKTYPE":
                            h = "Type journal (0=ACH,1=NCACH,2=VEN,3=NCVEN,4=FIN,5=OD)";
                            n = "Dagboektype (0=AANK,1=CNAANK,2=VERK,3=CNVERK,4=FIN,5=DP)";
                            s = "Daybook type (0=PURC,1=CNPURC,2=SAL,3=CNSAL,4=FIN,5=MO)";
                            break;
                        case "DOCNUMBER":
                            h = "Numéro document";
                            n = "Document nummer";
                            s = "Document number";
                            break;
                        case "DOCORDER":
                            h = "Num. d'ordre d'écriture financiers/Od (998,999=contrepartie OD/Fin)";
                            n = "Volgnum. verrichting fin./dp dagboeken (998,999=tegenboekingsrek. DP/Fin)";
                            s = "Order number of transactions cash book/MO (998,999=counterpart MO/Fin)";
                            break;
                        case "OPCODE":
                            h = "Code opération interne";
                            n = "Verrichtingscode";
                            s = "Internal operation code";
                            break;
                        case "ACCOUNTGL":
                            h = "Compte général";
                            n = "Algemene rekening";
                            s = "General account";
                            break;
                        case "ACCOUNTRP":
                            h = "Référence tiers";
                            n = "Derde referentie";
                            s = "Third reference";
                            break;
                        case "BOOKYEAR":
                            h = "Année comptable";
                            n = "Boekjaar";
                            s = "Accounting year";
                            break;
                        case "PERIOD":
                            h = "Période (mm)";
                            n = "Periode (mm)";
                            s = "Period (mm)";
                            break;
                        case "DATE":
                            h = "Date opération (financier/od)";
                            n = "Verrichtingsdatum (financieel/dp)";
                            s = "Operation date (cash book/mo)";
                            break;
                        case "DATEDOC":
                            h = "Date pièce comptable";
                            n = "Documentdatum";
                            s = "Accounting doc. date";
                            break;
                        case "DUEDATE":
                            h = "Date d'échéance";
                            n = "Vervaldatum";
                            s = "Due date";
                            break;
                        case "COMMENT":
                            h = "Commentaire";
                            n = "Commentaar";
                            s = "Comment";
                            break;
                        case "COMMENTEXT":
                            h = "Commentaire (Jn. achats = com. de paiement/(VCS)) + zone de travail financier)";
                            n = "Commentaar (Aank. db.= betaling verm./(OGM)) + werkzone voor fin. dagboeken)";
                            s = "Comment (Db. purchase = payment com./(VCS)) + work area cash booking)";
                            break;
                        case "AMOUNT":
                            h = "Montant en BEF si encodé en exercice BEF";
                            n = "Bedrag in BEF indien ingebracht in een boekjaar in BEF";
                            s = "Amount in BEF if encoded with a BEF bookyear";
                            break;
                        case "AMOUNTEUR":
                            h = "Montant en euro";
                            n = "Bedrag in euro";
                            s = "Amount in euro";
                            break;
                        case "VATBASE":
                            h = "Base imposable lors d'imput. Tva OU CA total du doc. pour rec. de type 1 et 2";
                            n = "BTW maatstaf bij BTW boeking OF globale omzet van het doc. voor type 1 en 2";
                            s = "Taxable amount for VAT allocation OR total turnover of doc. for rec. type 1 and 2";
                            break;
                        case "VATCODE":
                            h = "Code TVA";
                            n = "BTW code";
                            s = "VAT code";
                            break;
                        case "CURRAMOUNT":
                            h = "Montant en devise";
                            n = "Bedrag in vreemde valuta";
                            s = "Amount in currency";
                            break;
                        case "CURRCODE":
                            h = "Code devise";
                            n = "Vreemde valuta code";
                            s = "Currency code";
                            break;
                        case "CUREURBASE":
                            h = "Base euro/monnaie";
                            n = "Maatstaf euro/vreemde valuta";
                            s = "Base euro/currency";
                            break;
                        case "VATTAX":
                            h = "Montant TVA";
                            n = "BTW bedrag";
                            s = "Amount VAT";
                            break;
                        case "VATIMPUT":
                            h = "Référence code TVA dans la partie imputation";
                            n = "Referentie van de BTW code in het boekingsgedeelte";
                            s = "VAT reference code in allocation section";
                            break;
                        case "CURRATE":
                            h = "Cours de la devise";
                            n = "Wisselkoers";
                            s = "Currency course";
                            break;
                        case "REMINDLEV":
                            h = "Niveau de rappel";
                            n = "Aanmaningsniveau";
                            s = "Reminder level";
                            break;
                        case "MATCHNO":
                            h = "Numéro de réconciliation";
                            n = "Matchnummer";
                            s = "Reconciliation number";
                            break;
                        case "OLDDATE":
                            h = "Date du plus vieux doc. réconcilié";
                            n = "Datum van het oudste gematchte document";
                            s = "Oldest matched date doc.";
                            break;
                        case "ISMATCHED":
                            h = "Réconcilié ?";
                            n = "Gematcht ?";
                            s = "Matched ?";
                            break;
                        case "ISLOCKED":
                            h = "Bloqué ?";
                            n = "Geblokkeerd ?";
                            s = "Locked ?";
                            break;
                        case "ISIMPORTED":
                            h = "Ecriture importée d'un autre logiciel ?";
                            n = "Geïmporteerde verrichting ?";
                            s = "Transaction imported from an another software ?";
                            break;
                        case "ISPOSITIVE":
                            h = "Montant à soustraire";
                            n = "Af te trekken bedrag";
                            s = "Amount to substract";
                            break;
                        case "ISTEMP":
                            h = "Temporaire ?";
                            n = "Voorlopig ?";
                            s = "Temporary ?";
                            break;
                        case "MEMOTYPE":
                            h = "Mémo (blanc = pas de mémo; 1 = avec mémo; 2 = avec mémo URGENT)";
                            n = "Memo (blanco = geen memo; 1 = met memo; 2 = met DRINGENDE memo)";
                            s = "Memo (blank = no meme; 1 = with memo; 2 = with URGENT memo)";
                            break;
                        case "ISDOC":
                            h = "Document associé ?";
                            n = "Verbonden document ?";
                            s = "Attached document ?";
                            break;
                        case "DOCSTATUS":
                            h = "1=ne pas tenir cpte dans les rappels (clients) ou virements (fournisseurs)";
                            n = "1=niet in acht genomen bij de aanmaningen (kl.) of overschrijvingen (lev.)";
                            s = "1=Ignore into the reminders (customers) or transfers (suppliers)";
                            break;
                        case "DICFROM":
                            h = "";
                            n = "";
                            s = "";
                            break;

                    }
                    break;
                case "ANF":
                    switch (Field_name.ToUpper())
                    {
                        case "TYPE":
                            h = "Numéro d'ordre du plan analytique";
                            n = "Volgnummer van analytisch plan";
                            s = "Order number of analytical section";
                            break;
                        case "NUMBER":
                            h = "Référence";
                            n = "Referentie";
                            s = "Reference";
                            break;
                        case "NAME1":
                            h = "Libellé compta analytique";
                            n = "Naam van de analytische rek.";
                            s = "Analytical accounting label";
                            break;
                        case "NAME2":
                            h = "Libellé alternatif";
                            n = "Tweede omschrijving";
                            s = "Alternative label";
                            break;
                        case "CATEGORY":
                            h = "Catégorie";
                            n = "Categorie";
                            s = "Category";
                            break;
                        case "ISLOCKED":
                            h = "Bloqué ?";
                            n = "Geblokkeerd ?";
                            s = "Locked ?";
                            break;
                        case "MEMOTYPE":
                            h = "mémo associé (blank=pas de mémo, 1=mémo standard, 2=mémo URGENT)";
                            n = "verbonden memo (blanco = geen memo; 1 = met memo; 2 = DRINGENDE memo)";
                            s = "Binding memo (blank=no memo, 1=standard memo, 2 = URGENT memo)";
                            break;
                        case "EXPRESSION":
                            h = "Formule de répartition";
                            n = "Indeelsleutel";
                            s = "Distribution macro";
                            break;
                        case "TOTDEBREP":
                            h = "Total report débit exercices antérieurs";
                            n = "Totaal debet overdracht vorige boekjaren";
                            s = "Total debit report of prior daybooks";
                            break;
                        case "TOTCREREP":
                            h = "Total report crédit exercices antérieurs";
                            n = "Totaal credit overdracht vorige boekjaren";
                            s = "Total credit report of prior daybooks";
                            break;
                        case "TOTDEB1":
                            h = "Total débit 1er exercice";
                            n = "Totaal debet 1ste boekjaar";
                            s = "Total debit 1st daybook";
                            break;
                        case "TOTCRE1":
                            h = "Total crédit 1er exercice";
                            n = "Totaal credit 1ste boekjaar";
                            s = "Total credit 1st daybook";
                            break;
                        case "TOTDEB2":
                            h = "Total débit 2ème exercice";
                            n = "Totaal debet 2de boekjaar";
                            s = "Total debit 2nd daybook";
                            break;
                        case "TOTCRE2":
                            h = "Total crédit 2ème exercice";
                            n = "Totaal credit 2de boekjaar";
                            s = "Total credit 2nd daybook";
                            break;
                    }
                    break;
                case "ANT":
                    switch (Field_name.ToUpper())
                    {
                        case "DBKCODE":
                            h = "Code journal pièce comptable associée ou OD analytique";
                            n = "Dagboekcode van het verbonden boekstuk of analytische DP";
                            s = "Daybook code document attached or Analytical MO";
                            break;
                        case "DBKTYPE":
                            h = "Type journal (0=Ach,1=NCAch,2=Ven,3=NCVen,4=Fin,5=OD,9=OD Ana)";
                            n = "Dagboek Type (0=Aank,1=CNAank,2=Verk,3=CNVerk,4=Fin,5=DP,9=Ana DP)";
                            s = "Daybook type (0=Purc,1=CNPurc,2=Sal,3=CnSal,4=Fin,5=MO,9=MO Ana)";
                            break;
                        case "DOCNUMBER":
                            h = "Numéro de document";
                            n = "Documentnummer";
                            s = "Document number";
                            break;
                        case "BOOKYEAR":
                            h = "Année comptable";
                            n = "Boekjaar";
                            s = "Accounting year";
                            break;
                        case "PERIOD":
                            h = "Période";
                            n = "Periode";
                            s = "Period";
                            break;
                        case "ACCOUNTGL":
                            h = "Compte d'imputation général associé";
                            n = "Verbonden boekingsrekening";
                            s = "General allocation account attached";
                            break;
                        case "DATE":
                            h = "Date pièce comptable";
                            n = "Datum boekstuk";
                            s = "Accounting doc. date";
                            break;
                        case "COMMENT":
                            h = "Commentaire analytique";
                            n = "Analytische commentaar";
                            s = "Analytical comment";
                            break;
                        case "AMOUNT":
                            h = "Montant BEF si encodé en exercice BEF";
                            n = "Bedrag in BEF indien ingebracht in een boekjaar in BEF";
                            s = "BEF amount if encoded with a BEF bookyear";
                            break;
                        case "AMOUNTEUR":
                            h = "Montant en EUR";
                            n = "Bedrag in EUR";
                            s = "Amount in EUR";
                            break;
                        case "MATCHNO":
                            h = "Numéro de lettrage";
                            n = "Matchnummer";
                            s = "Matching number";
                            break;
                        case "OLDDATE":
                            h = "Date du plus vieux document lettré";
                            n = "Datum van het oudste gemachte document";
                            s = "Oldest matched date doc.";
                            break;
                        case "ISMATCHED":
                            h = "Lettré ?";
                            n = "Gematcht ?";
                            s = "Matched ?";
                            break;
                        case "ISLOCKED":
                            h = "Bloqué ?";
                            n = "Geblokkeerd ?";
                            s = "Locked ?";
                            break;
                        case "ISIMPORTED":
                            h = "Importé d'un autre logiciel ?";
                            n = "Geïmporteerd ?";
                            s = "Imported from an another software ?";
                            break;
                        case "ISPOSITIVE":
                            h = "montant à soustraire (pas utilisé)";
                            n = "af te trekken bedrag (niet gebruikt)";
                            s = "amount to substract (unused)";
                            break;
                        case "ISTEMP":
                            h = "écriture temporaire ?";
                            n = "voorlopige verrichting ?";
                            s = "temporary transaction ?";
                            break;
                        case "MEMOTYPE":
                            h = "mémo associé (Blank=pas de mémo, 1=m. standard, 2=m. URGENT)";
                            n = "verbonden memo (Blanco=geen memo, 1=gewone m., 2=DRINGENDE m.)";
                            s = "Binding memo (Blank=no memo, 1=standard m., 2=URGENT m.)";
                            break;
                        case "ISDOC":
                            h = "document scanné associé ?";
                            n = "verbonden gescande document ?";
                            s = "attached scanned document ?";
                            break;
                        case "LINEORDER":
                            h = "numéro d'ordre d'encodage";
                            n = "invoer volgnummer";
                            s = "Encoding order number";
                            break;
                        case "AMOUNTGL":
                            h = "Montant de l'imputation comptable associée";
                            n = "Bedrag van de verbonden boeking";
                            s = "Allocation amount attached";
                            break;
                        case "DOCORDER":
                            h = "";
                            n = "";
                            s = "";
                            break;

                        // Other ANT fields, when the passed socParam is analytical, are treated as
                        // section fields. The last character must be a digit, and the section name
                        // for that digit is returned. For example, a field ending in "3" returns
                        // AnalyticalSectionName("3"), while a non-digit ending throws, is ignored,
                        // and leaves the description "".
                        default:
                            if (socParam != null && socParam.IsAnalytical)
                            {
                                try
                                {
                                    var sectionNum = Convert.ToInt32(Field_name.Substring(Field_name.Length - 1, 1));
                                    return socParam.AnalyticalSectionName($"{sectionNum}");
                                }
                                catch
                                {

                                }

                            }
                            break;
                    }
                    break;
                case "DBK":
                    switch (Field_name.ToUpper())
                    {
                        case "DBKID":
                            h = "Code journal";
                            n = "Dagboekcode";
                            s = "Daybook code";
                            break;
                        case "DBKDESC":
                            h = "Description";
                            n = "Omschrijving";
                            s = "Description";
                            break;
                        case "DBKTYPE":
                            h = "Type (0=ACH,1=NCACH,2=VEN,3=NCVEN,4=FIN,5=OD)";
                            n = "Type (0=AANK,1=CNAANK,2=VER,3=CNVERK,4=FIN,5=DP)";
                            s = "Type (0=PURC,1=CNPURC,2=SAL,3,CNSAL,4=FIN,5=MO)";
                            break;
                        case "DBKTYPE2":
                            h = "Sous-type (1=Fin Caisse ou OD réouv.,2=OD Clôture,3=Virements,9=OD report ex.)";
                            n = "Subtype (1=Kassa of DP herop.,2=DP afsluiting,3=Overschrijvingen,9=DP overdracht bkj)";
                            s = "Sub-type (1=Fin cash or MO reop.,2=MO Closing,3=Transfers,9=MO bk. report)";
                            break;
                        case "DBKEXT":
                            h = "Type étendu (blanc= jnl normal; 9= READ ONLY ( ex:REOPEN ))";
                            n = "Verlengde type (blanco= gewone dagboek; 9= READ ONLY ( bv:REOPEN ))";
                            s = "Extended type (blank= normal daybook; 9= READ ONLY ( by:REOPEN ))";
                            break;
                        case "DBKOPT":
                            h = "Zone structurée de paramètres";
                            n = "Gestructureerd veld met parameters";
                            s = "Structured list of parameters";
                            break;
                        case "DBKBEGEXP":
                            h = "Période bloquée pour export (début)";
                            n = "Periode geblokkeerd voor export (begin)";
                            s = "Locked period for export (beginning)";
                            break;
                        case "DBKENDEXP":
                            h = "Période bloquée pour export (fin)";
                            n = "Periode geblokkeerd voor export (einde)";
                            s = "Locked period for export (Ending)";
                            break;
                        case "DBKLOCKED":
                            h = "Journal bloqué en encodage";
                            n = "Geblokkeerd dagboek";
                            s = "Locked daybook in encoding";
                            break;
                        default:
                            h = "";
                            n = "";
                            s = "";
                            break;
                    }
                    break;
                case "CURRENCY":
                    switch (Field_name.ToUpper())
                    {
                        case "CURRENCYID":
                            h = "Code monnaies";
                            n = "Vreemde valutacode";
                            s = "Currencies code";
                            break;
                        case "NAME":
                            h = "Nom";
                            n = "Naam";
                            s = "Name";
                            break;
                        case "DECNUM":
                            h = "Nombre de décimales";
                            n = "Aantal decimalen";
                            s = "Number of decimals";
                            break;
                        case "RATE_DATE":
                            h = "Date valeur du cours";
                            n = "Valutadatum";
                            s = "Value date course";
                            break;
                        case "RATE":
                            h = "cours de change";
                            n = "wisselkoers";
                            s = "Exchange course";
                            break;
                        case "CURRINS":
                            h = "devise INS ?";
                            n = "INS valuta";
                            s = "currency INS ?";
                            break;
                        default:
                            h = "";
                            n = "";
                            s = "";
                            break;
                    }
                    break;
                case "COUNTRY":
                    switch (Field_name.ToUpper())
                    {
                        case "COUNTRYID":
                            h = "Code Pays";
                            n = "Landcode";
                            s = "Country code";
                            break;
                        case "COUNTRYISO":
                            h = "Code ISO";
                            n = "ISO code";
                            s = "ISO code";
                            break;
                        case "NAME":
                            h = "Nom";
                            n = "Naam";
                            s = "Name";
                            break;
                        case "CATEGORY":
                            h = "Catégorie";
                            n = "Categorie";
                            s = "Category";
                            break;
                        case "INTRACODE":
                            h = "Code intracommunautaire (non utilisé)";
                            n = "Intracommunautaire code (niet gebruikt)";
                            s = "Intracommunity code (unused)";
                            break;
                        case "CURRENCYID":
                            h = "Monnaie (non utilisé)";
                            n = "Vreemde valuta (niet gebruikt)";
                            s = "Currency (unused)";
                            break;
                        default:
                            h = "";
                            n = "";
                            s = "";
                            break;
                    }
                    break;
                case "ZIPCODE":
                    switch (Field_name.ToUpper())
                    {
                        case "ZIPCODEID":
                            h = "Code Postal";
                            n = "Postcode";
                            s = "Post code";
                            break;
                        case "CITY":
                            h = "Localité";
                            n = "Woonplaats";
                            s = "Locality";
                            break;
                        case "LANGUAGE":
                            h = "Langue";
                            n = "Taal";
                            s = "Language";
                            break;
                        default:
                            h = "";
                            n = "";
                            s = "";
                            break;
                    }
                    break;
                case "TABLE":
                    switch (Field_name.ToUpper())
                    {
                        case "TTYPE":
                            h = "Type de table";
                            n = "Tabeltype";
                            s = "table type";
                            break;
                        case "TID":
                            h = "Identification";
                            n = "Identificatie";
                            s = "Identification";
                            break;
                        case "TDESC":
                            h = "Description";
                            n = "Omschrijving";
                            s = "Description";
                            break;
                        default:
                            h = "";
                            n = "";
                            s = "";
                            break;
                    }
                    break;
                case "PARAM":
                    switch (Field_name.ToUpper())
                    {
                        case "ID":
                            h = "Mnémonique paramètre";
                            n = "Geheugencode parameter";
                            s = "Mnemonic parameter";
                            break;
                        case "VALUE":
                            h = "Valeur du paramètre";
                            n = "Waarde van de parameter";
                            s = "Parameter value";
                            break;
                        case "VALUEEXT":
                            h = "Valeur du paramètre (suite)";
                            n = "Waarde van de parameter (vervolg)";
                            s = "Parameter value (extended)";
                            break;
                        case "RECORDDATE":
                            h = "Date d'enregistrement (pas utilisé)";
                            n = "Registratiedatum (niet gebruikt)";
                            s = "Recording date (unused)";
                            break;
                        case "RECORDTIME":
                            h = "Heure d'enregistrement (pas utilisé)";
                            n = "Registratie uur (niet gebruikt)";
                            s = "Recording time (unused)";
                            break;
                        default:
                            h = "";
                            n = "";
                            s = "";
                            break;
                    }
                    break;
            }

            // WbLanguage "N" picks the n text and "E" the s text; any other value, including the
            // empty default, picks the h text.
            switch (WbLanguage)
            {
                case "N":
                    desc_res = n;
                    break;
                case "E":
                    desc_res = s;
                    break;
                default:
                    desc_res = h;
                    break;
            }

            return desc_res;
        }

        /// <summary>
        /// Width of a field. It accepts "ALIAS-&gt;FIELD" but parses it itself instead of using
        /// ExtractFieldNameAndAlias; an unknown alias passes a zero handle, and the error is
        /// logged.
        /// </summary>
        public virtual int FieldLength(string FieldName)
        {
            IntPtr HandleTable;
            var PosCar = FieldName.IndexOf("->");
            if (!(PosCar == -1))
            {
                HandleTable = GetTableHandleFromAlias(FieldName.Substring(0, PosCar));
                FieldName = FieldName.Substring(PosCar + 2);
            }
            else
            {
                HandleTable = CurrentSelectedFileHandle;
            }

            Byte[] buff = new Byte[FieldName.Length];
            buff = new ASCIIEncoding().GetBytes(FieldName);
            IntPtr pulLength; // Length of the current Ansi character (byte) field or Memo Text contents



            int lRet = AdsGetFieldLength(HandleTable, buff, out pulLength);
            if (lRet != 0)
            {
                ObdalinObject64.Log.Error = ConvertADSErrNumToString(lRet);
            }

            return pulLength.ToInt32();
        }

        public virtual IntPtr GetCurrentSelectedFileHandle()
        {
            return CurrentSelectedFileHandle;
        }

        /// <summary>
        /// Reads a character field as text. The buffer is width + 1 bytes, the last decoded
        /// character is dropped, and the result goes through Tools.InsertCharInString with width +
        /// 1. An engine error gives "".
        /// </summary>
        public virtual unsafe string sx_GetString(string FieldName)
        {
            string pBuff;
            long lDim;
            IntPtr HandleTable;
            IntPtr ppdwValue = IntPtr.Zero;
            HandleTable = ExtractFieldNameAndAlias(ref FieldName);

            Byte[] BytFldName = new Byte[FieldName.Length];
            BytFldName = new ASCIIEncoding().GetBytes(FieldName);

            // The field width read here sizes the buffer below.
            AdsGetFieldLength(HandleTable, BytFldName, out ppdwValue); // Retourne la longueur
            pBuff = Tools.InsertCharInString("", ' ', ppdwValue.ToInt32());

            lDim = pBuff.Length;

            int plDim = ppdwValue.ToInt32() + 1;
            byte[] RetChaine = new byte[plDim];
            int* xAddress = &plDim;

            var lRet = AdsGetString(HandleTable, BytFldName, RetChaine, xAddress, ADS_NONE);
            if (lRet != 0)
            {
                ObdalinObject64.Log.Error = ConvertADSErrNumToString(lRet);
                return "";
            }

            pBuff = dbfEncoding.GetString(RetChaine);

            if (pBuff.Length > 0) pBuff = pBuff.Substring(0, pBuff.Length - 1);
            // When the field name equals ConstVariables.FISCANNUS, the text is replaced by the
            // string of Tools.YearVal applied to it.
            var text = Tools.InsertCharInString(pBuff, ' ', plDim);

            // convert YearVAL to String
            if (FieldName.ToUpper() == ConstVariables.FISCANNUS) text = Tools.YearVal(text).ToString();

            return text;
        }

        /// <summary>
        /// Reads a field through GetFieldValue and converts its text to decimal; null, or text that
        /// does not convert, gives 0.
        /// </summary>
        public virtual decimal sx_GetDouble(string FieldName)
        {
            decimal res;
            res = new decimal(); // indicator of error
            var xReturn = GetFieldValue(FieldName);

            if (xReturn != null)
            {
                try
                {
                    res = Convert.ToDecimal(xReturn.ToString());
                }
                catch
                {
                }
            }

            return res;
        }

        /// <summary>
        /// Name of field number FieldNum in the current table, trimmed; sx_CopyStructureExtended
        /// passes 1 for the first field.
        /// </summary>
        public virtual unsafe string sx_Fieldname(int FieldNum)
        {
            int lRet = 0;
            int bufflen = 50;

            byte[] buff = new byte[bufflen];
            int* pBufflen = &bufflen;

            // Retourne le nom du champ
            AdsGetFieldName(CurrentSelectedFileHandle, FieldNum, buff, pBufflen); 
            if (lRet != 0)
            {
                ObdalinObject64.Log.Error = ConvertADSErrNumToString(lRet);
            }

            return new ASCIIEncoding().GetString(buff).Substring(0, *pBufflen).Trim();
        }

        /// <summary>
        /// Field number as an IntPtr, accepting "ALIAS-&gt;FIELD"; zero when the engine call fails.
        /// </summary>
        public virtual IntPtr sx_FieldNum(string cpFieldName)
        {
            IntPtr pusNum = IntPtr.Zero;
            IntPtr HandleTable = ExtractFieldNameAndAlias(ref cpFieldName);

            Byte[] BytFldName = new Byte[cpFieldName.Length];
            BytFldName = new ASCIIEncoding().GetBytes(cpFieldName);

            // Retourne la position
            if (AdsGetFieldNum(HandleTable, BytFldName, out pusNum).Equals(0))
            {
                return pusNum;
            }
            return IntPtr.Zero;
        }

        /// <summary>
        /// Key expression of the current index, uppercased, or "" when the call fails.
        /// </summary>
        public virtual unsafe string sx_IndexKey()
        {
            string sx_IndexKey = "";
            int lusKeyLen;
            Byte[] pszKeyExpr = new Byte[255];
            lusKeyLen = pszKeyExpr.Length;
            int* plusKeyLen = &lusKeyLen;

            if ((AdsGetIndexExpr(CurrentSelectedIndexHandle, pszKeyExpr, plusKeyLen)).Equals(0))
            {
                sx_IndexKey = new ASCIIEncoding().GetString(pszKeyExpr);
                sx_IndexKey = sx_IndexKey.Substring(0, lusKeyLen);
                sx_IndexKey = sx_IndexKey.ToUpper();
            }

            return sx_IndexKey;
        }

        // This method convert a characters with accent to upper
        protected string ConvertUcaseToAdvantageUpper(string UcaseString)
        {
            // WORKARROUND TO MIMIC BEHAVIOR OF DBASE INDEX IN {UPPER} ****
            // Better performance than upper(), and because of this we must shift
            // some BEG/END values received by SetRdeDbfScope

            // BEWARE : indexing done with DOS code page
            //
            // ! do not call everywhere because it will be really very bad performance !

            string RDE_ConvertUcaseToAdvantageUpper = UcaseString;
            // The text is returned unchanged when it is blank, when the current alias is PARAM, or
            // when the current index key has no UPPER. Otherwise the listed accented capitals are
            // turned back into their lower-case forms before the text becomes a scope key. Each
            // call reads the index key from the engine.
            var UcaseFirstResult = RDE_ConvertUcaseToAdvantageUpper;

            // no change if empty
            if (UcaseString.Trim() == "") return RDE_ConvertUcaseToAdvantageUpper;

            // all files params use {U} index
            if (GetCurrentAlias() == "PARAM") return RDE_ConvertUcaseToAdvantageUpper;

            // if scope is on another index name
            if (sx_IndexKey().ToUpper().IndexOf("UPPER") == -1) return RDE_ConvertUcaseToAdvantageUpper;

            // For example, "ÉTÉ" becomes "éTé" and "ÇA" becomes "çA"; letters outside this list
            // are unchanged.
            UcaseString = UcaseString.Replace("é".ToUpper(), "é");
            UcaseString = UcaseString.Replace("è".ToUpper(), "è");
            UcaseString = UcaseString.Replace("ç".ToUpper(), "ç");
            UcaseString = UcaseString.Replace("à".ToUpper(), "à");
            UcaseString = UcaseString.Replace("â".ToUpper(), "â");
            UcaseString = UcaseString.Replace("ä".ToUpper(), "ä");
            UcaseString = UcaseString.Replace("ù".ToUpper(), "ù");
            UcaseString = UcaseString.Replace("ú".ToUpper(), "ú");
            UcaseString = UcaseString.Replace("û".ToUpper(), "û");
            UcaseString = UcaseString.Replace("ü".ToUpper(), "ü");
            UcaseString = UcaseString.Replace("î".ToUpper(), "î");
            UcaseString = UcaseString.Replace("ï".ToUpper(), "ï");
            UcaseString = UcaseString.Replace("ô".ToUpper(), "ô");
            UcaseString = UcaseString.Replace("ö".ToUpper(), "ö");
            UcaseString = UcaseString.Replace("ë".ToUpper(), "ë");
            UcaseString = UcaseString.Replace("ê".ToUpper(), "ê");

            return UcaseString;
        }



        /// <summary>
        /// Sets both scope ends on the current index as string keys after the accent adjustment; a
        /// descending index gets the ends swapped. For example, top "A" and bottom "M" on a
        /// descending index set ADS_TOP to "M" and ADS_BOTTOM to "A". Failures are logged, and the
        /// method returns 1 in every case.
        /// </summary>
        public virtual int sx_SetScope(string TopScope, string BottomScope)
        {

            // BEWARE : ADS: space (Asc 32} <- A <- ... <- Z <- AA... in FACCOUNT.CDX !!!!
            TopScope = ConvertUcaseToAdvantageUpper(TopScope);
            BottomScope = ConvertUcaseToAdvantageUpper(BottomScope);




            // Define Scope = Key value must be ! uppercase at this level !
            Byte[] pszTopScope = new ASCIIEncoding().GetBytes(TopScope);
            Byte[] pszBottomScope = new ASCIIEncoding().GetBytes(BottomScope);

            IntPtr pbDescending = IntPtr.Zero;

            // manage descending mode

            int lRet = AdsIsIndexDescending(CurrentSelectedIndexHandle, out pbDescending);

            if (lRet != 0)
            {
                ObdalinObject64.Log.Error = ConvertADSErrNumToString(lRet);
            }

            // The engine's descending flag is compared with 1; any other value takes the ascending
            // branch.
            if (pbDescending.ToInt32().Equals(1))
            {
                lRet = AdsSetScope(CurrentSelectedIndexHandle, ADS_TOP, pszBottomScope, pszBottomScope.Length, ADS_STRINGKEY);
                if (lRet != 0)
                {
                    ObdalinObject64.Log.Error = ConvertADSErrNumToString(lRet);
                }

                lRet = AdsSetScope(CurrentSelectedIndexHandle, ADS_BOTTOM, pszTopScope, pszTopScope.Length, ADS_STRINGKEY);
                if (lRet != 0)
                {
                    ObdalinObject64.Log.Error = ConvertADSErrNumToString(lRet);
                }
            }
            else
            {
                lRet = AdsSetScope(CurrentSelectedIndexHandle, ADS_TOP, pszTopScope, pszTopScope.Length, ADS_STRINGKEY);
                if (lRet != 0)
                {
                    ObdalinObject64.Log.Error = ConvertADSErrNumToString(lRet);
                }

                lRet = AdsSetScope(CurrentSelectedIndexHandle, ADS_BOTTOM, pszBottomScope, pszBottomScope.Length, ADS_STRINGKEY);
                if (lRet != 0)
                {
                    ObdalinObject64.Log.Error = ConvertADSErrNumToString(lRet);
                }
            }

            // Always return TRUE for compatibility
            return 1;
        }

        /// <summary>
        /// The parameter hides the field of the same name, so the filter goes to the handle passed
        /// in, not to the current index.
        /// </summary>
        public virtual void sx_SetFilter(IntPtr CurrentSelectedIndexHandle, string cpFilter)
        {
            Byte[] byteFilter = new Byte[cpFilter.Length];
            byteFilter = new ASCIIEncoding().GetBytes(cpFilter);
            int lRet = AdsSetFilter(CurrentSelectedIndexHandle, byteFilter);
            // Set filter here is only for SET function an query is cursor SELECT result
            if (lRet != 0)
            {
                ObdalinObject64.Log.Error = ConvertADSErrNumToString(lRet);
            }
        }

        public virtual string sx_FieldType(string cpFieldName)
        {
            long Res = 0;
            IntPtr hType; // This is just a pointer for an ADS value
            string uCPFieldName = "";

            // The field name may be prefixed with an alias ("ALIAS->FIELD")
            IntPtr HandleTable = ExtractFieldNameAndAlias(ref cpFieldName);
            string sx_FieldType = "";
            int temp = cpFieldName.Length;

            Byte[] BytCPFieldName = new Byte[cpFieldName.Length];
            BytCPFieldName = new ASCIIEncoding().GetBytes(cpFieldName);

            Res = AdsGetFieldType(HandleTable, BytCPFieldName, out hType);

            if (Res.Equals(0))
            {

                int phType = hType.ToInt32();
                switch (phType)
                {
                    case ADS_LOGICAL:
                        sx_FieldType = "L";
                        break;
                    case ADS_NUMERIC:
                    case ADS_INTEGER:
                    case ADS_SHORTINT:
                        sx_FieldType = "N";
                        break;
                    case ADS_DOUBLE:
                        sx_FieldType = "I";
                        break;
                    case ADS_DATE:
                        sx_FieldType = "D";
                        break;
                    case ADS_STRING:
                        sx_FieldType = "C";
                        break;
                    case ADS_BINARY:
                        sx_FieldType = "B";
                        break;
                    case ADS_MEMO:
                        sx_FieldType = "M";
                        break;
                }

            }
            else
            {
                ObdalinObject64.Log.Error = ConvertADSErrNumToString(Res);
            }

            return sx_FieldType;
        }

        // remplace sx_FieldType
        public virtual string GetFieldType(string cpFieldName, IntPtr lHandle)
        {
            // Same mapping as sx_FieldType, for a plain field name on the given handle.
            long Res = 0;
            IntPtr hType; // This is just a pointer for an ADS value           
            string sx_FieldType = "";
            int temp = cpFieldName.Length;

            Byte[] BytCPFieldName = new Byte[cpFieldName.Length];
            BytCPFieldName = new ASCIIEncoding().GetBytes(cpFieldName);

            Res = AdsGetFieldType(lHandle, BytCPFieldName, out hType);
            if (Res == 0)
                {

                int phType = hType.ToInt32();
                switch (phType)
                {
                    case ADS_LOGICAL:
                        sx_FieldType = "L";
                        break;
                    case ADS_NUMERIC:
                    case ADS_INTEGER:
                    case ADS_SHORTINT:
                        sx_FieldType = "N";
                        break;
                    case ADS_DOUBLE:
                        sx_FieldType = "I";
                        break;
                    case ADS_DATE:
                        sx_FieldType = "D";
                        break;
                    case ADS_STRING:
                        sx_FieldType = "C";
                        break;
                    case ADS_BINARY:
                        sx_FieldType = "B";
                        break;
                    case ADS_MEMO:
                        sx_FieldType = "M";
                        break;
                }

            }
            else
            {
                ObdalinObject64.Log.Error = ConvertADSErrNumToString(Res);
            }

            return sx_FieldType;
        }

        /// <summary>
        /// Opens a connection with a user name and password through AdsConnect60 and stores the
        /// handle in HandleDictionnary even when the call fails. GetViewProperty then uses the
        /// handle and ClearParams releases it. servertype and connexiontype both default to 1.
        /// </summary>
        public virtual int ConnectWithUser(string path, string Username, string password, int servertype = 1, int connexiontype = 1)
        {
            int Result = 0;
            IntPtr phConnect;
            Result = AdsConnect60(path, servertype, Username, password, connexiontype, out phConnect); //  2 remote - 1 local 
            HandleDictionnary = phConnect;
            if (Result != 0)
            {
                ObdalinObject64.Log.Error = ConvertADSErrNumToString(Result);
            }

            return Result;
        }

        /// <summary>
        /// Reads property 700 of the named view from the dictionary connection into a 255-byte
        /// buffer. BuffProperty is the whole decoded buffer, not cut, and BuffPropertyLen is the
        /// length the engine wrote back; on failure they are "" and 0.
        /// </summary>
        public virtual unsafe int GetViewProperty(string property, out string BuffProperty, out int BuffPropertyLen)
        {
            int Result;
            Byte[] pvProperty = new Byte[255];
            int my_Size = pvProperty.Length;
            int* pusSize = &my_Size;

            Result = AdsDDGetViewProperty(HandleDictionnary, property, 700, pvProperty, pusSize); 
            if (Result != 0)
            {
                ObdalinObject64.Log.Error = ConvertADSErrNumToString(Result);
                BuffProperty = "";
                BuffPropertyLen = 0;
            }
            else
            {
                BuffProperty = new ASCIIEncoding().GetString(pvProperty);
                BuffPropertyLen = *pusSize;
            }

            return Result;
        }

        // Copie de structure par SX_CopyStructure
        public virtual int sx_CopyStructure(string cpFilename, string cpAlias)
        {
            // Copies the current table's structure into an empty table cpFilename with alias
            // cpAlias. The structure is first written to a temporary table, and sx_CreateFrom then
            // builds the new table from it. Returns 1 when both steps succeed and 0 otherwise. The
            // final CloseAlias acts only when cpAlias is in colAdsTable.
            int sx_CopyStructure = 0;
            string cpFilenamecopy;

            // The temporary name is the base name of a file from Path.GetTempFileName, which also
            // creates that empty file in the system temp folder; the name is placed under
            // Tools.TempPath. A new name is drawn while a directory with that name exists.
            cpFilenamecopy = Tools.TempPath(false, this, CurrentSocParam, CurrentIniFile, m_User) + "\\" + Path.GetFileNameWithoutExtension(Path.GetTempFileName());
            
            while (Directory.Exists(cpFilenamecopy))
            {
                cpFilenamecopy = Tools.TempPath(false, this, CurrentSocParam, CurrentIniFile, m_User) + "\\" + Path.GetFileNameWithoutExtension(Path.GetTempFileName());
            }
          
            if (sx_CopyStructureExtended(cpFilenamecopy) == 1)
            {
                if (sx_CreateFrom(cpFilename, cpAlias, cpFilenamecopy, ADS_CDX))
                {
                    sx_CopyStructure = 1;
                }
            }

            CloseAlias(cpAlias);
            return sx_CopyStructure;
        }

        /// <summary>
        /// Open file for client access
        /// </summary>
        /// <param name="AliasName">The alias name of the table</param>
        /// <param name="FileName">the full filename incl. path</param>
        /// <param name="WhichMode">accessmode of file Shared or Exclusive</param>
        /// <returns>success of file opening</returns>
        public virtual bool FileOpenExternal(string AliasName, string FileName, string WhichMode, String cIndexFile = "", Boolean ForceDossierConnection=false)
        {
            // Opens FileName under AliasName with the given index file, or with no index when
            // cIndexFile is blank. Only SHARED and EXCLUSIVE are accepted; any other mode shows a
            // message box and returns false. A missing file returns false, and any non-zero
            // OpenFile result counts as success.
            var openedSuccess = false;
            int sOpenMode;
            switch (WhichMode.ToUpper())
            {
                case "SHARED":
                    sOpenMode = READWRITE;
                    break;
                case "EXCLUSIVE":
                    sOpenMode = EXCLUSIVE;
                    break;
                default:
                    MessageBox.Show("Parameter error");
                    return openedSuccess;
            }

            // Call the OpenFile function. 
            if (File.Exists(FileName))
            {
                int intOpenFileReturn;
                if (string.IsNullOrWhiteSpace(cIndexFile))
                {

                    intOpenFileReturn = OpenFile(FileName, "", AliasName, sOpenMode, ForceDossierConnection);
                }
                else
                {
                    intOpenFileReturn = OpenFile(FileName, cIndexFile, AliasName, sOpenMode, ForceDossierConnection);
                }
                openedSuccess = (intOpenFileReturn != 0);
            }
                return openedSuccess;
        }

        public virtual unsafe int sx_CopyStructureExtended(string cpFilename)
        {
            /* This function is designed to create an empty table describing
               the structure of the current table.

               The function returns TRUE - success - or FALSE, if failure results.
             */

            int lRet;

            IntPtr hTable1 = IntPtr.Zero;
            IntPtr hFieldCount1 = IntPtr.Zero;
            string strFieldName1;
            string strFieldType1;
            int usFieldLen1;
            int usFieldDec1;

            Byte[] pucName = new Byte[cpFilename.Length];
            // The structure table has four fields, and each source field becomes one record. For
            // example, a source field CODE of type C, width 10 and 0 decimals becomes FIELD_NAME
            // "CODE", FIELD_TYPE "C", FIELD_LEN 10 and FIELD_DEC 0.
            string strFieldDef = "FIELD_NAME,CHAR,10,0;FIELD_TYPE,CHAR,1,0;FIELD_LEN,NUMERIC,5,0;FIELD_DEC,NUMERIC,3,0";
            Byte[] pucFields = new Byte[strFieldDef.Length];
            string strAlias = "SXCOPYSTRU";
            Byte[] pucAlias = new Byte[strAlias.Length];

            pucName = new ASCIIEncoding().GetBytes(cpFilename);
            pucFields = new ASCIIEncoding().GetBytes(strFieldDef);
            pucAlias = new ASCIIEncoding().GetBytes(strAlias);

            // Create the recipient table.
            lRet = AdsCreateTable(HandleLocalConnection, pucName, pucAlias, ADS_CDX, ADS_ANSI, ADS_COMPATIBLE_LOCKING, ADS_IGNORERIGHTS, 0, pucFields, out hTable1);
            if (lRet == 0)
            {
                // Set this table to be the current ADS default with AdsSetHandleLong.
                lRet = AdsSetHandleLong(hTable1, ADS_CDX);
                // The structure table is created on the local connection and tagged 2.
                if (lRet != 0)
                {
                    ObdalinObject64.Log.Error = ConvertADSErrNumToString(lRet);
                }

                // how many fields are there?
                lRet = AdsGetNumFields(CurrentSelectedFileHandle, out hFieldCount1);

                // Get all the fields in the current table and enter them into the new one.
                // Append a record into the empty table.
                for (int j = 0; j < hFieldCount1.ToInt32(); j++)
                {
                    // Field numbers are passed starting from 1; FieldLength, sx_FieldType and
                    // FieldDecimals then look the name up on the current table.
                    strFieldName1 = sx_Fieldname(j + 1);
                    usFieldLen1 = FieldLength(strFieldName1);
                    strFieldType1 = sx_FieldType(strFieldName1);
                    usFieldDec1 = FieldDecimals(strFieldName1);

                    // One blank record is appended per field, and the four values below are
                    // written into it.
                    AdsAppendRecord(hTable1);
                    // Put field values into the record.

                    string strField = "FIELD_NAME";
                    Byte[] strFld = new Byte[strField.Length];
                    strFld = new ASCIIEncoding().GetBytes(strField);
                    Byte[] bytStrValue = new Byte[strFieldName1.Length];
                    bytStrValue = new ASCIIEncoding().GetBytes(strFieldName1);

                    AdsSetString(hTable1, strFld, bytStrValue, strFieldName1.Length);

                    strField = "FIELD_TYPE";
                    strFld = new Byte[strField.Length];
                    strFld = new ASCIIEncoding().GetBytes(strField);
                    bytStrValue = new Byte[strFieldType1.Length];
                    bytStrValue = new ASCIIEncoding().GetBytes(strFieldType1);

                    AdsSetString(hTable1, strFld, bytStrValue, strFieldType1.Length);

                    strField = "FIELD_LEN";
                    strFld = new Byte[strField.Length];
                    strFld = new ASCIIEncoding().GetBytes(strField);
                    short iVal = Convert.ToInt16(usFieldLen1);

                    AdsSetShort(hTable1, strFld, iVal);

                    strField = "FIELD_DEC";
                    strFld = new Byte[strField.Length];
                    strFld = new ASCIIEncoding().GetBytes(strField);
                    iVal = Convert.ToInt16(usFieldDec1);

                    AdsSetShort(hTable1, strFld, iVal);

                }

                // The structure table is closed before returning and is never added to
                // colAdsTable. The 1 or 0 returned follows lRet from AdsGetNumFields, the last
                // call whose result was kept.
                AdsCloseTable(hTable1); // close the recipient table
                if (lRet == 0)
                {
                    return 1; // TRUE with no warnings
                }
                return 0; // FALSE, failure
            }

            ObdalinObject64.Log.Error = ConvertADSErrNumToString(lRet);
            return 0;
        }

        /// <summary>
        /// Starts a new pending definition: stores the name and alias, empties the field list and
        /// returns 1.
        /// </summary>
        public virtual int sx_CreateNew(string FileName, string AliasName, int TypeIndex, int NumFields)
        {
            // No file creation in ADS, stock values only
            CurrentFileName = FileName.Trim();
            CurrentAliasName = AliasName.Trim();
            StrFieldsDef = "";
            return 1;
        }

        /// <summary>
        /// Appends "NAME,TYPE,LEN,DEC" to StrFieldsDef, separated by ';'. For example, calls with
        /// ("CODE","C",10,0) and then ("AMT","N",12,2) give "CODE,C,10,0;AMT,N,12,2".
        /// </summary>
        public virtual void sx_CreateField(string Name, string iType, int Ilength, int iDecimal)
        {
            // No file creation in ADS, stock values only
            string aEntry = Name.Trim() + "," + iType.Trim() + "," + Ilength.ToString() + "," + iDecimal.ToString();

            if (!string.IsNullOrEmpty(StrFieldsDef.Trim()))
            {
                StrFieldsDef = StrFieldsDef + ";" + aEntry;
            }
            else
            {
                StrFieldsDef = aEntry;
            }
        }

        /// <summary>
        /// Reads a structure table made by sx_CopyStructureExtended and creates cpFilename with
        /// alias cpAlias from it on the local connection, using table type iRdeType. Each structure
        /// record becomes one sx_CreateField entry. The new table is tagged 2 and true is returned
        /// when it was created; it is not added to colAdsTable.
        /// </summary>
        public virtual unsafe bool sx_CreateFrom(string cpFilename, string cpAlias, string cpStruFile, int iRdeType)
        {
            // To use with sx copy structure
            IntPtr HandleATable;
            IntPtr HandleTable = IntPtr.Zero;
            bool success;

            string titleStruc; // field name read from the structure file
            string typeStruc; // field type read from the structure file
            int llength;
            int ldec;
            int lRet;
            int wcounter = 0;

            Byte[] pucName;
            Byte[] pucAlias;
            Byte[] pucFields;

            // open structure file with field name, field type, field len and field decimals
            if ((AdsOpenTable(HandleLocalConnection, cpStruFile, "SXCREATEFR", iRdeType, ADS_ANSI, ADS_COMPATIBLE_LOCKING, ADS_IGNORERIGHTS, 1 /*ADS_READONLY*/, out HandleATable)).Equals(0))
            {
                // Lit un par un dans ADS
                AdsGotoTop(HandleATable);
                StrFieldsDef = "";
                success = false;
                // The loop body runs before the EOF test, so it reads once even when the structure
                // table is empty.
                while (!success)
                {
                    titleStruc = Tools.UnTrim("", 100);
                    typeStruc = Tools.UnTrim("", 50);
                    lRet = titleStruc.Length;
                    // wcounter stays 0, so temp is 1 and only the first character of the type text
                    // is kept below.
                    var temp = wcounter.ToString().Length;

                    IntPtr pusLen;

                    byte[] BytFldName = new byte["FIELD_NAME".Length];
                    BytFldName = new ASCIIEncoding().GetBytes("FIELD_NAME");
                    AdsGetFieldLength(HandleATable, BytFldName, out pusLen); // return length of the field

                    int plDim = pusLen.ToInt32() + 1;
                    byte[] RetChaine = new byte[plDim];
                    int* pLDim = &plDim;

                    // With ADS_TRIM, the length written back is that of the trimmed name. For
                    // example, a width-10 FIELD_NAME holding "CODE" uses an 11-byte buffer, plDim
                    // becomes 4, and titleStruc.Substring(0, 4) gives "CODE".
                    AdsGetString(HandleATable, BytFldName, RetChaine, pLDim, ADS_TRIM);
                    lRet = plDim;
                    titleStruc = dbfEncoding.GetString(RetChaine);
                    if (titleStruc.Length > 0) titleStruc = titleStruc.Substring(0, titleStruc.Length - 1);

                    byte[] BytFldName2 = new byte["FIELD_TYPE".Length];
                    BytFldName2 = new ASCIIEncoding().GetBytes("FIELD_TYPE");
                    AdsGetFieldLength(HandleATable, BytFldName2, out pusLen); // return length of the field

                    plDim = pusLen.ToInt32() + 1;
                    RetChaine = new byte[plDim];
                    pLDim = &plDim;

                    AdsGetString(HandleATable, BytFldName2, RetChaine, pLDim, ADS_TRIM);
                    typeStruc = dbfEncoding.GetString(RetChaine);
                    if (typeStruc.Length > 0) typeStruc = typeStruc.Substring(0, typeStruc.Length - 1);

                    byte[] BytFldName3 = new byte["FIELD_LEN".Length];
                    BytFldName3 = new ASCIIEncoding().GetBytes("FIELD_LEN");
                    // FIELD_LEN and FIELD_DEC are read as shorts into int variables.
                    AdsGetShort(HandleATable, BytFldName3, &llength);

                    byte[] BytFldName4 = new byte["FIELD_DEC".Length];
                    BytFldName4 = new ASCIIEncoding().GetBytes("FIELD_DEC");
                    AdsGetShort(HandleATable, BytFldName4, &ldec);

                    sx_CreateField(titleStruc.Substring(0, lRet), typeStruc.Substring(0, temp), llength, ldec);
                    AdsSkip(HandleATable, 1);

                    IntPtr bEof;
                    AdsAtEOF(HandleATable, out bEof);
                    success = (bEof == IntPtr.Zero) ? false : true;
                    titleStruc = "";
                    typeStruc = "";
                }
                // * to close after search
                AdsCloseTable(HandleATable);
            }

            pucName = new byte[cpFilename.Length];
            pucName = new ASCIIEncoding().GetBytes(cpFilename);
            pucAlias = new byte[cpAlias.Length];
            pucAlias = new ASCIIEncoding().GetBytes(cpAlias);
            pucFields = new byte[StrFieldsDef.Length];
            pucFields = new ASCIIEncoding().GetBytes(StrFieldsDef);

            // The structure table was closed above. AdsCreateTable receives the accumulated field
            // list and 2 as the memo size argument.
            if ((AdsCreateTable(HandleLocalConnection, pucName, pucAlias, iRdeType, ADS_ANSI, ADS_COMPATIBLE_LOCKING, ADS_IGNORERIGHTS, 2, pucFields, out HandleTable)).Equals(0))
            {
                AdsSetHandleLong(HandleTable, ADS_CDX);
                success = true;
            }
            else
            {
                success = false;
            }

            return success;
        }

        /// <summary>
        /// Switches the current alias to the index with order number iIndex, or to no index for
        /// zero, and returns the previous index's order number.
        /// </summary>
        public virtual IntPtr sx_SetOrder(IntPtr iIndex)
        {
            IntPtr oldNum;

            AdsGetIndexOrderByHandle(CurrentSelectedIndexHandle, out oldNum);
            if (iIndex == IntPtr.Zero)
            {
                SetIndex(GetCurrentAlias(), "");
            }
            else
            {
                SetIndex(GetCurrentAlias(), sx_Tagname(iIndex));
            }
            return oldNum;
        }

        /// <summary>
        /// Name of the index with this order number on the current table, or of the current index
        /// when OrderNum is zero; "tag_err" when no index handle results.
        /// </summary>
        public virtual unsafe string sx_Tagname(IntPtr OrderNum)
        {
            string sx_Tagname = "";
            IntPtr PtrIndexHandle;
            if (!(OrderNum == IntPtr.Zero))
            {
                AdsGetIndexHandleByOrder(CurrentSelectedFileHandle, OrderNum.ToInt32(), out PtrIndexHandle);
            }
            else
            {
                PtrIndexHandle = CurrentSelectedIndexHandle;
            }

            if (!(PtrIndexHandle == IntPtr.Zero))
            {
                Byte[] pszName = new Byte[255];
                int lusLen = pszName.Length;
                int* plusLen = &lusLen;
                // RETRIEVE INDEX ORDER
                AdsGetIndexName(PtrIndexHandle, pszName, plusLen);
                return new ASCIIEncoding().GetString(pszName).Substring(0, *plusLen);
            }
            else
            {
                return Banco_TagNameError;
            }
        }

        /// <summary>
        /// Order number of the alias, or of the current alias when AliasName is empty or "0"; 0
        /// when the alias is not open. The value comes from the last collection entry holding the
        /// handle.
        /// </summary>
        public int sx_WorkArea(string AliasName = "")
        {
            if (string.IsNullOrEmpty(AliasName) || AliasName == "0") AliasName = CurrentSelectedFileAlias;

            AdsPropertyClass dbtable = null;

            var HandleTable = GetTableHandleFromAlias(AliasName);
            if (!(HandleTable == IntPtr.Zero))
            {
                var _dbtables = colAdsTable.Where(hh => hh.Handle.Equals(HandleTable));
                if (_dbtables != null)
                {
                    foreach (AdsPropertyClass dbItemCol in _dbtables) dbtable = dbItemCol;
                    if (dbtable != null) return dbtable.Order;
                }

            }

            return 0;
        }

        /// <summary>
        /// Creates a COM object from a fixed CLSID with late binding and passes the file path to
        /// its FixAdvantageFileFormat method; a non-empty result text is logged. OpenFile calls
        /// this once before its single reopen attempt.
        /// </summary>
        public void TryToFixCorruptedTable(string FileName)
        {
            //Let's try to fix this file first
            dynamic fixTool = Activator.CreateInstance(Type.GetTypeFromCLSID(new Guid("4DED9B82-93FB-479E-93FD-8BA8C6E65DF5")));

            var fixResult = fixTool.FixAdvantageFileFormat(FileName);
            if (!string.IsNullOrEmpty(fixResult))
            {
                ObdalinObject64.Log.Error = fixResult;
            }
        }

        /// <summary>
        /// Does nothing in this class; derived classes may override it.
        /// </summary>
        public virtual void TempPath(string value)
        {
        }

        /// <summary>
        /// Plain file-system check on the path; no engine call is made.
        /// </summary>
        public virtual bool tableExists(string filePath)
        {
            return File.Exists(filePath);
        }

        /// <summary>
        /// Deletes the file directly; no engine call closes the table first.
        /// </summary>
        public virtual void tableDelete(string filePath)
        {
            File.Delete(filePath);
        }

        /// <summary>
        /// Deletes the index file directly through the file system.
        /// </summary>
        public virtual void indexDelete(string filePath)
        {
            File.Delete(filePath);
        }

        /// <summary>
        /// Returns 9999 without importing anything; derived classes may override it.
        /// </summary>
        public virtual int ImportTable(int sourcetype, string from, string destination)
        {
            return 9999;
        }

        /// <summary>
        /// Collection entry for one table: its alias, engine handle and file path, plus the index
        /// that moves use when it is current. Order comes from OpenFile and is 0 for tables made by
        /// CreateNewTable.
        /// </summary>
        public class AdsPropertyClass
        {
            public string Alias { get; set; } // alias of the table
            public IntPtr Handle { get; set; } // handle de la table dans l'alias resolu
            public string Base { get; set; } // file name of the table
            public IntPtr ActiveIndexHandle { get; set; } // active index handle
            public int Order { get; set; } // order on insert
        };

        /// <summary>
        /// Stored query definition; Name and Alias hold the forms prepared by AddQuery.
        /// </summary>
        public class QueryClass
        {
            public string Alias { get; set; }
            public string Name { get; set; } // Query Title
            public string FilterExpression { get; set; }
            public string IndexName { get; set; }
            public long RecordNumber { get; set; }
            public string BegScope { get; set; }
            public string EndScope { get; set; }
            public string Comment { get; set; }// "List of..."
        };

        /// <summary>
        /// Table definition for CreateNewTable: Path and Name give Path\Name.DBF, Alias is the
        /// alias to register, and Fields lists the columns in order.
        /// </summary>
        public class FileStructure
        {
            public IList<Fields> Fields;

            public FileStructure()
            {
                Fields = new List<Fields>();
            }

            public string Name { get; set; }
            public string Alias { get; set; }
            public string Path { get; set; }

            /// <summary>
            /// Adds a column; the type letters C, N, L, D and M are spelled out later by
            /// GetTypeToString.
            /// </summary>
            public void sx_CreateField(string Name, string iType, int Ilength, int iDecimal)
            {
                Fields fielditem = new Fields();
                fielditem.Name = Name;
                fielditem.Type = iType;
                fielditem.Len = Ilength;
                fielditem.Decimal = iDecimal;

                Fields.Add(fielditem);
              
            }
        };

        /// <summary>
        /// One column definition; Len and Decimal become the width and decimal count in the
        /// creation string.
        /// </summary>
        public class Fields
        {
            public Fields(string name, string type, int len, int ddecimal)
            {
                Name = name;
                Type = type;
                Len = len;
                Decimal = ddecimal;
            }

            public Fields()
            {

            }

            public string Name { get; set; }
            public string Type { get; set; }
            public int Len { get; set; }
            public int Decimal { get; set; }
        };

        /// <summary>
        /// Index definition for CreateNewIndexes: Alias names the table, FileName the index file,
        /// Name the tag and Key the expression.
        /// </summary>
        public class IndexStructure
        {
            public enum IndexType
            {
                idxNone = 0,
                idxUnique = 1
            }

            /// <summary>
            /// idxDescend is 0, so an IndexStructure built with the parameterless constructor is
            /// descending until Direction is set.
            /// </summary>
            public enum IndexDirection
            {
                idxDescend = 0,
                idxAscend = 1
            }

            public IndexStructure(string alias, string name, string filename, string key, IndexType type, IndexDirection direction)
            {
                Alias = alias;
                Name = name;
                Key = key;
                Type = type;
                Direction = direction;
                FileName = filename;
            }

            public IndexStructure()
            {
            }

            public string Alias { get; set; }
            public string Name { get; set; }
            public string Key { get; set; }
            public IndexType Type { get; set; }
            public string FileName { get; set; }
            public IndexDirection Direction { get; set; } // descending or ascending
        };
    }
}
