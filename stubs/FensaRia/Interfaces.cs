// Stand-in for the accounting host's COM type library FensaRia: the enums and the interfaces of
// ObdalinObject's object model, with only the members the import link calls.
using System.Runtime.InteropServices;

namespace FensaRia
{
    [Guid("B35DDCFF-7016-4A39-82F5-D449205E71DD")]
    public enum FormatLink
    {
        wbObdalin,
        wbCubic
    }

    [Guid("9B11F56D-2470-443C-BD8E-CF2962B56E3C")]
    public enum TypeSolution
    {
        wbToResolve,
        wbAccept,
        wbReplace,
        wbBlankRecord,
        wbIgnore,
        WbDontCopy,
        wbEraseAll,
        wbInformation
    }

    /// <summary>The host object: new ObdalinObject() or activation of its CLSID.</summary>
    [ComImport, Guid("3346D6F4-8062-405F-A5D6-E3C9784F99F0"), CoClass(typeof(ObdalinObjectClass))]
    public interface ObdalinObject
    {
        short Init();
        short InitLocal();
        string LastErrorMessage { get; }
        short Login(string user, string pwd);
        short OpenDossier(string name);
        short OpenBookYear(string name);
        string GetDllVersion();
        bool FolderSQL { get; }
        Param Param { get; }
        Analytical Analytical { get; }
        Companies Companies { get; }
        Import Import { get; }
        Comptes Customers { get; }
        Comptes Suppliers { get; }
    }

    [ComVisible(true), Guid("406A3684-3D10-43A7-BB42-024296976C9F")]
    public interface Param
    {
        string this[string name] { get; }
        string PathName { get; }
        string ShortName { get; }
        string IsNetwork();
        short CurrentBookYearNumber { get; }
        BookYears BookYears { get; }
    }

    [ComVisible(true), Guid("5D0E1C6A-E93C-4737-A217-4FD5B8F1EF28")]
    public interface Analytical
    {
        bool IsInstalled { get; }
    }

    [ComVisible(true), Guid("F5E94F35-1D1B-4B1B-A042-B0F77815E4F8")]
    public interface Companies
    {
        short Count { get; }
        Company Item(short index);
        bool IsLocalDossierExist(string path, string name);
    }

    [ComVisible(true), Guid("5CF47946-364E-45B4-8B24-5BCFE6C0E732")]
    public interface Company
    {
        string Name { get; }
        string Path { get; }
    }

    [ComVisible(true), Guid("80945B64-C9AC-43BA-8F9D-12B5FD52DF9D")]
    public interface BookYears
    {
        short Count { get; }
        BookYear Item(short index);
    }

    [ComVisible(true), Guid("1A70E9BA-DBED-4A67-ACE4-32D4D9C2D9EB")]
    public interface BookYear
    {
        string ShortName { get; }
        Periods Periods { get; }
    }

    [ComVisible(true), Guid("871F7186-8B8D-4688-BECB-008D434C291A")]
    public interface Periods
    {
        short Count { get; }
        Period Item(short index);
    }

    [ComVisible(true), Guid("4B70FB04-436A-4DAA-8848-A16BB7F05852")]
    public interface Period
    {
        string Name { get; }
    }

    [ComVisible(true), Guid("D1022A12-6385-4471-912C-5546718C96E0")]
    public interface Import
    {
        bool SetDefaultPeriod(string period);
        bool FileFormat(string format);
        void set_LinkFormat(ref FormatLink format);
        bool SigFieldToExclude(string field);
        bool Directory(string path);
        bool SigParamFieldLink(string fields);
        bool test();
        ImportErrors Warnings { get; }
        ImportErrors FatalErrors { get; }
        ErrorCodes ErrorCodes { get; }
    }

    [ComVisible(true), Guid("1EBB3652-7EF4-4227-AB6E-677DC0B3F9AA")]
    public interface ImportErrors
    {
        short Count();
        ImportError Item(short index);
    }

    [ComVisible(true), Guid("FB01DB19-C771-4D9E-AB76-A746026CB599")]
    public interface ImportError
    {
        string code { get; }
        string Param { get; }
    }

    [ComVisible(true), Guid("DBBB32C0-B6FE-4DBE-8E7F-E83FD9A7CA47")]
    public interface ErrorCodes
    {
        ErrorCode Item(string code);
    }

    [ComVisible(true), Guid("2FCB26D3-C407-4BC9-AAD7-3BA3F9882E83")]
    public interface ErrorCode
    {
        string Description { get; }
        short GetResolution { get; }
        string AllowableActions { get; }
        TypeSolution SetResolution { set; }
    }

    [ComVisible(true), Guid("E4851789-6C9B-4A62-A991-75ABE22528C1")]
    public interface Comptes
    {
        Fields Fields { get; }
    }

    [ComVisible(true), Guid("C9CB7149-BD93-4F4A-BED1-01A4A023DFEC")]
    public interface Fields
    {
        short Count { get; }
        Field Item(string positionOrName);
    }

    [ComVisible(true), Guid("6E1B0C52-93F4-4C0B-9E7A-2D5F8A41B7C3")]
    public interface Field
    {
        string Name { get; }
        string Caption { get; }
    }
}
