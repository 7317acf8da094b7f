namespace FAIA
{
    /// <summary>
    /// Text constants shared by the forms.
    /// </summary>
    public static class CConstants
    {
        public const string DOT_DATE = ".";
        public const string XML_EXTENSION = ".xml";
        public const string DOT = ".";
        public const string BACK_SLASH = "\\";
        public const string EMPTY_STRING = "";
    }
}
